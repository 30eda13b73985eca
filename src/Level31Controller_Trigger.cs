using UnityEngine;

/// <summary>
/// Destroys objects tagged Obstacle that have a rigidbody when they enter this trigger.
/// </summary>
public class Level31Controller_Trigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody != null && (other.tag == "Obstacle"))
        {
            Destroy(other.gameObject);
        }
    }
}
