/*
 * When a collider tagged StartFake enters, waits a random time and removes that fake snake by
 * destroying its grandparent object. It then places new smoke and vase copies at the spot, under
 * this trigger's parent.
 */
using System.Collections;
using UnityEngine;

public class Level51Controller_Trigger : MonoBehaviour
{
    public GameObject vase;
    public GameObject smoke;
    public float minDelay;
    public float maxDelay;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "StartFake")
            StartCoroutine(_TransformToVase(other.gameObject));
    }

    private IEnumerator _TransformToVase(GameObject snake)
    {
        float rand = Random.Range(minDelay, maxDelay);
        yield return new WaitForSeconds(rand);

        Destroy(snake.transform.parent.parent.gameObject);

        GameObject newSmoke = Instantiate(smoke, transform.parent);
        // Destroy takes effect only at the end of the frame, so the snake's position can still be
        // read here.
        newSmoke.transform.position = snake.transform.position;
        newSmoke.SetActive(true);

        GameObject newVase = Instantiate(vase, transform.parent);
        newVase.transform.position = snake.transform.position;
        newVase.SetActive(true);
    }
}
