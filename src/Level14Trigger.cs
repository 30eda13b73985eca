/*
 * Reports a lost level the first time a Ball-tagged collider enters while the game is playing;
 * clearing _isPlaying first stops later entries from reporting again.
 */
using UnityEngine;

public class Level14Trigger : MonoBehaviour
{
    public GameController m_gameController;

    private void OnTriggerEnter(Collider other)
    {
        if (m_gameController._isPlaying && other.tag.Equals("Ball"))
        {
            m_gameController._isPlaying = false;
            m_gameController.OnLevelLost();
        }
    }
}
