/*
 * Each frame, adds a small sine offset to the object's current position, with the x and y
 * frequencies set by dX and dY.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
    public float dY;
    public float dX;

    void Update()
    {
        Vector3 pos = transform.position;
        transform.position = new Vector3(pos.x + 0.004f * Mathf.Sin(Time.time * dX), pos.y + 0.004f * Mathf.Sin(Time.time * dY), pos.z);
    }
}
