/*
 * Hides the cloned snake after the start delay. ComeBack, triggered by LevelSelrelia_3Collider,
 * hides the decoy and rat, makes m_wall solid, adds m_antegravedadLeft as sideways gravity and
 * shows the real snake.
 */
using UnityEngine;
using System.Collections;

public class LevelSelrelia_3 : MonoBehaviour 
{
	public GameController m_gameController;
	public GameObject m_fakeSnake;
	public GameObject m_rat;
	public BoxCollider m_wall;
	public float m_antegravedadLeft;

	void OnEnable()
	{
		StartCoroutine (SetSnake ());
	}

	IEnumerator SetSnake()
	{
		yield return new WaitForSecondsRealtime (Utilidades.startLevelTime);
		m_gameController._clonedSnake.gameObject.SetActive (false);
	}

	public void ComeBack()
	{
		m_fakeSnake.SetActive (false);
		m_rat.SetActive (false);
		m_wall.isTrigger = false;
		Physics.gravity = new Vector3 (m_antegravedadLeft, Utilidades.defaultGravityY, 0);
		m_gameController._clonedSnake.gameObject.SetActive (true);
	}

	void OnDisable()
	{
		// Clears the sideways gravity that ComeBack set.
		Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
	}
}
