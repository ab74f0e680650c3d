/*
 * Anchor choices for a banner, passed to CreateBannerView together with the ad unit ID and size.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The anchor position to be used when creating a banner view.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
