/*
 * Builds the plug-in's components on one GameObject, then drives what a game calls: two banner
 * kinds from the factory, the per-network event counters and their JSON stats, the compression and
 * Base64 helpers, the integrated-network check and two real-time-bidding scene requests.
 * AddComponent runs ConsoliAds.Awake, which sets ConsoliAds.Instance to this component, so the
 * settings written next are the ones that instance holds. Results go to the console, and the RTB
 * outcomes arrive through PrintScene or PrintFail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GoogleMobileAds.Api;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Does the engine's part and a game's calls; the ad server's address is the first argument.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        // The engine's part: the plug-in's components on a GameObject, with their settings.
        GameObject gameObject = new GameObject("ConsoliAds");
        ConsoliAds consoliAds = gameObject.AddComponent<ConsoliAds>();
        consoliAds.bundleIdentifier = "com.example.game";
        consoliAds.ChildDirected = true;
        consoliAds.adNetworkList = new AdNetwork[] { new AdNetwork { type = AdNetworkType.ADMOBINTERSTITIAL } };
        // With no argument serverUrl stays empty, and NetworkLayer then posts to "/" followed by
        // the request number, with no host.
        gameObject.AddComponent<NetworkLayer>().serverUrl = args.Length > 0 ? args[0] : string.Empty;

        CABannerAdFactory factory = new CABannerAdFactory();
        CABannerAdNetwork admobBanner = factory.GetBannerAdInstance(AdNetworkTypeBanner.ADMOBBANNER);
        // The GameObject's name is passed as the listener name; the last argument is the user's
        // consent, as the tests show for both banner kinds.
        admobBanner.initialize("admob-banner-unit", gameObject.name, false);
        admobBanner.RequestBanner(AdmobBannerSize.SmartBanner, AdPosition.Bottom);
        admobBanner.showBanner();
        // Hiding an AdMob banner destroys its BannerView, as the tests assert.
        admobBanner.hideBanner();

        CABannerAdNetwork applovinBanner = factory.GetBannerAdInstance(AdNetworkTypeBanner.APPLOVINBANNER);
        applovinBanner.initialize("applovin-sdk-key", gameObject.name, true);
        applovinBanner.RequestBanner(AdmobBannerSize.Banner, AdPosition.BottomLeft);
        applovinBanner.hideBanner();

        CAAdnetworkUtils.IncreaseRequestCount(AdNetworkType.ADMOBINTERSTITIAL, (int)SceneTypes.MainMenu);
        CAAdnetworkUtils.SaveQueueImpression(AdNetworkType.ADMOBINTERSTITIAL, (int)SceneTypes.MainMenu);
        CAAdnetworkUtils.SaveQueueClick(AdNetworkType.UNITYADS, (int)SceneTypes.Gameplay);
        JSONClass stats = CAAdnetworkUtils.getQueueEventStats();
        Console.WriteLine("Stats of the app's idle networks: " + stats.ToString());
        Console.WriteLine("Stats of all networks: " + CAAdnetworkUtils.getQueueEventStatsAll().ToString());
        CAAdnetworkUtils.resetQueueEventStats(stats);
        Console.WriteLine("After the reported stats are reset: " + CAAdnetworkUtils.getQueueEventStatsAll().ToString());
        CAAdnetworkUtils.resetQueueEventStats();
        Console.WriteLine("After all are reset: " + CAAdnetworkUtils.getQueueEventStatsAll().ToString());

        string compressed = CAAdnetworkUtils.CompressJson(stats.ToString());
        // CompressJson returns Base64 text, so the bytes are decoded here to cut the first eight,
        // giving the same form the ad server sends; a gzip header is ten bytes, so gzip.Length - 8
        // is never negative.
        byte[] gzip = Convert.FromBase64String(compressed);
        Console.WriteLine("Compressed stats: " + compressed);
        Console.WriteLine("Unzipped without the first eight bytes: " + CAAdnetworkUtils.UnZip(Convert.ToBase64String(gzip, 8, gzip.Length - 8)));
        Console.WriteLine("Decoded from Base64: " + CAAdnetworkUtils.DecodeFrom64(Convert.ToBase64String(Encoding.ASCII.GetBytes("com.example.game"))));

        // The list names 0 twice; integrated[0] has to be a List<int>, or the cast below throws
        // InvalidCastException.
        ArrayList integrated = CAAdnetworkUtils.getIntegratedAdNetworksList(new List<int> { 0, 0, 8, 31 });
        Console.WriteLine("Networks without a handler: " + string.Join(", ", (List<int>)integrated[0]));
        Console.WriteLine("Networks present: " + integrated[1].ToString());

        RTBScene rtbScene = new RTBScene();
        rtbScene.onGetRTBInterstitialSuccess += PrintScene;
        rtbScene.onGetRTBInterstitialFail += PrintFail;
        // Each pair of handlers is attached before its request, so an outcome raised while the
        // call is still running reaches them too.
        rtbScene.getRTBAdNetwork(0, 1, RequestedAdType.InterstitialAd, true, true);
        rtbScene.onGetRTBRewardedVideoSuccess += PrintScene;
        rtbScene.onGetRTBRewardedVideoFail += PrintFail;
        rtbScene.getRTBAdNetwork(0, 1, RequestedAdType.RewardedVideoAd, true, false);
        Console.WriteLine("Scene states: " + rtbScene.GetSceneState(RequestedAdType.InterstitialAd) + ", " + rtbScene.GetSceneState(RequestedAdType.RewardedVideoAd));
    }

    /// <summary>
    /// Uses whichever settings the scene carries; networkList needs at least one entry, or indexing
    /// it throws.
    /// </summary>
    static void PrintScene(RequestedAdType requestedAdType, int sceneIndex, CAScene scene, bool initializing)
    {
        if (scene.interstitialAndVideo != null)
        {
            Console.WriteLine(requestedAdType + ": network " + (int)scene.interstitialAndVideo.networkList[0] + ", fail-over " + (int)scene.interstitialAndVideo.failOver);
        }
        else
        {
            Console.WriteLine(requestedAdType + ": network " + (int)scene.rewardedVideo.networkList[0] + ", fail-over " + (int)scene.rewardedVideo.failOver);
        }
    }

    static void PrintFail(RequestedAdType requestedAdType, int sceneIndex, bool initializing)
    {
        Console.WriteLine(requestedAdType + ": request failed");
    }
}
