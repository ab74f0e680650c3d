/*
 * Internal counterpart of IInAppPurchaseHandler; its two Fire methods mirror that interface's two
 * calls.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);

    }
}
