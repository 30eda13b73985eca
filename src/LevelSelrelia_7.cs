/*
 * Drives a level of animated balls, one of which holds the real snake. After the start delay it
 * hides the cloned snake, picks m_realSnakeIndex and plays "Play" on the balls one at a time in
 * random order. Animation events relayed by LevelSelrelia_7AnimEvents call back into
 * FallNextSnake, OnEggClose and AnimStep1NextBall. Once all balls have played, "Play2" events call
 * FreeSnake. m_pokeballs and m_snakes share indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelrelia_7 : MonoBehaviour
{
	public GameController m_gameController;
	public GameObject[] m_pokeballs;
	public GameObject[] m_snakes;
	public GameObject m_wall;
	public GameObject m_collider;
	public float m_forceX;
	public float m_forceY;

	/// <summary>
	/// Indices of balls that have not yet played "Play". The list is filled in order and drained at
	/// random.
	/// </summary>
	private List<int> m_animStep1;
	/// <summary>
	/// The ball whose snake is replaced by the cloned snake.
	/// </summary>
	private int m_realSnakeIndex;

	void OnEnable()
	{
		StartCoroutine (StartLevel ());
	}
	void OnDisable()
	{
	}

	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds (Utilidades.startLevelTime);
		m_gameController._clonedSnake.gameObject.SetActive (false);
		m_realSnakeIndex = Random.Range (0, m_pokeballs.Length);

		// Holds 0 to Length-1. With four balls, removing the pick 2 leaves {0, 1, 3}.
		m_animStep1 = new List<int>();
		for (int a = 0; a < m_pokeballs.Length; a++) 
		{
			m_animStep1.Add (a);
		}

		var random = Random.Range (0, m_animStep1.Count);
		m_pokeballs [m_animStep1[random]].SetActive (true);
		m_pokeballs [m_animStep1 [random]].GetComponent<Animator> ().SetTrigger ("Play");
		m_animStep1.RemoveAt (random);
	}

	private bool _isDone = false;
	public void FallNextSnake(int index)
	{
		// Both branches give the same 180-degree z rotation.
		var euler = (index == 0 || index == 2) ? new Vector3 (0, 0, 180) : new Vector3 (0, 0, 180);
		if (index == m_realSnakeIndex) 
		{
			// Only x comes from the matching snake; the cloned snake keeps its own y and z.
			m_gameController._clonedSnake.position = new Vector3 (m_snakes [index].transform.position.x, m_gameController._clonedSnake.position.y, m_gameController._clonedSnake.position.z);
			m_gameController._clonedSnake.eulerAngles = euler;
			m_gameController._clonedSnake.gameObject.SetActive (true);
		} 
		else 
		{
			m_snakes [index].transform.eulerAngles = euler;
			m_snakes [index].SetActive (true);
		}
	}
	public void OnEggClose(int index)
	{

		if(index == m_realSnakeIndex)
		{
			m_gameController._clonedSnake.gameObject.SetActive (false);
		}
		else
		{
			m_snakes [index].SetActive (false);
		}
	}

	public void AnimStep1NextBall()
	{
		// Each call plays one more ball. The call that finds the list empty starts the second
		// stage instead.
		if (m_animStep1.Count > 0)
		{
			var random = Random.Range (0, m_animStep1.Count);
			m_pokeballs [m_animStep1[random]].SetActive (true);
			m_pokeballs [m_animStep1 [random]].GetComponent<Animator> ().SetTrigger ("Play");
			m_animStep1.RemoveAt (random);
		} 
		else
		{
			m_collider.SetActive (true);
			for(int a = 0; a < m_pokeballs.Length; a++)
			{
				m_pokeballs [a].GetComponent<Animator> ().SetTrigger ("Play2");
			}
		}
	}

	public void FreeSnake(int index)
	{
		// Balls 0 and 2 throw toward +x and the others toward -x. The real snake gets 70%, so with
		// m_forceX 10 and m_forceY 8, ball 0 gives (7, 5.6, 0).
		var forceX = (index == 0 || index == 2) ? 1 : -1;
		if (index == m_realSnakeIndex) 
		{
			m_gameController._clonedSnake.gameObject.SetActive (true);
			m_gameController._clonedSnake.GetChild (0).GetChild (0).GetComponent<Rigidbody> ().AddForce (new Vector3 (forceX * m_forceX * 0.7f, m_forceY * 0.7f, 0), ForceMode.Impulse);
		} 
		else 
		{
			m_snakes [index].SetActive (true);
			m_snakes [index].transform.GetChild (0).GetChild (0).GetComponent<Rigidbody> ().AddForce (new Vector3 (forceX * m_forceX, m_forceY, 0), ForceMode.Impulse);
		}
	}

	public void CheckColliders(int count)
	{
		print (count);
		// count is the number of distinct snakes reported by LevelSelrelia_7Collider.
		if (count == m_snakes.Length) {
			m_wall.SetActive (true);
		}
	}
}
