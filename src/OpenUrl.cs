/*
 * Passes the given address to Application.OpenURL.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
	public void Open (string url)
	{
		Application.OpenURL(url);
	}
}
