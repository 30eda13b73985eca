using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After Utilidades.startLevelTime in unscaled time, moves a rigidbody from its position to
/// m_pointA and then to m_pointB, repeating this forever inside one coroutine.
/// </summary>
public class Level27Controller_Tube : MonoBehaviour
{
    private Rigidbody _thisRigid;
    public float m_moveSpeed;
    public Transform m_pointA, m_pointB;

    private void OnEnable()
    {
        // Safe to start before _thisRigid is set because the coroutine first waits and only then
        // reads the rigidbody.
        StartCoroutine(SetLevel());
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    IEnumerator SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        while (true)
        {
            while (Vector3.Distance(_thisRigid.position, m_pointA.position) > 0)
            {
                // Each step moves at most m_moveSpeed times the frame time and stops once
                // MoveTowards reaches the point exactly.
                _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointA.position, Time.deltaTime * m_moveSpeed));
                yield return new WaitForFixedUpdate();
            }

            while (Vector3.Distance(_thisRigid.position, m_pointB.position) > 0)
            {
                _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointB.position, Time.deltaTime * m_moveSpeed));
                yield return new WaitForFixedUpdate();
            }

            // Waits one frame between cycles so the loop always yields even when both points are
            // already reached.
            yield return null;
        }
    }
}
