/*
 * After the start delay it hides the cloned snake and waits m_waitTime, then picks one slot of
 * m_fakeSnakes at random. The real snake takes that slot's position and angles, while every other
 * decoy is shown. All of them are thrown up and right by an impulse, and m_explosion is shown.
 */
using UnityEngine;
using System.Collections;

public class LevelSelrelia_4 : MonoBehaviour 
{
	public GameController m_gameController;
	public GameObject[] m_fakeSnakes;
	public GameObject m_explosion;
	public GameObject m_realSnake;
	private GameObject m_snakeClone;
	public float m_waitTime;
	public float m_force;

	void OnEnable()
	{
		StartCoroutine (StartLevel ());
	}
	void OnDisable()
	{
		if (m_snakeClone != null)
			Destroy (m_snakeClone);
	}

	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds (Utilidades.startLevelTime);
		m_gameController._clonedSnake.gameObject.SetActive (false);
		yield return new WaitForSeconds (m_waitTime);
		var random = Random.Range(0, m_fakeSnakes.Length);

		for (int a = 0; a < m_fakeSnakes.Length; a++) 
		{
			// The decoy in the chosen slot stays inactive; the real snake appears in its place.
			if (a == random) 
			{
				m_gameController._clonedSnake.transform.position = m_fakeSnakes[a].transform.position;
				m_gameController._clonedSnake.transform.eulerAngles = m_fakeSnakes[a].transform.eulerAngles;
				m_gameController._clonedSnake.gameObject.SetActive (true);
				// The real snake gets 70% of the decoy impulse. For example, m_force 10 gives it
				// (7, 7, 0) against (10, 10, 0).
				m_gameController._clonedSnake.transform.GetChild (0).GetChild (0).GetComponent<Rigidbody> ().AddForce (new Vector3 (m_force * 0.7f, m_force * 0.7f, 0), ForceMode.Impulse);
			}
			else
			{
				m_fakeSnakes [a].SetActive (true);
				m_fakeSnakes[a].transform.GetChild(0).GetChild (0).GetComponent<Rigidbody> ().AddForce (new Vector3 (m_force, m_force, 0), ForceMode.Impulse);
			}
		}

		m_explosion.SetActive (true);
	}
}
