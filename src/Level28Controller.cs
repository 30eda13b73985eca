using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After Utilidades.startLevelTime in unscaled time, hides the game's snake, moves it to a random x
/// between the left and right markers at the left marker's height, and shows it again after a
/// random delay between minSpawnTime and maxSpawnTime.
/// </summary>
public class Level28Controller : MonoBehaviour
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

    IEnumerator _SetLevel()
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
