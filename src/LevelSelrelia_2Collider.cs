/*
 * Bobs up and down each frame. On first contact with an Obstacle, StartSnake or EndSnake object it
 * calls LevelSelrelia_2.Fall once.
 */
using UnityEngine;

public class LevelSelrelia_2Collider : MonoBehaviour 
{
	public LevelSelrelia_2 level;
	public float dY;

	private bool _isDone = false;
	void Update()
	{
		var pos = this.transform.position;
		// The x offset is sin(0), which is zero. Each frame y gains up to 0.004 units, at a rate
		// set by dY.
		this.transform.position = new Vector3 (pos.x + 0.004f * Mathf.Sin(Time.time * 0), pos.y + 0.004f * Mathf.Sin(Time.time * dY), pos.z);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "StartSnake" || col.gameObject.tag == "EndSnake") 
		{
			if (!_isDone) 
			{
				_isDone = true;
				level.Fall ();
			}
		}
	}
}
