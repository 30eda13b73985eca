using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks one of two obstacles at random to stay fixed and leaves the other to physics. After
/// Utilidades.startLevelTime in scaled time it shows a shadow and spins it around z every frame,
/// while Update hides the shadow whenever the game is not playing.
/// </summary>
public class Level20Level : MonoBehaviour
{
    public GameController m_gameController;

    public Rigidbody m_obstacle1;
    public Rigidbody m_obstacle2;
    public Transform m_shadow;
    public float m_rotateSpeed;
    public bool m_isClockwise;

    private void OnEnable()
    {
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            // A kinematic body ignores forces, so exactly one obstacle stays still and the other
            // can fall.
            m_obstacle1.isKinematic = true;
            m_obstacle2.isKinematic = false;
        }
        else
        {
            m_obstacle1.isKinematic = false;
            m_obstacle2.isKinematic = true;
        }

        StartCoroutine(SetLevel());
    }

    IEnumerator SetLevel()
    {
        yield return new WaitForSeconds(Utilidades.startLevelTime);

        m_shadow.gameObject.SetActive(true);
        StartCoroutine(RotateShadow());
    }

    IEnumerator RotateShadow()
    {
        // Runs once per frame at end of frame, turning by m_rotateSpeed degrees per second, around
        // negative z when clockwise; each pass starts the next, so rotation continues until the
        // object is disabled.
        yield return new WaitForEndOfFrame();
        if (m_isClockwise)
        {
            m_shadow.Rotate(Vector3.back * Time.deltaTime * m_rotateSpeed);
        }
        else
        {
            m_shadow.Rotate(Vector3.forward * Time.deltaTime * m_rotateSpeed);
        }
        StartCoroutine(RotateShadow());
    }

    private void Update()
    {
        if (!m_gameController._isPlaying)
        {
            m_shadow.gameObject.SetActive(false);
        }
    }
}
