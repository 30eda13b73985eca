/*
 * Flies a bird rigidbody around a fixed loop once the level's real-time start delay has passed.
 * Each cycle moves it to m_pointA, turns it to m_degrees, sets both wing controllers to inverse,
 * moves it to m_pointB, turns it to m_degreesR, restores the wings and moves it to m_pointC. Every
 * move and turn steps once per physics update. BreakJoint can be called at any time to release the
 * snake's joint.
 */
using System.Collections;
using UnityEngine;

public class Level40Controller_Bird : MonoBehaviour
{
    public Level04Wings[] m_wingsController;
    /// <summary>
    /// Added to the running acceleration on every physics step of a move, so step speed keeps
    /// growing rather than staying at m_moveSpeed.
    /// </summary>
    public float m_accel;

    private Rigidbody _thisRigid;

    public CharacterJoint _snakeJoint;

    public float m_rotSpeed;
    public Vector3 m_degrees;
    public Vector3 m_degreesR;
    public float m_moveSpeed;
    public Transform m_pointA, m_pointB, m_pointC;

    private void OnEnable()
    {
        _thisRigid = GetComponent<Rigidbody>();
        StartCoroutine(SetLevel());
    }

    private IEnumerator SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);
        while (true)
        {
            // The acceleration total is reset only here, so it carries over between legs. Example
            // with m_moveSpeed 1 and m_accel 0.1: the first step adds 0.1 before moving, so it
            // uses speed 1.2, and the tenth step uses 2.1.
            float acceler = m_accel;
            // MoveTowards never passes the target, so the position ends up exactly on m_pointA and
            // the exact-zero test stops the loop.
            while (Vector3.Distance(_thisRigid.position, m_pointA.position) > 0)
            {
                acceler += m_accel;
                _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointA.position, Time.deltaTime * (m_moveSpeed + acceler)));
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForEndOfFrame();

            Quaternion targetQuat = Quaternion.Euler(m_degrees);
            while (Quaternion.Angle(_thisRigid.rotation, targetQuat) != 0)
            {
                _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuat, Time.deltaTime * m_rotSpeed));
                yield return new WaitForFixedUpdate();
            }

            // Needs at least two wing controllers, and both are flipped together for the leg
            // toward m_pointB.
            m_wingsController[0].isInverse = true;
            m_wingsController[1].isInverse = true;

            while (Vector3.Distance(_thisRigid.position, m_pointB.position) > 0)
            {
                acceler += m_accel;
                _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointB.position, Time.deltaTime * (m_moveSpeed + acceler)));
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForEndOfFrame();

            Quaternion targetQuatR = Quaternion.Euler(m_degreesR);
            while (Quaternion.Angle(_thisRigid.rotation, targetQuatR) != 0)
            {
                _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuatR, Time.deltaTime * m_rotSpeed));
                yield return new WaitForFixedUpdate();
            }

            m_wingsController[0].isInverse = false;
            m_wingsController[1].isInverse = false;

            while (Vector3.Distance(_thisRigid.position, m_pointC.position) > 0)
            {
                acceler += m_accel;
                _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointC.position, Time.deltaTime * (m_moveSpeed + acceler)));
                yield return new WaitForFixedUpdate();
            }
            while (Vector3.Distance(_thisRigid.position, m_pointC.position) > 0)
            {
                acceler += m_accel;
                _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointA.position, Time.deltaTime * (m_moveSpeed + acceler)));
                yield return new WaitForFixedUpdate();
            }
        }
    }

    public void BreakJoint()
    {
        // Destroying the joint component releases the body it connected.
        Destroy(_snakeJoint);
    }
}
