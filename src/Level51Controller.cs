/*
 * Hides the cloned snake once the real-time start delay has passed and then runs maxRounds rounds.
 * Each round drops one body at a random x between the markers: the real snake at most once, and a
 * fakeSnake copy in every other round.
 */
using System.Collections;
using UnityEngine;

public class Level51Controller : MonoBehaviour
{
    public GameController gameController;
    public GameObject fakeSnake;
    public float maxRounds;
    public float timeBetweenRounds;
    public Transform left;
    public Transform right;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    private IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        gameController._clonedSnake.gameObject.SetActive(false);

        bool flagDropped = false;
        for (int i = 0; i < maxRounds; i++)
        {
            // Example with maxRounds 4: round 0 never takes the real snake, and rounds 1 and 2
            // each have a 0.25 chance. Round 3 takes it for certain if it has not yet dropped.
            float probability = 1f / maxRounds;

            if (i + 1 == maxRounds)
            {
                probability = 1;
            }

            float randProb = Random.Range(0f, 1f);
            if (!flagDropped && randProb <= probability && i != 0)
            {
                float randPosX = Random.Range(left.position.x, right.position.x);
                gameController._clonedSnake.gameObject.SetActive(true);
                gameController._clonedSnake.position = new Vector3(randPosX, left.position.y, gameController._clonedSnake.position.z);
                flagDropped = true;
            }
            else
            {
                float randPosX = Random.Range(left.position.x, right.position.x);
                Vector3 newPos = new Vector3(randPosX, left.position.y, gameController._clonedSnake.position.z);
                // Copies get the real snake's rotation and are parented to this controller.
                GameObject clone = Instantiate(fakeSnake, newPos, gameController._clonedSnake.rotation, transform);
                clone.SetActive(true);
            }

            yield return new WaitForSeconds(timeBetweenRounds);
        }
    }
}
