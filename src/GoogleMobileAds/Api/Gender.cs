using GoogleMobileAds.Common;


namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom user gender.
    /// </summary>
    public enum Gender
    {
        /// Unknown user gender.
        Unknown,

        /// Male user gender.
        Male,

        /// Female user gender.
        Female
    }
}
