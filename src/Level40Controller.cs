/*
 * After the level start delay in unscaled time, hides the cloned snake. Then, after a random
 * scaled-time wait between minDropTime and maxDropTime, breaks the joint of one randomly chosen
 * bird.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level40Controller : MonoBehaviour
{
    public GameController gameController;
    public Level40Controller_Bird[] birdControllers;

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

        float delay = UnityEngine.Random.Range(minDropTime, maxDropTime);
        yield return new WaitForSeconds(delay);

        // Integer Range excludes the upper bound, giving an index from 0 to Length-1; an empty
        // array would make the indexing fail.
        int randIndex = UnityEngine.Random.Range(0, birdControllers.Length);
        birdControllers[randIndex].BreakJoint();
    }
}
