/*
 * Hides the cloned snake once the real-time start delay has passed and shows it after a random
 * wait. In about half the runs it then activates the object that holds auxiliarCollider.
 */
using System.Collections;
using UnityEngine;

public class Level52Controller : MonoBehaviour
{
    public GameController gameController;
    public float minSpawnTime;
    public float maxSpawnTime;
    public Collider auxiliarCollider;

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

        float randProb = Random.Range(0f, 1f);
        if(randProb <= .5f)
            auxiliarCollider.gameObject.SetActive(true);
    }
}
