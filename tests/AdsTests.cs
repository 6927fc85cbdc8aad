/*
 * Shows ads through the ad manager after a launch and finds out which network answered by reading
 * the last printed line that starts with "[ad]". Repeated calls check the order in which networks
 * are tried when the earlier ones stop answering. The other tests follow the banner's visibility
 * from launch through Play and Home, and check pause and resume, a dismissed BeachUI ad and the
 * loading overlay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Last throws when nothing starting with "[ad]" was printed, so a call that shows no ad fails
    /// the test with an exception rather than a failed assertion.
    /// </summary>
    string LastAd()
    {
        return Printed.Split('\n').Last(l => l.StartsWith("[ad]")).Trim();
    }

    [Fact]
    public void NonRewardedVideoTakesTheFirstReadyNetwork()
    {
        Launch();
        AdsManager ads = AdsManager.Instance;

        // With auto caching off, Pokkt serves only the first call, and the second call falls
        // through to Unity Ads.
        Pokkt.PokktManager.GetInstance().AutoCaching = false;
        ads.ShowNonRewardedVideoAd();
        Assert.Equal("[ad] pokkt video TheGuessingGame", LastAd());

        ads.ShowNonRewardedVideoAd();
        Assert.Equal("[ad] unity ads video", LastAd());

        // An empty Unity Ads zone id takes that network out of the chain, so the next two calls go
        // to Chartboost and then AdMob.
        ads.AndroidNonRewardedVideoZoneId_UnityAds = string.Empty;
        ads.ShowNonRewardedVideoAd();
        Assert.Equal("[ad] chartboost interstitial", LastAd());

        ads.ShowNonRewardedVideoAd();
        Assert.Equal("[ad] admob interstitial", LastAd());
    }

    [Fact]
    public void InterstitialPrefersChartboostThenAdMob()
    {
        Launch();

        // Chartboost answers only the first call, so the second falls back to AdMob.
        AdsManager.Instance.ShowInterstitialAd();
        Assert.Equal("[ad] chartboost interstitial", LastAd());

        AdsManager.Instance.ShowInterstitialAd();
        Assert.Equal("[ad] admob interstitial", LastAd());
    }

    [Fact]
    public void BannerHiddenOnceLoadedShownOnPlayHiddenOnHome()
    {
        Launch();
        Assert.Contains("[banner] hidden", Printed);
        Assert.False(LevelCreator_UGUI.Adbanner.IsVisible);

        // The banner stays hidden on the menu, is shown once Play opens the game, and is hidden
        // again by Home.
        Do("tap Play", "wait 1");
        Assert.True(LevelCreator_UGUI.Adbanner.IsVisible);

        Do("tap Home", "wait 1");
        Assert.False(LevelCreator_UGUI.Adbanner.IsVisible);
    }

    [Fact]
    public void PauseResumeReachSupersonicAndBeachAdsAndLoadingOverlayFollowTheirState()
    {
        Launch();
        Do("pause");
        Assert.True(Supersonic.IsPaused);
        Do("resume");
        Assert.False(Supersonic.IsPaused);

        Assert.True(BeachUI.isReady);
        BeachUI.Instance.unityBFIO.Dismiss();
        Assert.False(BeachUI.isReady);

        LoadingScreen.show();
        GUITexture overlay = GameObject.Find("LoadingScreen").GetComponent<GUITexture>();
        Assert.True(overlay.enabled);
        // One frame of waiting is enough to hide the overlay that show() enabled.
        Player.Wait(Player.FrameTime);
        Assert.False(overlay.enabled);
    }
}
