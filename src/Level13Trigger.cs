/*
 * When a collider tagged StartSnake enters, turns the water off and puts gravity back to the
 * default, ending Level13Level's custom gravity.
 */
using UnityEngine;

public class Level13Trigger : MonoBehaviour
{
    public GameObject m_water;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("StartSnake"))
        {
            m_water.SetActive(false);
            Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
        }
    }
}
