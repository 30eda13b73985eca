using UnityEngine;

public class Level47Controller_Bomb : MonoBehaviour
{
    public GameObject particles;
    public float force;
    public float radius;
    public float lift;

    private Rigidbody bombRigidbody;

    private void OnEnable()
    {
        bombRigidbody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Any collision pushes only the body it hit, if the collider hit has one, then shows the
    /// particles at the bomb and destroys it, so it fires once.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.attachedRigidbody != null)
        {
            collision.collider.attachedRigidbody.AddExplosionForce(force, bombRigidbody.position, radius, lift, ForceMode.Impulse);
        }

        particles.transform.position = bombRigidbody.position;
        particles.SetActive(true);

        Destroy(gameObject);
    }
}
