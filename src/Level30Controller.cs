using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scripts a level in timed stages inside one coroutine. After Utilidades.startLevelTime it hides
/// the game's snake, waits a random time, then spins the rectangle for a random duration. Next it
/// gives the Level8Tube leg a random push strength, shows the snake and slides the leg right for
/// legMotionTime seconds.
/// </summary>
public class Level30Controller : MonoBehaviour
{
    public GameController gameController;
    public float minStartTime;
    public float maxStartTime;
    public GameObject rectangle;
    public float rotationSpeed;
    public float minRotationTime;
    public float maxRotationTime;
    public Level8Tube leg;
    public float legSpeed;
    public float legMotionTime;
    public float minDropSpeed;
    public float maxDropSpeed;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        gameController._clonedSnake.gameObject.SetActive(false);

        float delay = Random.Range(minStartTime, maxStartTime);
        yield return new WaitForSeconds(delay);

        float totalTime = Random.Range(minRotationTime, maxRotationTime);
        float timer = 0;

        while (timer <= totalTime)
        {
            // rotationSpeed is degrees per frame, not per second, while the timer counts real
            // frame time.
            rectangle.transform.Rotate(new Vector3(0, 0, rotationSpeed));
            timer += Time.deltaTime;
            yield return null;
        }

        float randomDropSpeed = Random.Range(minDropSpeed, maxDropSpeed);
        // Level8Tube uses m_speed as the force it applies to bodies touching it, so this sets how
        // hard the leg pushes.
        leg.m_speed = randomDropSpeed;
        gameController._clonedSnake.gameObject.SetActive(true);

        timer = 0;
        while (timer <= legMotionTime)
        {
            // Moves the transform directly at legSpeed units per second to the right.
            leg.transform.position = leg.transform.position + legSpeed * Vector3.right * Time.deltaTime;
            timer += Time.deltaTime;
            yield return null;
        }
    }
}
