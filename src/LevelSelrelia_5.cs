/*
 * Alternates the sideways part of gravity each time OnSnakeTrigger runs. Calls one and three push
 * toward +x by m_speed, calls two and four toward -x, and later calls change nothing.
 */
using UnityEngine;
using System.Collections;

public class LevelSelrelia_5 : MonoBehaviour 
{
	public float m_speed;
	private int m_triggerIndex;
	void OnEnable()
	{
		StartCoroutine (StartLevel ());
	}

	void OnDisable()
	{
		// Clears any sideways gravity left by OnSnakeTrigger.
		Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
	}
	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds (Utilidades.startLevelTime);
	}

	public void OnSnakeTrigger()
	{
		if (m_triggerIndex == 0 || m_triggerIndex == 2) 
		{
			Physics.gravity = new Vector3 (m_speed, Utilidades.defaultGravityY, 0);
			m_triggerIndex++;
		} 
		else if (m_triggerIndex == 1 || m_triggerIndex == 3) 
		{
			Physics.gravity = new Vector3 (-m_speed, Utilidades.defaultGravityY, 0);
			m_triggerIndex++;
		}
	}
}
