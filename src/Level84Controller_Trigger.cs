/*
 * Ends the level as lost when a collider that carries a Level84Controller_Egg component enters
 * this trigger.
 */
using UnityEngine;

public class Level84Controller_Trigger : MonoBehaviour
{
    public Level84Controller levelController;

    private void OnTriggerEnter(Collider other)
    {
        Level84Controller_Egg egg = other.gameObject.GetComponent<Level84Controller_Egg>();

        if (egg != null)
        {
            levelController.Lose();
        }
    }
}
