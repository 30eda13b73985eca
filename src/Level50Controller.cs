/*
 * Hides the cloned snake once the real-time start delay has passed and waits a random time. It
 * then pushes the water body up for a random time and lets it fall under gravity. The two phases
 * run in that order because each one is awaited with yield return StartCoroutine.
 */
using System.Collections;
using UnityEngine;

public class Level50Controller : MonoBehaviour
{
    public GameController gameController;
    public float minSpawnTime;
    public float maxSpawnTime;
    public Rigidbody water;
    public float pushForceMagnitude;
    public float minPushTime;
    public float maxPushTime;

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

        yield return StartCoroutine(_PushWater());

        yield return StartCoroutine(_DropWater());
    }

    private IEnumerator _PushWater()
    {
        float maxTime = Random.Range(minPushTime, maxPushTime);
        float timer = 0;
        while (timer <= maxTime)
        {
            // Called once per frame with the default force mode, so the total lift depends on how
            // many frames the push lasts.
            water.AddForce(pushForceMagnitude * Vector3.up);
            timer += Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator _DropWater()
    {
        // Clearing the velocity first makes the fall start from rest.
        water.velocity = Vector3.zero;
        water.useGravity = true;

        yield return null;
    }
}
