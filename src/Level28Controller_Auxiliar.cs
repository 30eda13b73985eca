using UnityEngine;

/// <summary>
/// Carries only an inspector text note and switches itself off in its first Start, so it runs no
/// per-frame code; the component's presence on the object is what matters.
/// </summary>
public class Level28Controller_Auxiliar : MonoBehaviour
{
    [TextArea(4, 10)]
    public string notes = "This kinematic rigidbody is needed because if the pendulum isn't attached to a body it will use its anchor in world coordinates, meaning that it won't be able to move even if it has a parent, which introduces weird bugs. So, to make the anchor use local coordinates, we attach akinematic rigidbody to it.";

    // Start is called before the first frame update
    void Start()
    {
        this.enabled = false;
    }
}
