// Stand-in for the AdMob plug-in (namespace admob). Each call prints one line; nothing is ever
// loaded or ready unless a test's own call sets it.
namespace admob
{
    public class AdSize
    {
        readonly string name;
        AdSize(string name) { this.name = name; }
        public static readonly AdSize Banner = new AdSize("Banner"), MediumRectangle = new AdSize("MediumRectangle"), SmartBanner = new AdSize("SmartBanner");
        public override string ToString() { return name; }
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1, TOP_LEFT = 2, BOTTOM_CENTER = 4, BOTTOM_RIGHT = 6, MIDDLE_LEFT = 8;
    }

    public class Admob
    {
        static Admob instance;
        public bool interstitialReady, rewardedVideoReady;

        public static Admob Instance() { return instance ?? (instance = new Admob()); }
        internal static void Reset() { instance = null; }

        public void initAdmob(string bannerID, string interstitialID) { AdLog.Print("Admob.initAdmob", bannerID, interstitialID); }
        public void removeBanner(string instanceName) { AdLog.Print("Admob.removeBanner", instanceName); }
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) { AdLog.Print("Admob.showBannerRelative", size, position, marginY, instanceName); }
        public void loadInterstitial() { AdLog.Print("Admob.loadInterstitial"); }
        /// <summary>
        /// Returns only the public field, which this stub never sets itself; the real plug-in
        /// reports whether an interstitial has actually loaded.
        /// </summary>
        public bool isInterstitialReady() { AdLog.Print("Admob.isInterstitialReady"); return interstitialReady; }
        public void showInterstitial() { AdLog.Print("Admob.showInterstitial"); }
        public bool isRewardedVideoReady() { AdLog.Print("Admob.isRewardedVideoReady"); return rewardedVideoReady; }
        public void showRewardedVideo() { AdLog.Print("Admob.showRewardedVideo"); }
    }
}
