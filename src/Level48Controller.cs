/*
 * Hides the cloned snake once the real-time start delay has passed and waits a random time. It
 * then removes one randomly chosen joint from snakeJoints, so that part is no longer held.
 */
using System.Collections;
using UnityEngine;

public class Level48Controller : MonoBehaviour
{
    public GameController gameController;
    public CharacterJoint[] snakeJoints;
    public float minDropTime;
    public float maxDropTime;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    private IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        gameController._clonedSnake.gameObject.SetActive(false);

        float delay = Random.Range(minDropTime, maxDropTime);

        yield return new WaitForSeconds(delay);

        // The integer overload leaves out the upper bound, so any index of the array can come up.
        int randIndex = Random.Range(0, snakeJoints.Length);
        snakeJoints[randIndex].connectedBody = null;
        Destroy(snakeJoints[randIndex]);
    }
}
