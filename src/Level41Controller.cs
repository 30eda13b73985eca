/*
 * Hides the cloned snake once the real-time start delay has passed. It shows the snake again after
 * a random wait between minSpawnTime and maxSpawnTime, and that wait runs on scaled game time.
 */
using System.Collections;
using UnityEngine;

public class Level41Controller : MonoBehaviour
{
    public GameController gameController;
    public float minSpawnTime;
    public float maxSpawnTime;

    public Level41Controller_Planet planet;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    private IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        gameController._clonedSnake.gameObject.SetActive(false);

        float delay = Random.Range(minSpawnTime, maxSpawnTime);

        yield return new WaitForSeconds(delay);

        gameController._clonedSnake.gameObject.SetActive(true);
    }
}
