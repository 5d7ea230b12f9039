// Stand-in for the Heyzap plug-in: each call prints one line; no ad is ever available and no
// listener is called unless a test's own call sets it.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherID, int options) { AdLog.Print("HeyzapAds.Start", publisherID, options); }
    }

    public static class HZInterstitialAd
    {
        public static bool available;
        public static void Fetch() { AdLog.Print("HZInterstitialAd.Fetch"); }
        public static bool IsAvailable() { AdLog.Print("HZInterstitialAd.IsAvailable"); return available; }
        public static void Show() { AdLog.Print("HZInterstitialAd.Show"); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        public static bool available;
        /// <summary>The listener last set; a test may call it with a state.</summary>
        public static AdDisplayListener listener;
        public static void Fetch() { AdLog.Print("HZIncentivizedAd.Fetch"); }
        public static bool IsAvailable() { AdLog.Print("HZIncentivizedAd.IsAvailable"); return available; }
        public static void Show() { AdLog.Print("HZIncentivizedAd.Show"); }
        public static void SetDisplayListener(AdDisplayListener displayListener) { AdLog.Print("HZIncentivizedAd.SetDisplayListener"); listener = displayListener; }
    }
}
