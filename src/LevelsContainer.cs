/*
 * Maps LevelsContainer XML, with Level elements nested inside Levels, into an array.
 */
using System.Xml.Serialization;

[XmlRoot("LevelsContainer")]
public class LevelsContainer
{
    [XmlArray("Levels")]
    [XmlArrayItem("Level")]
    public Level[] Levels;


}
