/*
 * Handles menu ads: the same delayed interstitial as the loading screen, with the banner moved to
 * bottom right, plus a rewarded video that adds 500 cash. ViewAd tries Heyzap, then Unity Ads with
 * the rewardedVideo placement, then AdMob, and shows a no-ads notice if none is ready. A reward is
 * granted from the Heyzap listener, the Unity Ads callback, or straight after an AdMob rewarded
 * video starts.
 */
using UnityEngine;
using UnityEngine.UI;
using StartApp;

public class MenuAds : MonoBehaviour {
    public Animator adsNotAvailable;
    public Text currentCashAvail;
    /// <summary>
    /// Limits the Heyzap video to one showing; nothing in this class resets it.
    /// </summary>
    bool heyzaponce;


    private void Start()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        admob.Admob.Instance().loadInterstitial();

        // ShowAd is called by name 4.5 s after Start.
        Invoke("ShowAd", 4.5f);
    }
    public void ShowAd()
    {
        // When firstRun is false, it is set true and only the banner changes, with no
        // interstitial.
        if (SoundManager.instance.firstRun == true)
        {
            admob.Admob.Instance().removeBanner("defaultBanner");
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_RIGHT, 0, "defaultBanner");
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
            SoundManager.instance.firstRun = true;
            admob.Admob.Instance().removeBanner("defaultBanner");
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_RIGHT, 0, "defaultBanner");
        }
    }
    public void ViewAd()
    {
        
        string INCENTIVISED_PLACEMENT_ID = "rewardedVideo";
        UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
        options.resultCallback = AdCallbackhanler;

        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            // Heyzap reports states through this listener: on available the ad is shown once, on
            // fetch_failed the no-ads notice plays, and on incentivized_result_complete cash is
            // added.
            Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string state, string tag)
            {
                if (state.Equals("available"))
                {
                    if (heyzaponce == false)
                    {
                        Heyzap.HZIncentivizedAd.Show();
                        heyzaponce = true;
                    }
                    
                }
                if (state.Equals("fetch_failed"))
                {
                    adsNotAvailable.SetTrigger("Show No Ads");
                    SoundManager.instance.error.Play();
                }
                if (state.Equals("incentivized_result_complete"))
                {
                    AddCash();
                    SoundManager.instance.cheers.Play();
                }
            };

            Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady(INCENTIVISED_PLACEMENT_ID))
            UnityEngine.Advertisements.Advertisement.Show(INCENTIVISED_PLACEMENT_ID, options);
        else if (admob.Admob.Instance().isRewardedVideoReady())
        {
            admob.Admob.Instance().showRewardedVideo();
            AddCash();
            SoundManager.instance.cheers.Play();
        }
        else
        {
            adsNotAvailable.SetTrigger("Show No Ads");
            SoundManager.instance.error.Play();
        }

        // Runs after every branch, so Heyzap keeps requesting an ad and the listener may get its
        // available callback.
        Heyzap.HZIncentivizedAd.Fetch();
    }

    void AdCallbackhanler(UnityEngine.Advertisements.ShowResult result)
    {
        // Finished pays out, Skipped does nothing, and Failed shows the no-ads notice.
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                AddCash();
                SoundManager.instance.cheers.Play();
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                adsNotAvailable.SetTrigger("Show No Ads");
                SoundManager.instance.error.Play();
                break;
        }
    }

    private void AddCash()
    {
        // A missing Cash key reads as 0, so the first reward stores 500 and shows 0500; 300
        // becomes 800, shown as 0800.
        int currentCash = PlayerPrefs.GetInt("Cash");
        currentCash = currentCash + 500;
        PlayerPrefs.SetInt("Cash", currentCash);
        currentCashAvail.text = currentCash.ToString().PadLeft(4, '0');
    }
}
