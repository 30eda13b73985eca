/*
 * Counts distinct snakes whose EndFake or EndSnake part enters the trigger, passing each new count
 * to CheckColliders.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelrelia_7Collider : MonoBehaviour 
{
	public LevelSelrelia_7 level;
	private List<string> m_snakes;
	void Start()
	{
		m_snakes = new List<string> ();
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "EndFake" || col.gameObject.tag == "EndSnake") 
		{
			// A snake is identified by the name of the ancestor reached through this parent chain,
			// so snake roots need distinct names and this exact depth.
			var id = col.gameObject.transform.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.name;
			if (m_snakes.IndexOf (id) == -1) 
			{
				m_snakes.Add (id);
				level.CheckColliders (m_snakes.Count);
			}
		}
	}
}
