/*
 * Shows ads at pause, mission failure and mission completion. Each method first removes the banner
 * named defaultBanner and shows a new one under that name, then shows one full-screen ad from a
 * fallback chain, where the first network reporting a ready ad wins. Mission 1 tries only AdMob
 * and then StartApp; other missions try several networks in an order that differs per method.
 * After an AdMob interstitial is shown, the next one is loaded.
 */
using UnityEngine;
using StartApp;

public class GameplayAds : MonoBehaviour {
    public static GameplayAds instance;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Gameplay starts with no banner; one comes back only on pause, failure or completion.
        admob.Admob.Instance().removeBanner("defaultBanner");
    }


    public void PauseAds()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        // Pause uses a medium rectangle at middle left, unlike the bottom smart banner on failure
        // and completion.
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");

        if (GameManager.instance.selectedMission == 1)
        {
            if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                // Loading right after showing keeps one ready for the next call.
                admob.Admob.Instance().loadInterstitial();
            }
            else
            {
                // StartApp is the last resort; it loads and shows without checking readiness.
                StartAppWrapper.loadAd();
                StartAppWrapper.showAd();
            }
        }
        else
        {
            // Pause order: Vungle, Unity Ads, Heyzap, AdMob, then StartApp.
            if (Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
            {
                Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
                Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
            }
            else if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (Heyzap.HZInterstitialAd.IsAvailable())
            {
                Heyzap.HZInterstitialAd.Show();
            }
            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            else
            {
                StartAppWrapper.loadAd();
                StartAppWrapper.showAd();
            }
        }

    }

    public void FailAds()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");

        if (GameManager.instance.selectedMission == 1)
        {
            if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            else
            {
                StartAppWrapper.loadAd();
                StartAppWrapper.showAd();
            }
        }
        else
        {
            // Failure order starts with Heyzap, then Vungle, Unity Ads, AdMob and StartApp.
            if (Heyzap.HZInterstitialAd.IsAvailable())
            {
                Heyzap.HZInterstitialAd.Show();
            }
            else if (Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
            {
                Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
                Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
            }
            else if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            else
            {
                StartAppWrapper.loadAd();
                StartAppWrapper.showAd();
            }
        }

    }

    public void CompleteAds()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");

        if (GameManager.instance.selectedMission == 1)
        {
            if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            else
            {
                StartAppWrapper.loadAd();
                StartAppWrapper.showAd();
            }
        }
        else
        {
            // Completion order: Vungle, Heyzap, Unity Ads, AdMob, then StartApp.
            if (Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
            {
                Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
                Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
            }
            else if (Heyzap.HZInterstitialAd.IsAvailable())
            {
                Heyzap.HZInterstitialAd.Show();
            }
            else if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            else
            {
                StartAppWrapper.loadAd();
                StartAppWrapper.showAd();
            }
        }

    }
}
