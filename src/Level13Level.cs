/*
 * Runs a timed level: on enable it swaps in a custom gravity, measures the camera's top edge and
 * starts three coroutines that share that width. One coroutine hides the real snake, drops it at a
 * random x and reveals it after a random delay. The other two spawn fake snakes and obstacles as
 * children over time. Each coroutine waits Utilidades.startLevelTime in unscaled time before it
 * acts, and disabling the component restores the default gravity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level13Level : MonoBehaviour
{
    public GameController m_gameController;
    private Vector3 _topLeft;
    private Vector3 _topRight;

    public float m_randMinSnek, m_randMaxSnek;

    public GameObject[] m_cubes;
    public GameObject m_stick;
    public GameObject m_fakeSnake;
    public int m_totalFakes, m_totalObs;
    public float m_spawnTime, m_spawnTimeObs;

    public Vector3 m_gravity;

    public GameObject m_water;

    private void OnEnable()
    {
        Physics.gravity = m_gravity;

        // Viewport (0,1) and (1,1) at depth 10 give the world-space top-left and top-right
        // corners, and only their x values are used as the random spawn range.
        _topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 10f));
        _topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10f));

        StartCoroutine(SetTrueSnake());
        StartCoroutine(CreateObs());
        StartCoroutine(CreateFakes());
    }

    IEnumerator SetTrueSnake()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        // The snake is hidden before it is moved so the jump to the new x is never visible.
        m_gameController._clonedSnake.gameObject.SetActive(false);
        m_water.SetActive(true);

        float randPos = Random.Range(_topLeft.x, _topRight.x);
        m_gameController._clonedSnake.position = new Vector3(randPos, m_gameController._clonedSnake.position.y, m_gameController._clonedSnake.position.z);

        float randAppear = Random.Range(m_randMinSnek, m_randMaxSnek);
        yield return new WaitForSeconds(randAppear);
        m_gameController._clonedSnake.gameObject.SetActive(true);
    }

    IEnumerator CreateFakes()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        for (int i = 0; i < m_totalFakes; i++)
        {
            float rand = Random.Range(_topLeft.x, _topRight.x);
            // The template itself is moved first, so Instantiate copies the new position into the
            // clone.
            m_fakeSnake.transform.position = new Vector3(rand, m_fakeSnake.transform.position.y, m_fakeSnake.transform.position.z);
            Transform clone = Instantiate(m_fakeSnake.transform, this.transform);
            clone.gameObject.SetActive(true);
            yield return new WaitForSeconds(m_spawnTime);
        }
    }

    IEnumerator CreateObs()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        for (int i = 0; i < m_totalObs; i++)
        {
            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                // The integer overload of Random.Range excludes its max, so this picks index 0, 1
                // or 2 and m_cubes needs at least three entries.
                int a = Random.Range(0, 3);
                Transform c = Instantiate(m_cubes[a].transform, this.transform);
                c.gameObject.SetActive(true);
            }
            else
            {
                Transform s = Instantiate(m_stick.transform, this.transform);
                s.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(m_spawnTimeObs);
        }
    }

    private void OnDisable()
    {
        // Undoes the m_gravity set in OnEnable so later levels start with normal gravity.
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
    }
}
