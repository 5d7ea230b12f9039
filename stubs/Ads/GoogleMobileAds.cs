// Stand-in for the Google Mobile Ads plug-in's native ad loader (GoogleMobileAds.Api): each call
// prints one line; no ad is loaded.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdLoader
    {
        readonly string adUnitId;
        AdLoader(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { AdLog.Print("AdLoader.LoadAd", adUnitId); }

        public class Builder
        {
            readonly string adUnitId;
            public Builder(string adUnitId) { this.adUnitId = adUnitId; }
            public Builder ForCustomNativeAd(string templateId) { return this; }
            public AdLoader Build() { return new AdLoader(adUnitId); }
        }
    }
}
