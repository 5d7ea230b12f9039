// Stand-in for the StartApp plug-in: each call prints one line and contacts nothing.
namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() { AdLog.Print("StartAppWrapper.init"); }
        public static void loadAd() { AdLog.Print("StartAppWrapper.loadAd"); }
        public static void showAd() { AdLog.Print("StartAppWrapper.showAd"); }
        public static void showSplash() { AdLog.Print("StartAppWrapper.showSplash"); }
    }
}
