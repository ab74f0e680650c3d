/*
 * Contract for a full-screen ad client: create it with an ad unit ID, load it with an AdRequest,
 * show it once IsLoaded reports true, and finally destroy it.
 */
using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
    /// <summary>
    /// SetInAppPurchaseParams ties the client to an IInAppPurchaseListener and to an Android public
    /// key string used when checking purchases.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Requests an interstitial ad.
        void LoadAd(AdRequest request);

        // Returns true if the interstitial ad has been loaded and is
        // ready to be displayed to the user.
        bool IsLoaded();

        // Shows interstitial ad on screen.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();

        // Reference to the parent interstitial listener and the public key
        // to validate against.  These are necessary for In-App purchase support.
        void SetInAppPurchaseParams(IInAppPurchaseListener listener,
                                    string androidPublicKey);
    }
}
