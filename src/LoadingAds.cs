/*
 * Shows a top banner, preloads an AdMob interstitial, and 4.5 s later shows it or a StartApp ad.
 * When SoundManager.instance.firstRun is false, it is set true and no ad is shown, so ads start
 * from the next call.
 */
using UnityEngine;
using StartApp;

public class LoadingAds : MonoBehaviour {

    private void Start()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        admob.Admob.Instance().loadInterstitial();

        Invoke("ShowAd", 4.5f);
    }
    public void ShowAd()
    {
        if (SoundManager.instance.firstRun == true)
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
            SoundManager.instance.firstRun = true;
        }
    }
}
