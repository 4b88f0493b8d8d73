// Stand-in for the Google Mobile Ads SDK types named by the ad interface files in src/GoogleMobileAds.
// No ads are shown here: nothing in the game calls them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
