using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests() => Host.NewScene();

    [Fact]
    public void LaunchSetsTheFrameRateStartsTheSdksAndOpensTheMenuAfterOneSecond()
    {
        UIController ui = Scene.UI();
        Assert.Equal((60, 0, 0), (Application.targetFrameRate, QualitySettings.vSyncCount, QualitySettings.maxQueuedFrames));
        Host.Play(0.9f);
        Assert.False(ui.m_mainMenu.activeSelf);
        Host.Play(0.2f);
        Assert.True(ui.m_mainMenu.activeSelf);
        Assert.Equal(new[] { "Entry" }, ui.m_animationMenu.triggers);
        Assert.Equal(1, FB.activations);
        Assert.True(GameAnalytics.initialized);
    }

    [Fact]
    public void ResumeActivatesTheAppAndPauseDoesNot()
    {
        Scene.UI();
        Host.Play(0.2f);
        Host.Pause(true);
        Assert.Equal(1, FB.activations);
        Host.Pause(false);
        Assert.Equal(2, FB.activations);
    }

    [Fact]
    public void ScreensOpenWithEntryAndCloseWithExitAndOnlyHoldIsDeactivated()
    {
        UIController ui = Scene.UI();
        ui.UIMainMenu(true);
        ui.UIMainMenu(false);
        ui.UISelecLevel(true);
        ui.UISelecLevel(false);
        ui.UIGame(true);
        ui.UIGame(false);
        ui.UIGameResult(true);
        ui.UIGameResult(false);
        ui.UIVictory(true);
        ui.UIVictory(false);
        ui.UIHold(true);
        Assert.True(ui.m_hold.activeSelf);
        ui.UIHold(false);

        foreach ((GameObject panel, Animator animator) in new[] { (ui.m_mainMenu, ui.m_animationMenu), (ui.m_selectLevel, ui.m_animationSelect), (ui.m_gameUI, ui.m_animationGameUI), (ui.m_gameScreen, ui.m_animationGame), (ui.m_gameResults, ui.m_animationGameResults), (ui.m_victory, ui.m_animationVictory) })
        {
            Assert.True(panel.activeInHierarchy);
            Assert.Equal(new[] { "Entry", "Exit" }, animator.triggers);
        }
        Assert.Equal(1, ui.m_scrollController.refreshes);
        Assert.False(ui.m_hold.activeSelf);
        Assert.Equal(new[] { "Hold", "Idle" }, ui.m_animationHold.triggers);
    }

    [Fact]
    public void SoundIsOnAtFirstLaunchSwitchesAndSavesAndPlaysEachClip()
    {
        SoundPlayer sound = Scene.Sound();
        Assert.Equal((1f, 1), (AudioListener.volume, PlayerPrefs.GetInt("weiner_music", -1)));
        sound.OnSoundButtonClick();
        Assert.Equal((0f, 0), (AudioListener.volume, PlayerPrefs.GetInt("weiner_music", -1)));
        sound.PlayButtonClick();
        Assert.Same(sound.buttonClick, sound._sound.clip);
        Assert.True(sound._sound.isPlaying);
        sound.PlayError();
        Assert.Same(sound.errorSound, sound._sound.clip);
        sound.PlayWin();
        Assert.Same(sound.nextLevelSound, sound._sound.clip);
    }

    [Fact]
    public void ASavedSoundChoiceOtherThanOneCountsAsOff()
    {
        PlayerPrefs.SetInt("weiner_music", 2);
        Scene.Sound();
        Assert.Equal((0f, 0), (AudioListener.volume, PlayerPrefs.GetInt("weiner_music", -1)));
    }

    [Fact]
    public void CoinsStartAtFiftyAndAreRaisedDiscountedAndPurchasableUpToTheBalance()
    {
        Assert.Equal("50", CoinsController.GetCurrentCoins());
        CoinsController.RaiseCoins(25);
        Assert.True(CoinsController.IsPurchasable(75));
        Assert.False(CoinsController.IsPurchasable(76));
        CoinsController.DiscountCoins(70);
        Assert.Equal(5, PlayerPrefs.GetInt("weiner_coins", 0));
    }

    [Fact]
    public void LinksOpenTheirUrl()
    {
        Scene.Add<OpenUrl>().Active().Open("https://example.org/more");
        Scene.Add<OnRateClick>().Active().OnRateButtonClick();
        Assert.Equal("https://example.org/more", Host.urls[0]);
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Host.urls[1]);
    }

    [Fact]
    public void PushStartsWithTheAppIdAndHandlerAndShowsNotificationsInFront()
    {
        Scene.Add<OneSignalController>().Active();
        Host.Play(0.02f);
        Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.appId);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
        Assert.True(Host.OpenNotification());
    }

    [Fact]
    public void StartingALevelClonesAndPlacesTheSnakeAndTubeFromTheLevelFile()
    {
        GameController game = Scene.Game();
        game.m_levels = new[] { Scene.Make(), Scene.Make() };
        game.StartLevel(2);
        Transform snake = game._clonedSnake;
        Assert.NotSame(game.m_snake, snake);
        Assert.True(snake.Shown());
        Assert.Equal(new Vector3(1, 6, 0), snake.position);
        Assert.Equal(90f, snake.eulerAngles.z, 3);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), snake.localScale);
        Assert.All(snake.GetComponentsInChildren<Collider>(), c => Assert.Equal((0.5f, 0.6f), (c.material.bounciness, c.material.dynamicFriction)));
        Assert.Equal((new Vector3(-1, -4, 0), new Vector3(1.5f, 1, 1)), (game.m_tube.transform.position, game.m_tube.transform.localScale));
        Assert.True(game.m_levels[1].activeSelf && game._isPlaying && game.m_uiController.m_gameScreen.activeSelf);
    }

    [Fact]
    public void StartingASecondLevelEndsTheFirst()
    {
        GameController game = Scene.Game();
        LevelSelrelia_5 first = Scene.Add<LevelSelrelia_5>();
        Transform firstSnake = game.Start(first);
        Physics.gravity = Vector3.zero;
        game.m_levels = new[] { first.gameObject, Scene.Make() };
        game.StartLevel(2);
        Host.Play(0.02f);
        Assert.False(first.Shown());
        Assert.Equal(new Vector3(0, -12.81f, 0), Physics.gravity);
        Assert.True(firstSnake == null);
        Assert.True(game._clonedSnake);
    }

    [Theory]
    [InlineData("StartSnake")]
    [InlineData("Ball")]
    public void ASnakeOrBallEnteringLosesTheLevelOnceAndOtherTagsDoNothing(string tag)
    {
        GameController game = Scene.Game();
        game.Start(Scene.Make().transform);
        Collider loss = Scene.Box(trigger: true);
        if (tag == "Ball")
        {
            loss.On<Level14Trigger>().m_gameController = game;
        }
        else
        {
            loss.On<LoseController>().m_gameController = game;
        }
        Host.Contact(Scene.Box("EndSnake"), loss);
        Assert.True(game._isPlaying);
        Host.Contact(Scene.Box(tag), loss);
        Host.Contact(Scene.Box(tag), loss);
        Assert.False(game._isPlaying);
        Assert.Same(game.m_soundPlayer.errorSound, game.m_soundPlayer._sound.clip);
        Assert.True(game.m_uiController.m_gameResults.activeSelf);
        Assert.Equal(new[] { "Entry" }, game.m_uiController.m_animationGameResults.triggers);
    }

    [Fact]
    public void ShakeWobblesByTheSineOfTime()
    {
        Shake shake = Scene.Add<Shake>();
        (shake.dX, shake.dY) = (1, 2);
        shake.Active();
        Host.Play(0.04f);
        Vector3 expected = new Vector3(0.004f * (Mathf.Sin(0.02f) + Mathf.Sin(0.04f)), 0.004f * (Mathf.Sin(0.04f) + Mathf.Sin(0.08f)), 0);
        Assert.Equal(expected.x, shake.transform.position.x, 6);
        Assert.Equal(expected.y, shake.transform.position.y, 6);
    }
}
