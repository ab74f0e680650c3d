namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This class represents an in-app purchase result.  This can be subclassed for more sophisticated
    /// in-app purchase support.
    /// </summary>
    public interface IInAppPurchaseResult
    {

        /// <summary>
        /// This method can be called after the value of the in-app purchase has been given to the user.  This will
        /// consume the content to allow the user to purchase the item again.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Returns the product ID of the in-app purchase that occurred.
        /// </summary>
        /// <value>
        /// The product ID.
        /// </value>
        string ProductId { get; }
    }
}
