/*
 * Calls LaunchNextSnake once per distinct snake whose StartFake part enters the trigger. Each
 * snake is identified by its grandparent's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelrelia_8Collider : MonoBehaviour
{
	public LevelSelrelia_8 level;
	private List<string> m_snakes;
	void Start()
	{
		m_snakes = new List<string>();
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "StartFake") 
		{
			var id = col.gameObject.transform.parent.parent.name;
			if (m_snakes.IndexOf (id) == -1) 
			{
				m_snakes.Add (id);
				level.LaunchNextSnake ();
			}
		}
	}
}
