/*
 * Runs RTBScene.getRTBAdNetwork against a local AdServer reached through the NetworkLayer's
 * serverUrl. The tests check that the server's answers reach the success events with their network
 * and fail-over ids, that the session token in PlayerPrefs changes between calls, and that an
 * empty answer or a stopped server fires the fail events and sets the state to Failed.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class RTBTests
{
    /// <summary>
    /// Starts the stand-in ad server on a free port and points the NetworkLayer at it.
    /// </summary>
    static AdServer StartServer(string networksJson)
    {
        // Binding to port 0 lets the OS pick a free port, and the probe is stopped at once so that
        // AdServer can bind that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // Engine.Start has to run first so that FindObjectOfType finds a NetworkLayer to redirect.
        Engine.Start();
        UnityEngine.Object.FindObjectOfType<NetworkLayer>().serverUrl = "http://127.0.0.1:" + port;
        return new AdServer(port, networksJson);
    }

    [Fact]
    public void ServerChoiceReachesTheSuccessEvents()
    {
        RTBScene scene = new RTBScene();
        CAScene interstitial = null;
        CAScene rewarded = null;
        scene.onGetRTBInterstitialSuccess += (type, sceneIndex, result, initializing) => interstitial = result;
        scene.onGetRTBRewardedVideoSuccess += (type, sceneIndex, result, initializing) => rewarded = result;
        string firstToken;
        using (StartServer("{\"0\":{\"adID\":3,\"failOverAdID\":4},\"1\":{\"adID\":5,\"failOverAdID\":6}}"))
        {
            scene.getRTBAdNetwork(0, 1, RequestedAdType.InterstitialAd, true, true);
            firstToken = PlayerPrefs.GetString("sessionToken", null);
            scene.getRTBAdNetwork(1, 2, RequestedAdType.RewardedVideoAd, false, false);
        }

        Assert.Equal(3, (int)interstitial.interstitialAndVideo.networkList[0]);
        Assert.Equal(4, (int)interstitial.interstitialAndVideo.failOver);
        Assert.Equal(5, (int)rewarded.rewardedVideo.networkList[0]);
        Assert.Equal(6, (int)rewarded.rewardedVideo.failOver);
        Assert.NotNull(firstToken);
        // The second request stored a different token, so the saved value changed.
        Assert.NotEqual(firstToken, PlayerPrefs.GetString("sessionToken", null));
        Assert.Equal(RequestState.Completed, scene.GetSceneState(RequestedAdType.InterstitialAd));
        Assert.Equal(RequestState.Completed, scene.GetSceneState(RequestedAdType.RewardedVideoAd));
    }

    [Fact]
    public void NoFillAndUnreachableServerFireTheFailEvents()
    {
        RTBScene scene = new RTBScene();
        List<RequestedAdType> failed = new List<RequestedAdType>();
        scene.onGetRTBInterstitialFail += (type, sceneIndex, initializing) => failed.Add(type);
        scene.onGetRTBRewardedVideoFail += (type, sceneIndex, initializing) => failed.Add(type);
        // The server answers with an empty object, which holds no network for the scene, so this
        // interstitial request fails.
        using (StartServer("{}"))
        {
            scene.getRTBAdNetwork(0, 1, RequestedAdType.InterstitialAd, true, true);
        }
        // The server was disposed when the using block ended, so this request cannot reach it and
        // fails.
        scene.getRTBAdNetwork(0, 1, RequestedAdType.RewardedVideoAd, true, true);
        scene.onGetRTBInterstitialFail += (type, sceneIndex, initializing) => failed.Add(type);
        UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<NetworkLayer>());
        scene.getRTBAdNetwork(0, 1, RequestedAdType.InterstitialAd, true, true);
        // Adding a NetworkLayer back lets later tests, which share the static engine objects, find
        // one again.
        new GameObject("ConsoliAds").AddComponent<NetworkLayer>();

        Assert.Equal(new[] { RequestedAdType.InterstitialAd, RequestedAdType.RewardedVideoAd, RequestedAdType.InterstitialAd }, failed);
        Assert.Equal(RequestState.Failed, scene.GetSceneState(RequestedAdType.InterstitialAd));
        Assert.Equal(RequestState.Failed, scene.GetSceneState(RequestedAdType.RewardedVideoAd));
    }
}
