/*
 * Drives the menu, mission-select and loading scenes through the test engine and checks music,
 * cash display, settings, ads and scene changes. Each test boots a scene with Scenes.Boot,
 * sometimes naming a start scene and a selected mission. It then advances time with Engine.Frame
 * or Engine.Run and reads results from PlayerPrefs, scene objects and the Printed log, which
 * records stubbed platform calls such as URL opens, quit and ad requests. Order matters where a
 * value must be in PlayerPrefs before the scene that reads it loads, so several tests boot
 * elsewhere, set prefs and only then load the Menu.
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void MainMenuPlaysMenuMusicShowsPaddedCashAndOpensLinks()
    {
        // Booting into Mission Select first lets cash and music be set before the Menu scene's
        // startup code runs on the later load.
        Scenes.Boot("Mission Select");
        PlayerPrefs.SetInt("Cash", 42);
        // Gameplay music is started here so the test can show that entering the menu stops it and
        // switches to the menu track.
        Scenes.sound.gamePlayBGMusic.Play();
        SceneManager.LoadScene("Menu");
        // One frame lets the newly loaded scene's startup methods run before its objects are read.
        Engine.Frame();
        MenuManager menu = Scenes.Menu.manager;

        Assert.True(Scenes.sound.menuBGMusic.isPlaying);
        Assert.False(Scenes.sound.gamePlayBGMusic.isPlaying);
        // Cash is shown zero-padded to four digits, so the saved 42 becomes 0042.
        Assert.Equal("0042", Scenes.Menu.cash.text);
        menu.Game1();
        menu.Game2();
        menu.RateUsLink();
        menu.MoreByUsLink();
        menu.PrivacyLink();
        menu.QuitGame();
        // Each link method must record its own URL open; the quit call is checked separately
        // below.
        foreach (string link in new[] { "game1", "game2", "rate", "more", "privacy" })
            Assert.Contains("OpenURL https://example.com/" + link, Printed);
        Assert.Contains("Quit", Printed);
        menu.GotoMissionSelect();
        Assert.Equal("Mission Select", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuSettingsStartUnblurredStoreFirstLevelsAndSaveChanges()
    {
        Scenes.Boot();
        MenuSettingsManager settings = Scenes.Menu.settings;

        // A fresh boot leaves the blur size at 0 and the low quality toggle on, and sound and
        // music levels default to 1.
        Assert.Equal(0, settings.blurMat.GetFloat("_Size"));
        Assert.NotEqual("", settings.recommendedSettingsText.text);
        Assert.True(settings.lowBtn.isOn);
        Assert.Equal(1, PlayerPrefs.GetFloat("Sound Level"));
        Assert.Equal(1, PlayerPrefs.GetFloat("Music Level"));
        // Each volume step moves by 0.1, so one step down from 1 gives the 0.9 checked below, and
        // SetVolumes applies and saves both levels.
        settings.SoundVolDown();
        settings.MusicVolDown();
        settings.SetVolumes();
        // A fractional argument of 2.7 ends up as quality level 2, so the value is cut down rather
        // than rounded.
        settings.SetQualitySettings(2.7f);
        Assert.Equal(0.9f, AudioListener.volume, 3);
        Assert.Equal(0.9f, settings.soundLevel.fillAmount, 3);
        Assert.Equal(0.9f, Scenes.sound.gamePlayBGMusic.volume, 3);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Music Level"), 3);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("Quality Level"));
    }

    [Fact]
    public void ASavedSoundLevelSetsTheListenerAndTheStepsMoveFromIt()
    {
        Scenes.Boot("Mission Select");
        // Levels are saved before the Menu loads, so its startup reads 0.3 and 0.7 instead of the
        // defaults.
        PlayerPrefs.SetFloat("Sound Level", 0.3f);
        PlayerPrefs.SetFloat("Music Level", 0.7f);
        SceneManager.LoadScene("Menu");
        Engine.Frame();
        MenuSettingsManager settings = Scenes.Menu.settings;

        Assert.Equal(0.3f, AudioListener.volume, 3);
        // The step adds 0.1 to the loaded 0.3, giving 0.4 on both the listener and the fill bar.
        settings.SoundVolUp();
        Assert.Equal(0.4f, AudioListener.volume, 3);
        Assert.Equal(0.4f, settings.soundLevel.fillAmount, 3);
    }

    /// <summary>
    /// Memory sizes are set after boot, so only the explicit GetRecommended call sees them; for
    /// example 8192 graphics and 1024 system memory yield Low.
    /// </summary>
    [Theory]
    [InlineData(8192, 1024, "Low")]
    [InlineData(512, 4096, "Medium")]
    [InlineData(1024, 4096, "High")]
    public void RecommendedTierTakesTheLowerOfGraphicsAndSystemMemory(int graphics, int system, string tier)
    {
        Scenes.Boot();
        SystemInfo.graphicsMemorySize = graphics;
        SystemInfo.systemMemorySize = system;
        Scenes.Menu.settings.GetRecommended();
        Assert.Equal(tier, Scenes.Menu.settings.recommendedSettingsText.text);
    }

    [Fact]
    public void EscapeShowsTheQuitBoxWithBlurThenHidesItWithUnblur()
    {
        Scenes.Boot();
        MenuSettingsManager settings = Scenes.Menu.settings;
        // Escape is read on key-up during the next frame, so the quit box animation starts only
        // after Engine.Frame.
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Scenes.Menu.showQuitBox.isPlaying);
        Assert.True(settings.blurBG.raycastTarget);
        // Over three seconds the blur size climbs into the 3.4 to 3.5 range; the bounds leave room
        // for frame timing.
        Engine.Run(3);
        Assert.InRange(settings.blurMat.GetFloat("_Size"), 3.4f, 3.5f);

        // A second Escape closes the box and stops the blur panel from catching clicks, and the
        // blur falls back near 0 over four seconds.
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.True(settings.quitPanelAnimation.isPlaying);
        Assert.False(settings.blurBG.raycastTarget);
        Engine.Run(4);
        Assert.InRange(settings.blurMat.GetFloat("_Size"), 0, 0.1f);
    }

    [Fact]
    public void MenuAdsRequestBannersAndAFinishedRewardedVideoPays500()
    {
        Scenes.Boot();
        // Booting the menu already requests a medium rectangle banner, read back from the printed
        // log.
        Assert.Contains("Admob.showBannerRelative(MediumRectangle, 1, 0, defaultBanner)", Printed);
        // With a ready video that reports Finished, ViewAd adds 500 to the cash, so 300 becomes
        // 800, shown as 0800, and cheers play.
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        PlayerPrefs.SetInt("Cash", 300);
        Scenes.Menu.ads.ViewAd();
        Assert.Equal(800, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("0800", Scenes.Menu.cash.text);
        Assert.True(Scenes.sound.cheers.isPlaying);
    }

    [Fact]
    public void FirstShowAdOnlySetsFirstRunAndLaterOnesShowTheFallback()
    {
        Scenes.Boot();
        // By 4.5 seconds a first timed ShowAd has run; it only sets firstRun and requests a
        // banner, so no fallback ad appears yet.
        Engine.Run(4.5f);
        Assert.True(Scenes.sound.firstRun);
        Assert.Contains("Admob.showBannerRelative(Banner, 6, 0, defaultBanner)", Printed);
        Assert.DoesNotContain("StartAppWrapper.showAd", Printed);
        // Later calls show the fallback while no interstitial is ready, then the interstitial once
        // it is flagged ready.
        Scenes.Menu.ads.ShowAd();
        Assert.Contains("StartAppWrapper.showAd", Printed);
        admob.Admob.Instance().interstitialReady = true;
        Scenes.Menu.ads.ShowAd();
        Assert.Contains("Admob.showInterstitial", Printed);
    }

    [Fact]
    public void ViewAdWithNothingAvailableShowsNoAdsAndTheErrorSound()
    {
        Scenes.Boot();
        // With no network ready, ViewAd raises the no-ads flag, plays the error sound and leaves
        // cash at 0.
        Scenes.Menu.ads.ViewAd();
        Assert.True(Scenes.Menu.ads.adsNotAvailable.GetBool("Show No Ads"));
        Assert.True(Scenes.sound.error.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void MissionSelectShowsLocksAndAnUnlockedLevelGoesToTheLoadingScreen()
    {
        Scenes.Boot("Mission Select");
        MissionSelectManager select = Scenes.MissionSelect.manager;
        // Boot stores level 1 as unlocked; unlocked buttons use the unlocked sprite with their
        // lock child hidden, while locked ones show it.
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.Equal("Level 1 Unlocked", select.levelButtons[1].image.sprite.name);
        Assert.False(select.levelButtons[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Level 2 Locked", select.levelButtons[2].image.sprite.name);
        Assert.True(select.levelButtons[2].transform.GetChild(0).gameObject.activeSelf);

        // Selecting an unlocked level stores it as the selected mission and starts the blackout,
        // and after about a second the loading scene is active.
        select.SelectThisLevel(1);
        Assert.Equal(1, GameManager.instance.selectedMission);
        Assert.True(Scenes.MissionSelect.blackoutGotoGame.isPlaying);
        Engine.Run(1.1f);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ALockedLevelLogsLockedAndEscapeGoesBackToTheMenu()
    {
        // The second Boot argument presets the selected mission to 1, so rejecting locked level 3
        // leaves that value unchanged.
        Scenes.Boot("Mission Select", 1);
        Scenes.MissionSelect.manager.SelectThisLevel(3);
        Assert.Contains("Locked", Printed);
        Assert.Equal(1, GameManager.instance.selectedMission);
        Assert.False(Scenes.MissionSelect.blackoutGotoGame.isPlaying);

        // Escape in mission select plays the blackout toward the menu, and the Menu scene is
        // active about a second later.
        Engine.KeyUp(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Scenes.MissionSelect.blackoutGotoMenu.isPlaying);
        Engine.Run(1.1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingScreenRequestsAdsThenLoadsTheGame()
    {
        // The loading scene requests a banner and preloads an interstitial, then within five
        // seconds sets firstRun and switches to Game.
        Scenes.Boot("LoadingScene");
        Assert.Contains("Admob.showBannerRelative(MediumRectangle, 1, 0, defaultBanner)", Printed);
        Assert.Contains("Admob.loadInterstitial", Printed);
        Engine.Run(5);
        Assert.True(Scenes.sound.firstRun);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TypewriterClearsTheTextThenTypesItAfterTheStartDelay()
    {
        Scenes.Boot();
        // The title is emptied at start, typing begins after a delay between 0.9 and 1.05 seconds,
        // and then one letter appears about every 0.1 seconds until the full line is shown.
        UnityEngine.UI.Text title = Scenes.Menu.title.GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("", title.text);
        Engine.Run(0.9f);
        Assert.Equal("", title.text);
        Engine.Run(0.15f);
        Assert.Equal("B", title.text);
        Engine.Run(0.1f);
        Assert.Equal("Br", title.text);
        Engine.Run(1);
        Assert.Equal("Break out.", title.text);
    }

    [Fact]
    public void EveryNetworkStartsWhenTheMenuLoads()
    {
        // One menu boot must log every network's initialization and its first fetch or load call.
        Scenes.Boot();
        foreach (string call in new[] { "Admob.initAdmob(admob-banner-id, admob-interstitial-id)", "Advertisement.Initialize(unity-game-id)",
            "HeyzapAds.Start(heyzap-id, 0)", "HZInterstitialAd.Fetch", "StartAppWrapper.init", "StartAppWrapper.showSplash",
            "Vungle.init(vungle-app-id, vungle-placement-id)", "Vungle.loadAd(vungle-placement-id)" })
            Assert.Contains(call, Printed);
    }
}
