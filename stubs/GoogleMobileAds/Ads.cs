/*
 * Stand-in for the mobile ads plug-in: an interstitial that "loads" at once with no network and,
 * when shown, writes a line instead of showing an ad. An ad service is not rebuilt here.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad] interstitial shown (" + adUnitId + ")");
        }
        public void Destroy() { loaded = false; }
    }
}
