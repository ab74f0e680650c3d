/*
 * Event data for a failed ad load, holding a settable Message string.
 */
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs ()
        {
        }

        public string Message { get; set; }
    }
}
