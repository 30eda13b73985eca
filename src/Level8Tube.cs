/*
 * Pushes any rigidbody touching this tube sideways every physics step with a constant force of
 * m_speed, to the right when m_isRight is set and to the left otherwise; Level30Controller sets
 * m_speed at run time.
 */
using UnityEngine;

public class Level8Tube : MonoBehaviour
{
    public bool m_isRight;
    public float m_speed;

    private void OnCollisionStay(Collision other)
    {
        if (other.collider.attachedRigidbody)
        {
            if (m_isRight)
            {
                other.collider.attachedRigidbody.AddForce(Vector3.right * m_speed, ForceMode.Force);
            }
            else
            {
                other.collider.attachedRigidbody.AddForce(Vector3.left * m_speed, ForceMode.Force);
            }
        }
    }
}
