/*
 * Hides the cloned snake once the real-time start delay has passed and lowers greenGel for a
 * random time. It then shows the snake at either the left or the right marker.
 */
using System.Collections;
using UnityEngine;

public class Level42Controller : MonoBehaviour
{
    public GameController gameController;
    public GameObject greenGel;
    public float downSpeed;
    public float downMotionMinTime;
    public float downMotionMaxTime;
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

        float totalTime = Random.Range(downMotionMinTime, downMotionMaxTime);
        float timer = 0;
        while (timer <= totalTime)
        {
            // Moves downSpeed units per second whatever the frame rate, so with downSpeed 2 over a
            // 1.5 second run the gel drops about 3 units.
            greenGel.transform.position += (downSpeed * Vector3.down) * Time.deltaTime;
            timer += Time.deltaTime;
            yield return null;
        }

        float randProb = Random.Range(0f, 1f);
        // Each side comes up about half the time. Only x and y are taken from the marker, so the
        // snake keeps its own depth.
        if (randProb <= .5f)
            gameController._clonedSnake.position = new Vector3(left.position.x, left.position.y, gameController._clonedSnake.position.z);
        else
            gameController._clonedSnake.position = new Vector3(right.position.x, right.position.y, gameController._clonedSnake.position.z);

        gameController._clonedSnake.gameObject.SetActive(true);
    }
}
