// Stand-in for the Google Mobile Ads plugin's types (GoogleMobileAds.Api), which no registry
// serves: bare, since nothing calls a member of them; the interfaces in src/GoogleMobileAds/Common
// only name them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public enum AdPosition
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
