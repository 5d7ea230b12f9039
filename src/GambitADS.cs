/*
 * Starts five ad networks when the object wakes: AdMob, Unity Ads, Heyzap, StartApp and Vungle are
 * each initialised with the IDs set in the Inspector. Interstitials or ads are preloaded so they
 * are ready before any show call, and StartApp's splash is shown straight away.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using StartApp;
using Heyzap;
using GoogleMobileAds.Api;
using admob;
public class GambitADS : MonoBehaviour {

    public string unityID, admobBannerID, admobInterID, heyzapId, vungleAppID, vunglePlacementID;
    bool once;

    private void Awake()
    {
        Admob.Instance().initAdmob(admobBannerID, admobInterID);
        Admob.Instance().loadInterstitial();

        Advertisement.Initialize(unityID);

        HeyzapAds.Start(heyzapId, 0);
        HZInterstitialAd.Fetch();

        StartAppWrapper.init();
        StartAppWrapper.loadAd();
        StartAppWrapper.showSplash();
        
        // Vungle.init takes the placement IDs as an array, so the single placement is gathered
        // through the dictionary's keys.
        Dictionary<string, bool> placements = new Dictionary<string, bool>();
        placements.Add(vunglePlacementID, false);
        string[] allIDs = new string[placements.Keys.Count];
        placements.Keys.CopyTo(allIDs, 0);
        Vungle.init(vungleAppID, allIDs);
        Vungle.loadAd(vunglePlacementID);

    }

    private void LoadCustomNativeTemplateAd()
    {
        AdLoader adLoader = new AdLoader.Builder(string.Empty).ForCustomNativeAd(string.Empty).Build();

         adLoader.LoadAd(new AdRequest.Builder().Build());
    }
}
