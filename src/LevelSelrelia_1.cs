/*
 * Stages a level where two decoy snakes fall sideways before the real one drops. After the start
 * delay the cloned snake is hidden. After waitTime the first decoy appears at one of four side
 * spots, with gravity turned to pull it across. OnSnakeFinish, called from
 * LevelSelrelia_1Collider, moves to a second decoy on the other row and then to the real snake.
 * OnDisable puts gravity back.
 */
using UnityEngine;
using System.Collections;

public class LevelSelrelia_1 : MonoBehaviour 
{
	public GameController m_gameController;
	public GameObject m_fakeSnake, m_fakeSnake2;
	public Transform m_posTopLeft, m_posTopRight;
	public Transform m_posLeftTop, m_posLeftBottom;
	public Transform m_posRightTop, m_posRightBottom;
	public float waitTime;

	/// <summary>
	/// Side spot used by the first decoy: 0 left-top, 1 right-top, 2 left-bottom, 3 right-bottom.
	/// StartSecondSnake reads it to choose the other row.
	/// </summary>
	private int random;
	/// <summary>
	/// Starts at 0 and becomes 1 after the first decoy finishes. It selects the branch
	/// OnSnakeFinish takes.
	/// </summary>
	private int snakeIndex = 0;

	void OnEnable()
	{
		StartCoroutine (StartLevel ());
	}
	void OnDisable()
	{
		// Physics.gravity is global, so leaving the level without this reset would carry the
		// sideways pull into later scenes.
		Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
	}

	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds (Utilidades.startLevelTime);
		m_gameController._clonedSnake.gameObject.SetActive (false);

		yield return new WaitForSeconds (waitTime);
		// The integer overload excludes the upper bound, giving 0 to 3, one value per case below.
		random = Random.Range (0, 4);
		switch (random) {
		case 0:
			m_fakeSnake.transform.position = m_posLeftTop.position;
			m_fakeSnake.transform.eulerAngles = new Vector3 (0, 0, 90);
			// Left spots pull toward +x and right spots toward -x, with the same 12.81 magnitude
			// as the default downward gravity.
			Physics.gravity = new Vector3 (12.81f, 0, 0);
			break;
		case 1:
			m_fakeSnake.transform.position = m_posRightTop.position;
			m_fakeSnake.transform.eulerAngles = new Vector3 (0, 0, -90);
			Physics.gravity = new Vector3 (-12.81f, 0, 0);
			break;
		case 2:
			m_fakeSnake.transform.position = m_posLeftBottom.position;
			m_fakeSnake.transform.eulerAngles = new Vector3 (0, 0, 90);
			Physics.gravity = new Vector3 (12.81f, 0, 0);
			break;
		case 3:
			m_fakeSnake.transform.position = m_posRightBottom.position;
			m_fakeSnake.transform.eulerAngles = new Vector3 (0, 0, -90);
			Physics.gravity = new Vector3 (-12.81f, 0, 0);
			break;
		}
		m_fakeSnake.SetActive (true);
	}

	/// <summary>
	/// The first call hides the first decoy and starts the second one. Every later call hides the
	/// second decoy and starts the real snake.
	/// </summary>
	public void OnSnakeFinish()
	{
		if (snakeIndex == 0) 
		{
			m_fakeSnake.SetActive (false);
			snakeIndex++;
			StartCoroutine(StartSecondSnake ());
		} 
		else 
		{
			m_fakeSnake2.SetActive (false);
			StartCoroutine(StartTrueSnake ());
		}
	}

	IEnumerator StartSecondSnake ()
	{
		yield return new WaitForSeconds (waitTime);
		int random2;
		// A top-row first decoy sends the second decoy to the bottom row, and the reverse. For
		// example, random 1 gives random2 of 2 or 3.
		if (this.random == 0 || this.random == 1) 
		{
			random2 = Random.Range (2, 4);
		} 
		else 
		{
			random2 = Random.Range (0, 2);
		}

		switch (random2) 
		{
		case 0:
			m_fakeSnake2.transform.position = m_posLeftTop.position;
			m_fakeSnake2.transform.eulerAngles = new Vector3 (0, 0, 90);
			Physics.gravity = new Vector3 (12.81f, 0, 0);
			break;
		case 1:
			m_fakeSnake2.transform.position = m_posRightTop.position;
			m_fakeSnake2.transform.eulerAngles = new Vector3 (0, 0, -90);
			Physics.gravity = new Vector3 (-12.81f, 0, 0);
			break;
		case 2:
			m_fakeSnake2.transform.position = m_posLeftBottom.position;
			m_fakeSnake2.transform.eulerAngles = new Vector3 (0, 0, 90);
			Physics.gravity = new Vector3 (12.81f, 0, 0);
			break;
		case 3:
			m_fakeSnake2.transform.position = m_posRightBottom.position;
			m_fakeSnake2.transform.eulerAngles = new Vector3 (0, 0, -90);
			Physics.gravity = new Vector3 (-12.81f, 0, 0);
			break;
		}
		m_fakeSnake2.SetActive (true);
	}

	IEnumerator StartTrueSnake ()
	{
		yield return new WaitForSeconds (waitTime);
		int random2 = Random.Range (0, 2);
		switch (random2) {
		case 0:
			// Only x and y come from the corner marker; z is set to 0.
			m_gameController._clonedSnake.transform.position = new Vector3 (m_posTopLeft.position.x, m_posTopLeft.position.y, 0);
			break;
		case 1:
			m_gameController._clonedSnake.transform.position = new Vector3 (m_posTopRight.position.x, m_posTopRight.position.y, 0);
			break;
		}
		// Normal downward gravity is restored before the real snake appears.
		Physics.gravity = new Vector3 (0, Utilidades.defaultGravityY, 0);
		m_gameController._clonedSnake.gameObject.SetActive (true);
	}
}
