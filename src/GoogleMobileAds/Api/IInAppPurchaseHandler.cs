/*
 * Public hook for app code that receives in-app purchase results delivered through ads and
 * confirms whether a purchase's SKU is valid.
 */
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// This method is called when the application received an in-app purchase notification.
        /// </summary>
        /// <param name='result'>
        /// Result.
        /// </param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>Returns whether or not a purchase notification is authentic or not.
        /// <para>This is used to prevent man-in-the-middle attacks.  The validation is usually done object (the listener)
        /// that receives the InAppNotification.  Validation/de-obfuscation code
        /// is usually same whether this object or an in-app handler, so both are included.</para>
        /// </summary>
        /// <param name='sku'>Sku.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Read-only key string that the handler supplies, of the same kind that
        /// SetInAppPurchaseParams takes.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
