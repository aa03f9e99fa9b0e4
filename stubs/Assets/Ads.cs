// Stand-in for the ad SDK: it shows no ads and only keeps what was asked of it, in order.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public string productName = "Game";
    /// <summary>"showAd 3", "showBanner", "hideBanner", "showExitAd" and each logged text.</summary>
    public readonly List<string> asked = new List<string>();
    /// <summary>The host sets this false when no rewarded video is to be had.</summary>
    public bool videoAvailable = true;

    public static event Action onRewardedVideoAdShownEvent;

    public void LogScreen(string text)
    {
        asked.Add(text);
        Debug.Log(text);
    }

    /// <summary>Slot 4 is the rewarded video; showing it rewards at once.</summary>
    public void ShowAd(int slot)
    {
        asked.Add("showAd " + slot);
        if (slot == 4 && videoAvailable && onRewardedVideoAdShownEvent != null)
        {
            onRewardedVideoAdShownEvent();
        }
    }
}

public static class ConsoliGSSUtills
{
    public static void hideBanner() => ConsoliAds.Instance.asked.Add("hideBanner");
    public static void showAd(int slot) => ConsoliAds.Instance.ShowAd(slot);
    public static bool isVideoAvailable() => ConsoliAds.Instance.videoAvailable;
    public static void logScreen(string text) => ConsoliAds.Instance.LogScreen(text);
}

public static class ConsoliPELDERIXUtills
{
    public static void showAd(int slot) => ConsoliAds.Instance.ShowAd(slot);
    public static void showBanner() => ConsoliAds.Instance.asked.Add("showBanner");
    public static void showExitAd() => ConsoliAds.Instance.asked.Add("showExitAd");
}
