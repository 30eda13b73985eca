using UnityEngine;

/// <summary>
/// Flaps the wing it is on about Z; the flap is mirrored while isInverse is set.
/// </summary>
public class Level04Wings : MonoBehaviour
{
    public float m_speed;
    public float m_angle;
    public bool isInverse;

    void Update()
    {
        // Adds to the current rotation every frame, as Shake does with the position.
        float flap = m_angle * Mathf.Sin(Time.time * m_speed);
        transform.Rotate(new Vector3(0, 0, isInverse ? -flap : flap));
    }
}
