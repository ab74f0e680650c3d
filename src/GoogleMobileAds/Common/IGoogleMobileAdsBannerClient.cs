/*
 * Contract for a banner client, covering the banner from CreateBannerView, which takes the unit
 * ID, size and AdPosition, through LoadAd, ShowBannerView and HideBannerView to DestroyBannerView.
 */
using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner ad.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows a banner ad.
        void ShowBannerView();

        // Hides the banner ad.
        void HideBannerView();

        // Destroys the banner ad.
        void DestroyBannerView();
    }
}
