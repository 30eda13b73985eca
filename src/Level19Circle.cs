/*
 * Spins two rigidbody halves of a circle together, then breaks it after a random whole number of
 * seconds. When it breaks, rotation stops, both halves become dynamic so physics takes over, and
 * their materials fade out before both objects are destroyed. The _isBreak flag is what the rotate
 * loop checks to end, and it is reset on every enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level19Circle : MonoBehaviour
{
    private bool _isBreak;
    public int m_randMin, m_randMax;
    public float m_speed;
    public bool m_isClockwise;
    private Vector3 _clockwise = new Vector3(0, 0, -360);
    private Vector3 _antiClockwise = new Vector3(0, 0, 360);
    public float m_startTime;
    public float m_fadeInternval;

    public Rigidbody m_left, m_right;

    private void OnEnable()
    {
        _isBreak = false;

        Invoke(nameof(InvokeStart), m_startTime);
    }

    public void InvokeStart()
    {
        // Adding 1 makes m_randMax inclusive, since the integer Random.Range excludes its max;
        // with 3 and 5 the break comes after 3, 4 or 5 seconds.
        int r = Random.Range(m_randMin, m_randMax + 1);
        Invoke(nameof(InvokeBreak), r);
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        // Estimates steps per second from the current frame time, so the loop below runs about one
        // second's worth of steps.
        float lapse = 1f / Time.deltaTime;
        Vector3 increment;

        if (m_isClockwise)
        {
            // Spreads 360 degrees times m_speed over those steps: with a 0.02 s frame, lapse is 50
            // and each step turns 7.2 times m_speed degrees on z, negative for clockwise.
            increment = _clockwise / lapse * m_speed;
        }
        else
        {
            increment = _antiClockwise / lapse * m_speed;
        }

        for (float i = 0; i < lapse; i++)
        {
            Quaternion toAngleLeft = Quaternion.Euler(m_left.rotation.eulerAngles + increment);
            Quaternion toAngleRight = Quaternion.Euler(m_left.rotation.eulerAngles + increment);

            m_left.MoveRotation(toAngleLeft);
            m_right.MoveRotation(toAngleRight);

            // The flag is checked after moving, so one last step is applied on the step the break
            // is seen.
            if (_isBreak)
                break;

            yield return new WaitForFixedUpdate();
        }

        if (!_isBreak)
            StartCoroutine(Rotate());
    }

    public void InvokeBreak()
    {
        StopCoroutine(Rotate());
        _isBreak = true;
        // Turning off isKinematic hands both halves to physics so they can fall apart.
        m_left.isKinematic = false;
        m_right.isKinematic = false;

        StartCoroutine(Transparent());
    }

    IEnumerator Transparent()
    {
        float i = 0.1f;

        // Alpha starts at 0.9 and drops by 0.1 every m_fadeInternval seconds of scaled time; each
        // renderer needs at least three materials.
        while (i < 1f)
        {
            m_left.GetComponent<MeshRenderer>().materials[0].color = new Color(0.6356956f, 0.4198113f, 1f, 1 - i);
            m_left.GetComponent<MeshRenderer>().materials[1].color = new Color(0.6356956f, 0.4198113f, 1f, 1 - i);
            m_left.GetComponent<MeshRenderer>().materials[2].color = new Color(0.6356956f, 0.4198113f, 1f, 1 - i);

            m_right.GetComponent<MeshRenderer>().materials[0].color = new Color(0.6356956f, 0.4198113f, 1f, 1 - i);
            m_right.GetComponent<MeshRenderer>().materials[1].color = new Color(0.6356956f, 0.4198113f, 1f, 1 - i);
            m_right.GetComponent<MeshRenderer>().materials[2].color = new Color(0.6356956f, 0.4198113f, 1f, 1 - i);
            i += 0.1f;
            yield return new WaitForSeconds(m_fadeInternval);
        }
        Destroy(m_left.gameObject);
        Destroy(m_right.gameObject);
    }
}
