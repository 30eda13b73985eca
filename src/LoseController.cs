/*
 * Ends the level as lost when a collider tagged StartSnake enters this trigger during play.
 */
using UnityEngine;

public class LoseController : MonoBehaviour 
{
	public GameController m_gameController;
    void OnTriggerEnter(Collider other) {
        if (m_gameController._isPlaying && other.tag.Equals("StartSnake")) {
			// Cleared first so further trigger hits skip OnLevelLost until play resumes.
			m_gameController._isPlaying = false;
			m_gameController.OnLevelLost();
		}
    }
}
