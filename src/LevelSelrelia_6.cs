/*
 * Switches sideways gravity on OnSnakeTrigger calls. The first and third calls push toward +x by
 * m_speed and the second toward -x. Later calls do nothing, and OnDisable restores default
 * gravity.
 */
using UnityEngine;
using System.Collections;

public class LevelSelrelia_6 : MonoBehaviour 
{
	public float m_speed;
	private int m_triggerIndex;
	void OnEnable()
	{
		StartCoroutine (StartLevel ());
	}

	void OnDisable()
	{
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
		else if (m_triggerIndex == 1) 
		{
			Physics.gravity = new Vector3 (-m_speed, Utilidades.defaultGravityY, 0);
			m_triggerIndex++;
		}
	}
}
