/*
 * After the start delay it hides the cloned snake, pushes m_ball up and left and picks the real
 * snake's launch turn. Each LaunchNextSnake call, from LevelSelrelia_8Collider or
 * LevelSelrelia_8Impact, shows the next snake and throws it left or right at random.
 */
using UnityEngine;
using System.Collections;

public class LevelSelrelia_8 : MonoBehaviour 
{
	public GameController m_gameController;
	public GameObject[] m_snakes;
	public GameObject m_ball;
	public GameObject m_realSnake;
	public float m_forceBall;
	public float m_forceSnakeX;
	public float m_forceSnakeY;
	private int m_realSnakeIndex;
	private int m_snakesCount = 0;

	void OnEnable()
	{
		StartCoroutine (StartLevel ());
	}

	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds (Utilidades.startLevelTime);
		m_gameController._clonedSnake.gameObject.SetActive (false);
		m_ball.SetActive (true);
		m_ball.GetComponent<Rigidbody>().AddForce (new Vector3 (-m_forceBall, m_forceBall, 0));
		// The lower bound 1 keeps the first launch from ever being the real snake.
		m_realSnakeIndex = Random.Range (1, m_snakes.Length);
	}
		
	public void LaunchNextSnake ()
	{
		var forceX = Random.Range (0, 2);
		// m_snakesCount is the turn number. On the real snake's turn m_realSnake is used, and
		// m_snakes at that index stays hidden.
		if (m_snakesCount == m_realSnakeIndex) 
		{
			m_realSnake.SetActive (true);
			// The real snake gets 70% of the decoy impulse.
			m_realSnake.transform.GetChild (0).GetChild (0).GetComponent<Rigidbody> ().AddForce (new Vector3 ((forceX == 0 ? -1 : 1) * m_forceSnakeX * 0.7f, m_forceSnakeY * 0.7f, 0), ForceMode.Impulse);
		}
		else
		{
			m_snakes [m_snakesCount].SetActive (true);
			m_snakes [m_snakesCount].transform.GetChild (0).GetChild (0).GetComponent<Rigidbody> ().AddForce (new Vector3 ((forceX == 0 ? -1 : 1) * m_forceSnakeX, m_forceSnakeY, 0), ForceMode.Impulse);
		}

		m_snakesCount++;
	}

}
