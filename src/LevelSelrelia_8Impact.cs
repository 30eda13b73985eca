/*
 * On the first collision with an Obstacle object, calls LaunchNextSnake once.
 */
using UnityEngine;

public class LevelSelrelia_8Impact : MonoBehaviour 
{
	public LevelSelrelia_8 level;

	private bool _isDone = false;
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Obstacle") 
		{
			if (!_isDone) 
			{
				_isDone = true;
				level.LaunchNextSnake ();
			}
		}
	}
}
