/*
 * Calls the WLSDKManager singleton directly and reads the [ad] and [toast] lines it prints;
 * GameTest resets its counters for each test. The tests cover how often interstitial and
 * full-screen ads show, the ad-free flag, a missing SDK class, JSON messages from Android routed
 * to callbacks by callbackObj, the back key, and the Advertiser constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GleyMobileAds;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
    class Callback : IAdCallback
    {
        /// <summary>
        /// Records each call as text, so a test can compare the whole sequence.
        /// </summary>
        public readonly List<string> calls = new List<string>();
        public void OnAdFailed(string position, string text) => calls.Add("failed " + position + " " + text);
        public void OnAdSuccess(string position, string text) => calls.Add("success " + position + " " + text);
    }

    static WLSDKManager Sdk => WLSDKManager.Instance;

    static int Count(string text, string part) => text.Split('\n').Count(l => l.Contains(part));

    [Fact]
    public void AnInterstitialShowsOnEveryThirdRequestAfterItsActionAndAFullScreenAdOnEverySecondFailure()
    {
        int actions = 0;
        // All three requests run their action, but only one prints an ad line.
        for (int i = 0; i < 3; i++) Sdk.ShowInterstitial("inter", null, () => actions++);
        Assert.Equal(3, actions);
        Assert.Equal(1, Count(Output, "[ad] interstitial inter"));

        // With a third argument of 0, three calls print one full-screen ad. The following call
        // with 1 prints its own ad at once.
        for (int i = 0; i < 3; i++) Sdk.ShowFullReward("failed", null, 0);
        Assert.Equal(1, Count(Output, "[ad] full-screen failed"));
        Sdk.ShowFullReward("won", null, 1);
        Assert.Equal(1, Count(Output, "[ad] full-screen won"));
    }

    [Fact]
    public void TheAdFreeBuildSkipsEveryAd()
    {
        // With isBaibao set, no ad line is printed, no interstitial action runs, and GameQuit
        // leaves the game running.
        Sdk.isBaibao = true;
        int actions = 0;
        Sdk.ShowBanner("p", null);
        for (int i = 0; i < 3; i++) Sdk.ShowInterstitial("p", null, () => actions++);
        Sdk.ShowReward("p", null);
        Sdk.ShowFullReward("p", null, 1);
        Sdk.SpalshAd("p", null);
        Sdk.GameQuit();

        Assert.Equal(0, actions);
        Assert.DoesNotContain("[ad]", Output);
        Assert.False(Host.Quitting);
    }

    [Fact]
    public void WithoutTheSdkClassARewardedAdToastsATip()
    {
        Sdk.wlsdkmanagerCls = null;
        Sdk.ShowReward("p", null);
        Assert.Contains("[toast] 广告还没有准备好", Output);
    }

    [Fact]
    public void TheSdkMessagesReachTheCallbackOfTheirAdKind()
    {
        var banner = new Callback();
        var reward = new Callback();
        Sdk.ShowBanner("b", banner);
        Sdk.ShowReward("r", reward);

        // callbackObj 2 reaches the rewarded callback and 0 the banner one. 1 reaches neither,
        // since no interstitial callback was passed.
        Sdk.AndroidCallUnity("{\"function\":\"onAdFailed\",\"message\":\"no fill\",\"position\":\"r\",\"callbackObj\":2}");
        Sdk.AndroidCallUnity("{\"function\":\"onAdSuccess\",\"message\":\"shown\",\"position\":\"b\",\"callbackObj\":0}");
        Sdk.AndroidCallUnity("{\"function\":\"onAdSuccess\",\"message\":\"shown\",\"position\":\"i\",\"callbackObj\":1}");
        Assert.Equal(new[] { "failed r no fill" }, reward.calls);
        Assert.Equal(new[] { "success b shown" }, banner.calls);

        var bannerIsClose = typeof(WLSDKManager).GetField("BannerIsClose", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.True((bool)bannerIsClose.GetValue(Sdk));
        // The banner's closed flag, read by reflection, is true before this message and cleared by
        // it.
        Sdk.AndroidCallUnity("{\"function\":\"BannerClose\",\"message\":\"\",\"position\":\"b\",\"callbackObj\":0}");
        Assert.False((bool)bannerIsClose.GetValue(Sdk));
    }

    [Fact]
    public void TheBackKeyQuitsTheGameThroughTheSdk()
    {
        PlayerPrefs.SetInt("Save", 1);
        // The back key goes through the SDK's quit, which both stops the host and sets Save to 0.
        Run("back");
        Assert.True(Host.Quitting);
        Assert.Equal(0, Pref("Save"));
    }

    [Fact]
    public void AnAdvertiserTakesItsAdvertiserFromItsMediationSettings()
    {
        var advertiser = new Advertiser(null, new MediationSettings { advertiser = SupportedAdvertisers.Custom }, new List<PlatformSettings>());
        Assert.Equal(SupportedAdvertisers.Custom, advertiser.advertiser);
    }
}
