/*
 * Describes one level for XML serialization, each field mapped to the named element. Position,
 * rotation and sizes are kept as strings, while bounce and friction are floats.
 */
using System.Xml;
using System.Xml.Serialization;

public class Level
{
	[XmlElement("Id")]
	public int id;

	[XmlElement("Pos")]
	public string pos;

	[XmlElement("Rot")]
	public string rot;

	[XmlElement("SizeSnake")]
	public string scaleSnake;

	[XmlElement("Bounce")]
	public float bounce;

	[XmlElement("Friction")]
	public float fricton;

	[XmlElement("SizeTub")]
	public string scaleTub;

	[XmlElement("PosTub")]
	public string posTub;
}
