/*
 * After the level start delay, counted in unscaled time, hides the game controller's cloned snake;
 * Level39Controller_Trigger shows it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level39Controller : MonoBehaviour
{
    public GameController gameController;

    private void OnEnable()
    {
        StartCoroutine(_SetLevel());
    }

    private IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        gameController._clonedSnake.gameObject.SetActive(false);
    }
}
