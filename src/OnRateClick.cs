/*
 * Opens a fixed store page URL when the rate button is clicked.
 */
using UnityEngine;

public class OnRateClick : MonoBehaviour
{
    public void OnRateButtonClick() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldeno.weinergame");
    }

}
