using UnityEngine;

/// <summary>
/// Tracks whether a cat is showing by flipping IsShowing on every trigger entry, whatever collider
/// enters, and caches its rigidbody for Level26Controller to move.
/// </summary>
public class Level26Controller_Cat : MonoBehaviour
{
    public bool IsShowing { get; private set; }
    public Rigidbody Rigidbody { get; private set; }

    private void OnEnable()
    {
        Rigidbody = GetComponent<Rigidbody>();
    }

    public void OnTriggerEnter(Collider other)
    {
        // The first entry sets it true, the second false, and so on.
        IsShowing = !IsShowing;
    }
}
