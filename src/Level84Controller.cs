/*
 * Drops eggs at random x positions between the markers, one every timeBetweenEggs, and hides the
 * real snake at one of them. A fakeSnake copy appears at each egg before it. Once the real snake
 * is placed, later rounds only wait and drop nothing. Lose ends the level when it is called by the
 * trigger an egg reaches.
 */
using System.Collections;
using UnityEngine;

public class Level84Controller : MonoBehaviour
{
    public GameController gameController;
    public Level84Controller_Egg[] fallingEggs;
    public GameObject fakeSnake;
    public Transform left;
    public Transform right;
    public float timeBetweenEggs;

    private int maxEggs;
    private bool _showedRealSnake;

    private void OnEnable()
    {
        // The egg count sets the number of rounds. With an empty array the loop never runs and the
        // snake stays hidden.
        maxEggs = fallingEggs.Length;
        StartCoroutine(_SetLevel());
    }

    private IEnumerator _SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);
        gameController._clonedSnake.gameObject.SetActive(false);

        bool flagRealSnake = false;
        for (int i = 0; i < maxEggs; i++)
        {
            float randPosX = Random.Range(left.position.x, right.position.x);
            Vector3 newPosition = new Vector3(randPosX, left.position.y, gameController._clonedSnake.position.z);

            Vector3 newSnakePosition = newPosition;
            // Esto es porque la corrutina de spawn de la cápsula, lanza bastante antes que llegue al piso,
            // asi que por eso tenemos que meter a la serpiente un poquito mas abajo, para cuando nazca de la cápsula este exactamente en el mismo plano
            // que el resto de serpientes falsas
            if (!_showedRealSnake)
            {
                newSnakePosition.y -= .5f;
                fallingEggs[i].transform.position = newPosition;
                fallingEggs[i].gameObject.SetActive(true);
            }

            if (_showedRealSnake == false)
            {
                if (!flagRealSnake)
                {
                    float randProb = Random.Range(0f, 1f);
                    // Example with 5 eggs: each round has a 0.2 chance, and the last egg takes the
                    // real snake if no earlier one did. Unlike Level51Controller, the first egg
                    // can hold it.
                    float probability = 1f / maxEggs;
                    if (randProb <= probability || i == maxEggs - 1)
                    {
                        flagRealSnake = true;
                        gameController._clonedSnake.transform.position = newSnakePosition;
                        gameController._clonedSnake.gameObject.SetActive(true);
                        _showedRealSnake = true;

                    }
                    else
                    {
                        GameObject clone = Instantiate(fakeSnake, newSnakePosition, gameController._clonedSnake.transform.rotation,
                    transform);
                        clone.SetActive(true);
                    }
                }
                else
                {

                    GameObject clone = Instantiate(fakeSnake, newSnakePosition, gameController._clonedSnake.transform.rotation,
                    transform);
                    clone.SetActive(true);
                }
            }
            yield return new WaitForSeconds(timeBetweenEggs);
        }
    }

    public void Lose()
    {
        // Stopping the coroutines halts any further egg drops before the game controller is told
        // the level is lost.
        StopAllCoroutines();
        gameController._isPlaying = false;
        gameController.OnLevelLost();
    }
}
