using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a level where cats slide left and a snake is released from one of them. After
/// Utilidades.startLevelTime it activates all cats and snakes, hides the game's snake and lets
/// FixedUpdate move every cat left at a constant speed. After a random delay it picks random
/// indices until it finds a cat whose IsShowing is set, then destroys the joint at the same index,
/// which frees that snake. cats and snakesJoint are matched by index.
/// </summary>
public class Level26Controller : MonoBehaviour
{
    public GameController gameController;
    public Level26Controller_Cat[] cats;
    public GameObject[] snakes;
    public CharacterJoint[] snakesJoint;
    public float speed;
    public float minDropTime;
    public float maxDropTime;

    private bool levelStarted;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    private void FixedUpdate()
    {
        if (levelStarted)
        {
            for (int a = 0; a < cats.Length; a++)
            {
                // Moving kinematic-style with MovePosition each physics step keeps all cats in
                // line at speed units per second.
                cats[a].Rigidbody.MovePosition(cats[a].Rigidbody.position + Vector3.left * speed * Time.deltaTime);
            }
        }
    }

    IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        levelStarted = true;
        for (int a = 0; a < cats.Length; a++)
        {
            cats[a].gameObject.SetActive(true);
        }
        for (int a = 0; a < snakes.Length; a++)
        {
            snakes[a].SetActive(true);
        }

        gameController._clonedSnake.gameObject.SetActive(false);

        float delay = Random.Range(minDropTime, maxDropTime);
        yield return new WaitForSeconds(delay);

        int counter = 0;
        int maxCounter = 999;
        int randIndex = -1;

        // Gives up after 999 draws and logs an error, so the level cannot hang when no cat is
        // showing.
        do
        {
            if (counter >= maxCounter)
            {
                Debug.LogError("Couldn't find a showing cat!");
                break;
            }

            randIndex = Random.Range(0, snakesJoint.Length);
            counter++;
        }
        while (!cats[randIndex].IsShowing);

        // Checked again because the loop may have stopped at the limit on a hidden cat, in which
        // case no joint is destroyed.
        if (cats[randIndex].IsShowing)
        {
            Destroy(snakesJoint[randIndex]);
        }
    }
}
