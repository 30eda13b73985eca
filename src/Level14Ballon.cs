/*
 * Moves a kinematic balloon back and forth across the top of the screen and, after a random delay,
 * blows a ball toward it with an explosion impulse. The sweep starts after
 * Utilidades.startLevelTime, while the explosion timer counts from enable and runs on its own. If
 * the ball hits the balloon, a particle effect plays at the balloon's position, the loss object is
 * hidden and the balloon is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level14Ballon : MonoBehaviour
{
    public GameObject m_particle;
    public GameObject m_loss;
    private Rigidbody _thisRigid;
    public float m_moveSpeed;
    private Vector3 _topLeft;
    private Vector3 _topRight;

    public Rigidbody m_ball;
    public float m_randMin, m_randMax, m_force, m_radius, m_lift;
    public Vector3 m_exPos;

    private void OnEnable()
    {
        _thisRigid = gameObject.GetComponent<Rigidbody>();
        _topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 10f));
        _topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10f));

        Invoke(nameof(InvokeSetLevel), Utilidades.startLevelTime);

        float randTime = Random.Range(m_randMin, m_randMax);
        Invoke(nameof(InvokeExplosion), randTime);
    }

    public void InvokeSetLevel()
    {
        StartCoroutine(SetLevel());
    }

    IEnumerator SetLevel()
    {
        // MoveTowards lands exactly on the target once it is within one step, so the distance
        // reaches zero and the loop ends; with speed 5 and a 0.02 s step the balloon moves 0.1
        // units each physics step.
        while (Vector3.Distance(_thisRigid.position, new Vector3(_topLeft.x, _thisRigid.position.y, _thisRigid.position.z)) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, new Vector3(_topLeft.x, _thisRigid.position.y, _thisRigid.position.z), Time.deltaTime * m_moveSpeed));
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForFixedUpdate();

        while (Vector3.Distance(_thisRigid.position, new Vector3(_topRight.x, _thisRigid.position.y, _thisRigid.position.z)) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, new Vector3(_topRight.x, _thisRigid.position.y, _thisRigid.position.z), Time.deltaTime * m_moveSpeed));
            yield return new WaitForFixedUpdate();
        }
        // A fresh coroutine is started for the next left-right pass, so the sweep repeats until
        // the object is gone.
        StartCoroutine(SetLevel());
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="Ball")
        {
            m_particle.transform.position = _thisRigid.position;
            m_particle.SetActive(true);
            // m_loss is switched off here, which takes it out of play once the balloon has burst.
            m_loss.SetActive(false);
            Destroy(_thisRigid.gameObject);
        }
    }

    public void InvokeExplosion()
    {
        // ForceMode.Impulse applies the whole push at once; the ball is only affected if it lies
        // within m_radius of m_exPos.
        m_ball.AddExplosionForce(m_force, m_exPos, m_radius, m_lift, ForceMode.Impulse);
    }
}
