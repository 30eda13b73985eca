/*
 * After Utilidades.startLevelTime in unscaled time, hides the game's snake, moves it to a random x
 * between the camera's top-left corner and the inspector-set _topRight, and shows it again after a
 * random delay between randMin and randMax.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level18Level : MonoBehaviour
{
    public GameController m_gameController;
    public float randMin, randMax;
    private Vector3 _topLeft;
    public Vector3 _topRight;

    private void OnEnable()
    {
        _topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 10f));
        StartCoroutine(SetLevel());
    }

    IEnumerator SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        m_gameController._clonedSnake.gameObject.SetActive(false);
        float randPos = Random.Range(_topLeft.x, _topRight.x);
        m_gameController._clonedSnake.position = new Vector3(randPos, m_gameController._clonedSnake.position.y, m_gameController._clonedSnake.position.z);
        float rand = Random.Range(randMin, randMax);
        yield return new WaitForSeconds(rand);
        m_gameController._clonedSnake.gameObject.SetActive(true);
    }
}
