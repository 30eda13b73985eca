using UnityEngine;

/// <summary>
/// While a body stays in contact, pushes it every physics step with an impulse of random strength
/// between minForce and maxForce along direction.
/// </summary>
public class Level31Controller_Bouncer : MonoBehaviour
{
    public float minForce;
    public float maxForce;
    public Vector3 direction;

    private void OnCollisionStay(Collision other)
    {
        if (other.collider.attachedRigidbody)
        {
            other.collider.attachedRigidbody.AddForce(Random.Range(minForce, maxForce) * direction, ForceMode.Impulse);
        }
    }
}
