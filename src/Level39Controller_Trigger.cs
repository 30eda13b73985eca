/*
 * Shows the game controller's cloned snake again when any collider enters this trigger.
 */
using UnityEngine;

public class Level39Controller_Trigger : MonoBehaviour
{
    public GameController gameController;

    private void OnTriggerEnter(Collider other)
    {
        gameController._clonedSnake.gameObject.SetActive(true);
    }
}
