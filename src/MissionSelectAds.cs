/*
 * On start, replaces the default banner with a standard banner at the top left.
 */
using UnityEngine;
using StartApp;

public class MissionSelectAds : MonoBehaviour {


    private void Start()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
    }
}
