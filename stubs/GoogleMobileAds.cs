// Stand-in for the Google Mobile Ads plugin's types (GoogleMobileAds.Api), which no registry
// serves: bare, since nothing calls a member of them; the interfaces in src/GoogleMobileAds/Common
// only name them. UnityEngine.Rendering is here for the same reason (WaterQuality imports it).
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

namespace UnityEngine.Rendering
{
    static class Unused
    {
    }
}
