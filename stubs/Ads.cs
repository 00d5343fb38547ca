// Stand-in for the game's ad layer, AdsManager and RewardedVideo_Admob over Unity Ads, AdMob and
// the other networks, which no registry serves and this machine can't reach: each call prints one
// line naming the ad that would show. No rewarded video ever loads, so none shows and no reward
// is granted.
using System;

namespace UnityEngine.Advertisements
{
    // The scripts import this namespace and call nothing in it.
    static class Unused
    {
    }
}

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void HideBanner()
    {
        Show("banner hidden");
    }

    public void ShowBannerAtTop()
    {
        Show("banner at top");
    }

    public void ShowSmartBannerAtTop()
    {
        Show("smart banner at top");
    }

    public void ShowInterstitial()
    {
        Show("interstitial");
    }

    public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial()
    {
        Show("level complete interstitial");
    }

    public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp()
    {
        Show("level fail interstitial");
    }

    public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp()
    {
        Show("pause interstitial");
    }

    internal static void Show(string ad)
    {
        Console.WriteLine("Ad: " + ad);
    }
}

public class RewardedVideo_Admob
{
    public static RewardedVideo_Admob Instance { get; } = new RewardedVideo_Admob();

    public void Reward_Video_Show()
    {
        AdsManager.Show("no rewarded video loaded, none shown, no reward");
    }
}
