// Stand-in for the Vungle plug-in: each call prints one line; no advert is ever available
// unless a test's own call sets it.
public static class Vungle
{
    public static bool available;
    public static void init(string appId, string[] placements) { AdLog.Print("Vungle.init", appId, string.Join(" ", placements)); }
    public static void loadAd(string placementID) { AdLog.Print("Vungle.loadAd", placementID); }
    public static bool isAdvertAvailable(string placementID) { AdLog.Print("Vungle.isAdvertAvailable", placementID); return available; }
    public static void playAd(string placementID) { AdLog.Print("Vungle.playAd", placementID); }
}
