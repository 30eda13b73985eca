using UnityEngine;

/// <summary>
/// Flaps the wing it is on about Z by m_angle*sin(time*m_speed) from its rest pose; the flap is
/// mirrored while isInverse is set.
/// </summary>
public class Level04Wings : MonoBehaviour
{
    public float m_speed;
    public float m_angle;
    public bool isInverse;

    private float _flap;

    void Update()
    {
        // Turns by the change of the flap only, so the wing swings about its rest pose.
        float flap = (isInverse ? -m_angle : m_angle) * Mathf.Sin(Time.time * m_speed);
        transform.Rotate(new Vector3(0, 0, flap - _flap));
        _flap = flap;
    }
}
