using UnityEngine;
using System.Collections;

public class Level60Controller : MonoBehaviour
{
	public GameController gameController;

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
		yield return new WaitForSecondsRealtime (Utilidades.startLevelTime);
		// Hide then show in the same frame, so the snake stays visible.
		gameController._clonedSnake.gameObject.SetActive (false);

		gameController._clonedSnake.gameObject.SetActive (true);
	}
}
