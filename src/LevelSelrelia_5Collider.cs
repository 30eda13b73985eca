/*
 * Reacts to StartSnake or EndSnake parts. A _last collider resets gravity on every such entry; any
 * other collider calls OnSnakeTrigger on its first entry only.
 */
using UnityEngine;

public class LevelSelrelia_5Collider : MonoBehaviour 
{
	public LevelSelrelia_5 level;
	public bool _last;
	private bool _isDone = false;
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "StartSnake" || col.gameObject.tag == "EndSnake") 
		{
			if(_last)
			{
				Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
			}
			else if (!_isDone) 
			{
				_isDone = true;
				level.OnSnakeTrigger ();
			}
		}
	}
}
