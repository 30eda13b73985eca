/*
 * After Utilidades.startLevelTime in unscaled time, shows two bases and two balls, then waits a
 * random time and hits only one randomly chosen ball with an explosion impulse from that side's
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level21Level : MonoBehaviour
{
    public Rigidbody m_ballL, m_ballR;
    public GameObject m_baseL, m_baseR;
    public float m_randMin, m_randMax, m_force, m_radius, m_lift;
    public Vector3 m_exPosL, m_exPosR;

    private void OnEnable()
    {
        StartCoroutine(Explosion());
    }

    IEnumerator Explosion()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        m_baseL.SetActive(true);
        m_baseR.SetActive(true);
        m_ballL.gameObject.SetActive(true);
        m_ballR.gameObject.SetActive(true);

        // Chosen before the wait but used after it; 0 fires the left ball, 1 the right, since the
        // integer max is exclusive.
        int randSide = Random.Range(0, 2);

        float randEx = Random.Range(m_randMin, m_randMax);
        yield return new WaitForSeconds(randEx);

        if (randSide == 0)
        {
            m_ballL.AddExplosionForce(m_force, m_exPosL, m_radius, m_lift, ForceMode.Impulse);
        }
        else
        {
            m_ballR.AddExplosionForce(m_force, m_exPosR, m_radius, m_lift, ForceMode.Impulse);
        }
    }
}
