using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays rounds where a tube holding a snake is picked at random and either drops it or shows and
/// hides it. After Utilidades.startLevelTime it hides the game's snake, then for each round draws a
/// random tube until one has a snake, checking once per frame. Only one drop happens across all
/// rounds.
/// </summary>
public class Level34Controller : MonoBehaviour
{
    public GameController gameController;
    public float maxRounds;
    public float timeBetweenRounds;
    public Level34Controller_Tube[] tubes;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        gameController._clonedSnake.gameObject.SetActive(false);
        bool flagDropped = false;

        for (int round = 0; round < maxRounds; round++)
        {
            int randomIndex = -1;

            do
            {
                randomIndex = Random.Range(0, tubes.Length);
                yield return null;
            } while (!tubes[randomIndex].HasSnake);

            // Each round has a 1 in maxRounds chance of dropping; with 4 rounds that is 0.25.
            float probability = 1 / maxRounds;
            // Forcing the last round to 1 makes sure a drop happens if none did earlier; this
            // needs maxRounds to be a whole number so round + 1 can equal it.
            if (round + 1 == maxRounds)
            {
                probability = 1.0f;
            }

            float randProb = Random.Range(0.0f, 1.0f);

            if (!flagDropped && (randProb <= probability))
            {
                tubes[randomIndex].DropSnake();
                flagDropped = true;
            }
            else
            {
                // Waiting on each coroutine makes the show finish before the hide starts, and both
                // before the next round.
                yield return StartCoroutine(tubes[randomIndex]._ShowSnake());
                yield return StartCoroutine(tubes[randomIndex]._HideSnake());
            }

            yield return new WaitForSeconds(timeBetweenRounds);
        }
    }
}
