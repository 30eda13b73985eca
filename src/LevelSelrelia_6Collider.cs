/*
 * Calls OnSnakeTrigger once, on the first entry of a StartSnake or EndSnake tagged object.
 */
using UnityEngine;

public class LevelSelrelia_6Collider : MonoBehaviour 
{
	public LevelSelrelia_6 level;

	private bool _isDone = false;
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "StartSnake" || col.gameObject.tag == "EndSnake") 
		{
			if (!_isDone) 
			{
				_isDone = true;
				level.OnSnakeTrigger ();
			}
		}
	}
}
