/*
 * Moves this tube up and down around its position at enable time, over and over, and can slide a
 * snake child down and back up or drop it under physics. OnEnable records the start position,
 * marks the snake as present and starts the oscillation coroutine. _ShowSnake and _HideSnake are
 * coroutines that other code must start, and DropSnake hands the snake chain to gravity and clears
 * HasSnake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level34Controller_Tube : MonoBehaviour
{
    public float speed;
    public float minDistance;
    public float maxDistance;
    public Transform snakeTransform;
    public Rigidbody snakeFirstRigidBody;
    public float snakeSpeed;
    public float snakeMaxDistance;
    public float snakeDropForce;

    private Vector3 originalPosition;
    private Vector3 snakeOriginalLocalPosition;

    /// <summary>
    /// True from each OnEnable until DropSnake runs; nothing else here changes it.
    /// </summary>
    public bool HasSnake { get; private set; }

    private void OnEnable()
    {
        originalPosition = transform.position;
        snakeOriginalLocalPosition = snakeTransform.localPosition;
        HasSnake = true;
        StartCoroutine(_SetLevel());
    }

    private IEnumerator _SetLevel()
    {
        // Random.Range with int arguments excludes the upper bound, so 0 or 1 picks up or down
        // with even odds.
        Vector3 direction = UnityEngine.Random.Range(0, 2) == 0 ? Vector3.up : Vector3.down;

        while(true)
        {
            float randomDistance = UnityEngine.Random.Range(minDistance, maxDistance);
            float distanceCounter = 0f;

            while (distanceCounter < randomDistance)
            {
                float displacement = speed * Time.deltaTime;
                distanceCounter += displacement;

                transform.position += displacement * direction;
                yield return null;
            }

            // Reversing and then measuring the gap to the start height brings the tube back to its
            // origin. The direction is kept for the next pass, so going up 2 and coming back is
            // followed by a trip below the origin.
            direction *= -1; distanceCounter = 0f;
            float distanceToOrigin = Mathf.Abs(transform.position.y - originalPosition.y);

            while (distanceCounter < distanceToOrigin)
            {
                float displacement = speed * Time.deltaTime;
                distanceCounter += displacement;

                transform.position += displacement * direction;
                yield return null;
            }

            yield return null;
        }
    }

    public IEnumerator _ShowSnake()
    {
        float distanceCounter = 0f;

        while (distanceCounter < snakeMaxDistance)
        {
            float displacement = snakeSpeed * Time.deltaTime;
            distanceCounter += displacement;

            // This moves in world space while _HideSnake moves in local space by the same total,
            // so the two only cancel when the parent is unrotated and unscaled.
            snakeTransform.position += displacement * Vector3.down;
            yield return null;
        }
    }

    public IEnumerator _HideSnake()
    {
        float distanceCounter = 0f;

        while (distanceCounter < snakeMaxDistance)
        {
            float displacement = snakeSpeed * Time.deltaTime;
            distanceCounter += displacement;

            snakeTransform.localPosition += displacement * Vector3.up;
            yield return null;
        }
    }

    public void DropSnake()
    {
        snakeFirstRigidBody.useGravity = true;
        snakeFirstRigidBody.gameObject.GetComponent<SphereCollider>().material.bounciness = 1;
        // GetComponentsInChildren also returns the first body itself, so every body in the chain
        // gets gravity.
        Rigidbody[] rigidBodies = snakeFirstRigidBody.transform.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in rigidBodies)
        {
            rb.useGravity = true;
        }

        snakeFirstRigidBody.AddForce(snakeDropForce * Vector3.down, ForceMode.Impulse);
        HasSnake = false;
    }
}
