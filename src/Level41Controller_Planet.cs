/*
 * Catches the snake when its head or tail hits the planet and freezes every bone of it. The planet
 * then spins for a random time and fires the snake toward a randomly chosen hole, and enables a
 * second collider later. OnCollisionEnter gathers the bones into snakeBones and starts
 * _StartBehaviour, which runs the spin and then the shot. After the first catch, IsSnakeInside and
 * the disabled center collider keep any later collision from starting the sequence again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level41Controller_Planet : MonoBehaviour
{
    public GameObject[] holes;
    public float rotationSpeed;
    public float minRotationTime;
    public float maxRotationTime;
    public float shotForceMagnitude;
    public float timeToEnableCollider;
    public Collider colliderToEnable;

    public bool IsSnakeInside { get; private set; }

    private bool isEndFirst;
    private Collider centerCollider;
    private List<Rigidbody> snakeBones = new List<Rigidbody>();

    private void OnEnable()
    {
        centerCollider = GetComponent<Collider>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (IsSnakeInside)
            return;

        if (collision.collider.tag == "StartSnake" || collision.collider.tag == "EndSnake")
        {
            Rigidbody rigid = collision.collider.attachedRigidbody;

            snakeBones.Add(rigid);

            if (collision.collider.tag == "StartSnake")
            {
                // From the head, bones are gathered by following each bone's first child until
                // there is no child or the child has no Rigidbody.
                isEndFirst = false;
                Rigidbody bone = rigid;
                do
                {
                    bone = bone.transform.childCount > 0 ? bone.transform.GetChild(0).GetComponent<Rigidbody>() : null;
                    if (bone != null)
                        snakeBones.Add(bone);
                }
                while (bone != null);
            }
            else if (collision.collider.tag == "EndSnake")
            {
                isEndFirst = true;
                Rigidbody bone = rigid;
                do
                {
                    // From the tail, the walk goes up through parents. It stops after the bone
                    // named StartSnake, or at the first parent without a Rigidbody.
                    bone = bone.transform.parent != null ? bone.transform.parent.GetComponent<Rigidbody>() : null;
                    if (bone != null)
                    {
                        snakeBones.Add(bone);
                        if (bone.name == "StartSnake")
                            break;
                    }

                }
                while (bone != null);
            }

            for (int i = 0; i < snakeBones.Count; i++)
            {
                // Bones made kinematic with zeroed velocities stay where the planet holds them
                // while it spins.
                snakeBones[i].isKinematic = true;
                snakeBones[i].velocity = Vector3.zero;
                snakeBones[i].angularVelocity = Vector3.zero;
            }

            centerCollider.enabled = false;
            IsSnakeInside = true;

            StartCoroutine(_StartBehaviour());
        }
    }

    private IEnumerator _StartBehaviour()
    {
        yield return StartCoroutine(_RotatePlanetAround());

        yield return StartCoroutine(_ShootSnake());
    }

    private IEnumerator _RotatePlanetAround()
    {
        float totalTime = Random.Range(minRotationTime, maxRotationTime);
        float timer = 0;
        while (timer <= totalTime)
        {
            // Turns rotationSpeed degrees about Z on every frame, so the total turn depends on how
            // many frames run.
            transform.Rotate(new Vector3(0f, 0f, rotationSpeed));
            timer += Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator _ShootSnake()
    {
        // A head entry puts the head at index 0 and a tail entry adds it last, so either way this
        // picks the head end of the chain.
        Rigidbody firstBone = isEndFirst ? snakeBones[snakeBones.Count - 1] : snakeBones[0];

        firstBone.position = transform.position;

        int randIndex = Random.Range(0, holes.Length);
        Vector3 direction = (holes[randIndex].transform.position - firstBone.position).normalized;
        // Example: a hole straight along +X from the bone gives +90 degrees from Vector3.down
        // about Z, and that turn is added to the bone's rotation.
        float signedAngle = Vector3.SignedAngle(Vector3.down, (holes[randIndex].transform.position - firstBone.position), Vector3.forward);
        firstBone.rotation = firstBone.rotation * Quaternion.Euler(0, 0, signedAngle);

        yield return new WaitForSeconds(1);

        for (int i = 0; i < snakeBones.Count; i++)
            snakeBones[i].isKinematic = false;

        // Every bone gets the same impulse, so the whole body leaves in one direction.
        for (int i = 0; i < snakeBones.Count; i++)
            snakeBones[i].AddForce(shotForceMagnitude * direction, ForceMode.Impulse);

        yield return new WaitForSeconds(timeToEnableCollider);

        colliderToEnable.enabled = true;
    }
}
