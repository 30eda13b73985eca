/*
 * Drives the screen flow. Awake sets rendering limits, starts Facebook initialization, and opens
 * the main menu after one second. Each panel method activates its object and fires an "Entry"
 * animator trigger on open. On close it fires "Exit" without deactivating the object. The hold
 * overlay is the exception: it is deactivated directly. Facebook app activation is repeated
 * whenever the app resumes, and the SDK is initialized first if needed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
    [Header("MainMenu")]
    public LoopVerticalScrollRect m_scrollController;
    public GameObject m_mainMenu;
    public Animator m_animationMenu;

    [Header("SelectLevel")] 
    public GameObject m_selectLevel;
    public Animator m_animationSelect;
    
    [Header("Game")]
    public GameObject m_gameUI;
    public GameObject m_gameScreen;
    public Animator m_animationGameUI;
    public Animator m_animationGame;

    [Header("Game Results")]
    public GameObject m_gameResults;
    public Animator m_animationGameResults;

    [Header("Victory")]
    public GameObject m_victory;
    public Animator m_animationVictory;

    [Header("Hold")]
    public GameObject m_hold;
    public Animator m_animationHold;
    
    void Awake()
    {
        // Targets 60 fps. vSync is turned off so that targetFrameRate takes effect, and
        // maxQueuedFrames 0 keeps no frames buffered ahead.
        Application.targetFrameRate = 60;
        QualitySettings.maxQueuedFrames = 0;
        QualitySettings.vSyncCount = 0;

        // FB.Init completes asynchronously, so activation is left to the polling coroutine below.
        Facebook.Unity.FB.Init(null, null, null);
        StartCoroutine(StartFacebook());
        StartCoroutine(StartApp());
    }

    /// <summary>
    /// Polls every 0.1 s until the SDK reports that it is initialized, then activates the app and
    /// starts GameAnalytics. It waits forever if initialization never completes.
    /// </summary>
    IEnumerator StartFacebook()
    {
        yield return new WaitForSeconds(0.1f);
        while(!Facebook.Unity.FB.IsInitialized){
            yield return new WaitForSeconds(0.1f);
        }
        Facebook.Unity.FB.ActivateApp();
        GameAnalyticsSDK.GameAnalytics.Initialize();
    }

    void OnApplicationPause (bool pauseStatus) {
        if (!pauseStatus) {
            // App resume    
            if (Facebook.Unity.FB.IsInitialized) {
                Facebook.Unity.FB.ActivateApp();
            } else {
                //Handle FB.Init
                Facebook.Unity.FB.Init( () => {
                    Facebook.Unity.FB.ActivateApp();
                } );
            }
        }
    }

    IEnumerator StartApp()
    {
        yield return new WaitForSeconds(1f);
        UIMainMenu(true);
    }

    public void UIMainMenu(bool open){
        if(open){
            m_mainMenu.SetActive(true);
            m_animationMenu.SetTrigger("Entry");
        }
        else{
            m_animationMenu.SetTrigger("Exit");
        }
    }

    public void UISelecLevel(bool open){
        if(open){
            m_selectLevel.SetActive(true);
            m_animationSelect.SetTrigger("Entry");
            // Refreshes the looping scroll list's cells every time the level selector opens.
            m_scrollController.RefreshCells();
        }
        else{
            m_animationSelect.SetTrigger("Exit");
        }
    }

    public void UIGame(bool open){
        if(open){
            // The parent is activated as well, because a child stays hidden while its parent is
            // inactive.
            m_gameUI.transform.parent.gameObject.SetActive(true);
            m_gameUI.SetActive(true);
            m_gameScreen.SetActive(true);
            m_animationGameUI.SetTrigger("Entry");
            m_animationGame.SetTrigger("Entry");
        }
        else{
            m_animationGameUI.SetTrigger("Exit");
            m_animationGame.SetTrigger("Exit");
        }
    }

    public void UIGameResult(bool open){
        if(open){
            m_gameResults.SetActive(true);
            m_animationGameResults.SetTrigger("Entry");
        }
        else{
            m_animationGameResults.SetTrigger("Exit");
        }
    }

    public void UIVictory(bool open){
        if(open){
            m_victory.SetActive(true);
            m_animationVictory.SetTrigger("Entry");
        }
        else{
            m_animationVictory.SetTrigger("Exit");
        }
    }

    /// <summary>
    /// Uses "Hold"/"Idle" triggers instead of Entry/Exit, and closing deactivates the overlay
    /// immediately after the trigger is set.
    /// </summary>
    public void UIHold(bool open){
        if(open){
            m_hold.SetActive(true);
            m_animationHold.SetTrigger("Hold");
        }
        else{
            m_animationHold.SetTrigger("Idle");
            m_hold.SetActive(false);
        }
    }
}
