/*
 * Calls OnSnakeFinish on the first entry of a StartFake or EndFake part. Later entries are
 * ignored.
 */
using UnityEngine;

public class LevelSelrelia_1Collider : MonoBehaviour 
{
	public LevelSelrelia_1 level;

	private bool _isDone = false;
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "StartFake" || col.gameObject.tag == "EndFake") 
		{
			if (!_isDone) 
			{
				_isDone = true;
				level.OnSnakeFinish ();
			}
		}
	}
}
