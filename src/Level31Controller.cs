using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs an endless obstacle stream. After Utilidades.startLevelTime it hides the game's snake,
/// starts a separate coroutine that shows it after a random delay, and every obstacleSpawnTime
/// seconds spawns one random prefab at each spawn point with a random material. Spawned objects are
/// children of this object.
/// </summary>
public class Level31Controller : MonoBehaviour
{
    public GameController gameController;
    public GameObject[] obstaclePrefabs;
    public Transform[] obstacleSpawnPoints;
    public float obstacleSpawnTime;

    public Material[] obstacleMaterials;

    public float minSnakeSpawnTime;
    public float maxSnakeSpawnTime;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        gameController._clonedSnake.gameObject.SetActive(false);
        // Started as its own coroutine so the snake's delay runs alongside the endless spawn loop
        // below.
        StartCoroutine(_SpawnSnake());

        while (true)
        {
            for (int a = 0; a < obstacleSpawnPoints.Length; a++)
            {
                int randPrefab = Random.Range(0, obstaclePrefabs.Length);
                GameObject go = Instantiate(obstaclePrefabs[randPrefab], obstacleSpawnPoints[a].position, obstacleSpawnPoints[a].rotation, transform);

                int randMaterial = Random.Range(0, obstacleMaterials.Length);
                // Each prefab needs a MeshRenderer, and assigning material gives this instance its
                // own color.
                go.GetComponent<MeshRenderer>().material = obstacleMaterials[randMaterial];
            }

            yield return new WaitForSeconds(obstacleSpawnTime);
        }
    }

    IEnumerator _SpawnSnake()
    {
        float delay = Random.Range(minSnakeSpawnTime, maxSnakeSpawnTime);
        yield return new WaitForSeconds(delay);

        gameController._clonedSnake.gameObject.SetActive(true);
    }
}
