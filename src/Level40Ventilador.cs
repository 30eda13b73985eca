/*
 * Spins its own rigidbody about its local z axis by m_circleSpeed degrees on every physics step.
 * It also pushes any rigidbody inside its trigger along -transform.forward with m_force.
 */
using UnityEngine;
using System.Collections;

public class Level40Ventilador : MonoBehaviour 
{
	Rigidbody _thisRigid;
	Quaternion qRot;
	public float m_circleSpeed;
	public float m_force;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnEnable()
	{
		_thisRigid = GetComponent<Rigidbody>();
		// The step rotation is built once here, so changing m_circleSpeed later has no effect
		// until the object is enabled again.
		qRot = Quaternion.AngleAxis(m_circleSpeed,new Vector3(0,0,1));
		StartCoroutine (_Rotate ());
	}

	IEnumerator _Rotate()
	{
		while(true)
		{
			_thisRigid.MoveRotation(_thisRigid.transform.rotation * qRot);

			yield return new WaitForFixedUpdate();
		}
	}

	void OnTriggerEnter(Collider coll)
	{
	}
	void OnTriggerStay(Collider coll)
	{
		if (coll.GetComponent<Rigidbody>() != null) 
		{
			coll.GetComponent<Rigidbody> ().AddForce (- (transform.forward) * m_force); 
		}
	}

}
