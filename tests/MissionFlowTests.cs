/*
 * Runs whole missions through start, pause, countdown, completion, failure and restart, and checks
 * the player, UI, saved settings, time scale and ad calls. Each test starts with Mission(n), then
 * drives input or calls manager methods directly and advances simulated time. Pausing sets
 * Time.timeScale to 0, which is what stops the mission clock. Ad tests set availability flags on
 * the stubbed networks before calling a screen's ad method, so the printed log shows which network
 * was chosen.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A mission's start, pause, timer, completion and failure.</summary>
public class MissionFlowTests : MissionTest
{
    [Fact]
    public void MissionStartPlacesThePlayerSetsTheObjectiveAndEnablesItsItems()
    {
        // Mission 3 places the player at spawn point 3, swaps menu music for gameplay music, hides
        // the hand tutorial, turns on its own mission objects, removes the banner and locks the
        // cursor.
        GameScene game = Mission(3);
        Assert.Equal(game.manager.playerSpawnPoints[3].position, game.player.transform.position);
        Assert.Equal(-1, game.manager.cameraControllerRig.TargetDistance);
        Assert.True(Scenes.sound.gamePlayBGMusic.isPlaying);
        Assert.False(Scenes.sound.menuBGMusic.isPlaying);
        Assert.False(game.manager.handTutorial.activeSelf);
        Assert.StartsWith("<color=orange>Sneak</color> to the door", game.objectives.objectiveText.text);
        Assert.True(game.whistleGuard.gameObject.activeSelf);
        Assert.False(game.guard.gameObject.activeSelf);
        Assert.Contains("Admob.removeBanner(defaultBanner)", Printed);
        Assert.False(CFCursor.visible);
        Assert.Equal(CursorLockMode.Locked, CFCursor.lockState);
    }

    [Fact]
    public void OnlyMissionOneKeepsTheHandTutorial()
    {
        Assert.True(Mission(1).manager.handTutorial.activeSelf);
    }

    [Fact]
    public void EscapePausesWithSettingsAndAdsThenResumes()
    {
        GameScene game = Mission(2);
        // Prefs change after the mission starts, so the pause screen must reread them when it
        // opens: 0.4 fills the sound bar and quality 1 selects the medium toggle.
        PlayerPrefs.SetFloat("Sound Level", 0.4f);
        PlayerPrefs.SetInt("Quality Level", 1);
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.manager.PausePanel.gameObject.activeSelf);
        Assert.True(game.manager.PausePanel.GetBool("Show Panel"));
        Assert.NotEqual("", game.settings.recommendedSettingsText.text);
        Assert.Equal(0.4f, game.settings.soundLevel.fillAmount);
        Assert.True(game.settings.mediumBtn.isOn);
        Assert.Contains("Admob.showBannerRelative(MediumRectangle, 8, 0, defaultBanner)", Printed);
        // Changes made while paused are saved when Escape resumes, and the panel hides within
        // about 0.6 seconds.
        game.settings.SoundVolUp();
        game.settings.SetQualitySettings(2);

        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.manager.PausePanel.GetBool("Hide Panel"));
        Engine.Run(0.6f);
        Assert.False(game.manager.PausePanel.gameObject.activeSelf);
        Assert.Equal(AudioListener.volume, PlayerPrefs.GetFloat("Sound Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("Quality Level"));
    }

    [Fact]
    public void PauseStopsTheMissionClockAndUnpauseResumesIt()
    {
        GameScene game = Mission(2);
        // While paused, five seconds leave the remaining time unchanged; after unpausing, three
        // seconds take two to three seconds off it.
        game.manager.MissionPaused();
        Assert.Equal(1, game.settings.musicLevel.fillAmount);
        float left = game.timer.time;
        Engine.Run(5);
        Assert.Equal(left, game.timer.time);
        game.manager.MissionUnpaused();
        Assert.Equal(1, PlayerPrefs.GetFloat("Sound Level"));
        Engine.Run(3);
        Assert.InRange(game.timer.time, left - 3, left - 2);
    }

    [Fact]
    public void TimerCountsDownBeepsFromTenSecondsAndFailsAtZero()
    {
        GameScene game = Mission(1);
        TimerScript timer = game.timer;
        // The countdown starts at 180 seconds; 0.1-second frames step past each threshold, and the
        // display reads minutes : seconds.
        Assert.Equal(180, timer.time);
        while (timer.time > 11) Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        Assert.Equal("00 : 11", timer.currentLevelTime.text);
        Assert.False(timer.beepSound.isPlaying);
        while (timer.time > 10) Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        Assert.Equal("00 : 10", timer.currentLevelTime.text);
        Assert.True(timer.beepSound.isPlaying);
        while (timer.time > 0) Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        Assert.Equal("Time's Up, Mission Failed", game.manager.failedReason.text);
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
        timer.StopBeep();
        Assert.False(timer.beepSound.isPlaying);
    }

    [Fact]
    public void MissionCompleteTriggerUnlocksTheNextLevelAndPays500()
    {
        GameScene game = Mission(1);
        PlayerPrefs.SetInt("Cash", 100);
        // Three seconds before the trigger give a total time of 00:03. The reward adds 500, so 100
        // becomes 600, and the next level unlocks at once while the panel waits about a second.
        Engine.Run(3);
        Touch(game.player, "OnTriggerEnter", game.missionCompleteTrigger);
        Assert.False(game.control.enabled);
        Assert.False(game.player.GetComponent<Animator>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        Engine.Run(1.1f);
        Assert.True(game.manager.MissionCompletePanel.gameObject.activeSelf);
        Assert.Equal(600, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("TOTAL TIME TAKEN : 00:03", game.manager.timeLeft.text);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("StartAppWrapper.showAd", Printed);
    }

    [Fact]
    public void DetectionFailsTheMissionAndRestartReloadsFreshSingletons()
    {
        GameScene game = Mission(2);
        // Detection shows the fail panel after about a second with time stopped; restarting
        // reloads Game, restores time scale 1 and makes the new scene's managers the static
        // instances.
        game.manager.OnPlayerDetection();
        Engine.Run(1.1f);
        Assert.Equal("You have been detected", game.manager.failedReason.text);
        Assert.True(game.manager.FailPanel.GetBool("Show Panel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Admob.showBannerRelative(SmartBanner, 4, 0, defaultBanner)", Printed);

        game.manager.RestartMission();
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Same(Scenes.Game.manager, GameplayManager.instance);
        Assert.Same(Scenes.Game.timer, TimerScript.instance);
        Assert.False(Scenes.Game.manager.FailPanel.gameObject.activeSelf);
        Scenes.Game.manager.GotoMissionSelect();
        Assert.Equal("Mission Select", SceneManager.GetActiveScene().name);
        Scenes.MissionSelect.manager.GotoMenu();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InGameAdsShowTheFirstAvailableNetworkInEachScreensOrder()
    {
        GameScene game = Mission(2);
        // With both networks available, the fail screen uses one and the complete screen reaches
        // the other; with both off, the pause screen falls back.
        Heyzap.HZInterstitialAd.available = true;
        Vungle.available = true;
        GameplayAds.instance.FailAds();
        Assert.Contains("HZInterstitialAd.Show", Printed);
        Assert.DoesNotContain("Vungle.playAd", Printed);
        GameplayAds.instance.CompleteAds();
        Assert.Contains("Vungle.playAd", Printed);
        Heyzap.HZInterstitialAd.available = Vungle.available = false;
        GameplayAds.instance.PauseAds();
        Assert.Contains("StartAppWrapper.showAd", Printed);
    }

    [Fact]
    public void MissionOneAdsOnlyTryAdMobThenStartApp()
    {
        // Mission 1 skips the available video network and shows the ready interstitial.
        Mission(1);
        Vungle.available = true;
        admob.Admob.Instance().interstitialReady = true;
        GameplayAds.instance.PauseAds();
        Assert.Contains("Admob.showInterstitial", Printed);
        Assert.DoesNotContain("Vungle.playAd", Printed);
    }
}
