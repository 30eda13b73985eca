/*
 * Runs a level with custom vertical gravity and the tube's colliders switched off. On enable it
 * sets gravity to m_antegravedad and disables the BoxCollider on the tube's first child and every
 * BoxCollider on the tube. After the start delay it moves the cloned snake to a random child of
 * m_randomSnakesPos. Fall and OnDisable restore gravity and the colliders.
 */
using UnityEngine;
using System.Collections;

public class LevelSelrelia_2 : MonoBehaviour
{
	public GameController m_gameController;
	public GameObject m_randomSnakesPos;
	public GameObject m_rayo;
	public float m_antegravedad;

	void OnEnable()
	{
		StartCoroutine (StartLevel ());
	}
	void OnDisable()
	{
		Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
		m_gameController.m_tube.transform.GetChild (0).GetComponent<BoxCollider>().enabled = true;
		for (int a = 0; a < m_gameController.m_tube.GetComponents<BoxCollider> ().Length; a++)
		{
			m_gameController.m_tube.GetComponents<BoxCollider> () [a].enabled = true;
		}
	}
	IEnumerator StartLevel()
	{
		// These changes come before the start delay, so they apply from the level's first frame.
		Physics.gravity = new Vector3 (0, m_antegravedad, 0);
		m_gameController.m_tube.transform.GetChild (0).GetComponent<BoxCollider>().enabled = false;
		for (int a = 0; a < m_gameController.m_tube.GetComponents<BoxCollider> ().Length; a++)
		{
			m_gameController.m_tube.GetComponents<BoxCollider> () [a].enabled = false;
		}
		yield return new WaitForSeconds (Utilidades.startLevelTime);
		// The upper bound is exclusive, so any child index from 0 to childCount-1 can be picked.
		var random = Random.Range (0, m_randomSnakesPos.transform.childCount);
		m_gameController._clonedSnake.position = m_randomSnakesPos.transform.GetChild (random).position;
		m_gameController._clonedSnake.rotation = m_randomSnakesPos.transform.GetChild (random).rotation;
	}

	public void Fall()
	{
		// Called once from LevelSelrelia_2Collider. It hides m_rayo and undoes everything
		// StartLevel changed.
		m_rayo.SetActive (false);
		Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
		m_gameController.m_tube.transform.GetChild (0).GetComponent<BoxCollider>().enabled = true;
		for (int a = 0; a < m_gameController.m_tube.GetComponents<BoxCollider> ().Length; a++)
		{
			m_gameController.m_tube.GetComponents<BoxCollider> () [a].enabled = true;
		}
	}
}
