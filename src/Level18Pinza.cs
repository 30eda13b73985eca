/*
 * Drives a rigidbody back and forth between two transforms, moving to m_pointA and then to
 * m_pointB in fixed-step increments, and restarts the pass with a new coroutine each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level18Pinza : MonoBehaviour
{
    private Rigidbody _thisRigid;
    public float m_moveSpeed;
    public Transform m_pointA, m_pointB;

    private void OnEnable()
    {
        // The coroutine can start before _thisRigid is assigned because it only runs up to its
        // first wait here and reads the rigidbody afterwards.
        StartCoroutine(SetLevel());
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    IEnumerator SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        while (Vector3.Distance(_thisRigid.position, m_pointA.position) > 0)
        {
            // Each physics step moves at most m_moveSpeed times the frame time; the loop ends when
            // MoveTowards lands exactly on the point.
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointA.position, Time.deltaTime * m_moveSpeed));
            yield return new WaitForFixedUpdate();
        }

        while (Vector3.Distance(_thisRigid.position, m_pointB.position) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointB.position, Time.deltaTime * m_moveSpeed));
            yield return new WaitForFixedUpdate();
        }

        StartCoroutine(SetLevel());
    }
}
