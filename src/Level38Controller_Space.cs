/*
 * Pulls each rigidbody inside this trigger, other than the planet, toward the planet and damps it.
 * Each physics step adds forceMagnitude times deltaTime toward the planet, then scales the whole
 * velocity by gravityMultiplier, so at 0.7 a speed of 10 becomes 7.
 */
using UnityEngine;

public class Level38Controller_Space : MonoBehaviour
{
    public GameObject planet;
    public float forceMagnitude = 13f;
    public float gravityMultiplier = .7f;

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject != planet)
        {
            Vector3 velocity = other.attachedRigidbody.velocity + forceMagnitude * (planet.transform.position - other.transform.position).normalized * Time.deltaTime;
            velocity *= gravityMultiplier;
            other.attachedRigidbody.velocity = velocity;
        }
    }
}
