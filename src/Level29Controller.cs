/*
 * Runs a one-off setup when the level is enabled. After the start delay it hides the cloned snake,
 * then shows it again after a random wait between minSpawnTime and maxSpawnTime. It then turns on
 * extra colliders at random: collider 1 about half the time, exactly one of colliders 2 and 3, and
 * exactly one of colliders 4 and 5.
 */
using UnityEngine;
using System.Collections;

public class Level29Controller : MonoBehaviour 
{
	public GameController gameController;
	public float minSpawnTime;
	public float maxSpawnTime;
	public Collider auxiliarCollider1;
	public Collider auxiliarCollider2;
	public Collider auxiliarCollider3;
	public Collider auxiliarCollider4;
	public Collider auxiliarCollider5;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnEnable()
	{
		StartCoroutine (_SetLevel ());
	}

	IEnumerator _SetLevel()
	{
		// This wait uses real time, so it ignores Time.timeScale. The spawn delay below uses
		// scaled time.
		yield return new WaitForSecondsRealtime (Utilidades.startLevelTime);
		gameController._clonedSnake.gameObject.SetActive (false);

		float delay = Random.Range (minSpawnTime, maxSpawnTime);
		yield return new WaitForSeconds (delay);
		gameController._clonedSnake.gameObject.SetActive (true);

		float randProb = Random.Range (0f, 1f);
		if (randProb <= 0.5f) 
		{
			auxiliarCollider1.gameObject.SetActive (true);
		}

		randProb = Random.Range (0f, 1f);
		if (randProb <= 0.5f) {
			auxiliarCollider2.gameObject.SetActive (true);
		} else {
			auxiliarCollider3.gameObject.SetActive (true);
		}

		randProb = Random.Range (0f, 1f);
		if (randProb <= 0.5f) {
			auxiliarCollider4.gameObject.SetActive (true);
		} else {
			auxiliarCollider5.gameObject.SetActive (true);
		}
	}
}
