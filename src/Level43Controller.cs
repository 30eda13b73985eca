/*
 * Hides the cloned snake once the real-time start delay has passed and moves it to a random x
 * between the markers, at the left marker's height. It shows the snake again after a random wait
 * on scaled time.
 */
using System.Collections;
using UnityEngine;

public class Level43Controller : MonoBehaviour
{
    public GameController gameController;
    public Transform left;
    public Transform right;
    public float minSpawnTime;
    public float maxSpawnTime;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    private IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        float randPosX = Random.Range(left.position.x, right.position.x);
        gameController._clonedSnake.gameObject.SetActive(false);
        gameController._clonedSnake.position = new Vector3(randPosX, left.position.y, gameController._clonedSnake.position.z);

        float delay = Random.Range(minSpawnTime, maxSpawnTime);

        yield return new WaitForSeconds(delay);

        gameController._clonedSnake.gameObject.SetActive(true);
    }
}
