using UnityEngine;

/// <summary>
/// While a body stays in contact, overwrites its velocity every physics step with direction scaled
/// by speed and frame time.
/// </summary>
public class Level31Controller_Roller : MonoBehaviour
{
    public float speed;
    public Vector3 direction;

    private void OnCollisionStay(Collision other)
    {
        if (other.collider.attachedRigidbody)
        {
            other.collider.attachedRigidbody.velocity = speed * direction * Time.deltaTime;
        }
    }
}
