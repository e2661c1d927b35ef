/*
 * Asks the server which ad network should serve a scene and turns the answer into a CAScene.
 * SendPostRequest starts a coroutine on the ConsoliAds instance. The coroutine builds a JSON
 * request, gzips and base64-encodes it, and posts it through the NetworkLayer found in the scene.
 * It then decodes the reply and reports success or failure to the given
 * RTBNetworkResponseInterface.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using SimpleJSON;

public class RTBNetworkManager
{
    public static void SendPostRequest(RequestedAdType requestedAdType, int sceneIndex, int sceneID, RTBNetworkResponseInterface amInterface, bool initializing, bool userConsent)
    {
        // Each request gets a fresh handler. It has no fields, so all request state travels in the
        // coroutine's parameters.
        RTBNetworkManager handler = new RTBNetworkManager();
        ConsoliAds.Instance.StartCoroutine(handler.GetAdNetworksListFromAPI(requestedAdType, sceneIndex, sceneID, amInterface, initializing, userConsent));
    }


    /// <summary>
    /// Returns null when no NetworkLayer exists, and the coroutine then reports a failed request.
    /// The int argument is passed unchanged to syncWithServer.
    /// </summary>
    private WWW NetworkCall(int url, string strJson)
    {
        var network = UnityEngine.Object.FindObjectOfType<NetworkLayer>();
		if (network != null) {
            return network.syncWithServer(url, strJson);
		}
		return null;
    }



    IEnumerator GetAdNetworksListFromAPI(RequestedAdType requestedAdType, int sceneIndex, int sceneID, RTBNetworkResponseInterface amInterface, bool initializing, bool userConsent)
    {

        Debug.Log("RTB: GetAdNetworksListFromAPI, user consent is " + userConsent);
        JSONClass strJson = new JSONClass();
        strJson.Add("package", ConsoliAds.Instance.bundleIdentifier.ToString());
        strJson.Add("sdkVersion", "39");
        strJson["region"] = PlayerPrefs.GetString("ConsoliAds_Region", string.Empty);
        strJson["store"].AsInt = (int)ConsoliAds.Instance.platform;
        strJson["sceneID"].AsInt = sceneID;
        strJson["sceneIndex"].AsInt = sceneIndex;
        strJson["adType"].AsInt = (int)requestedAdType;
        strJson["userConsent"].AsBool = userConsent;

        string compressedJson = CAAdnetworkUtils.CompressJson(strJson.ToString());

        // Request submission
        WWW www = NetworkCall(3, compressedJson);

        // Yielding a WWW waits until the request finishes. Yielding null, when no NetworkLayer was
        // found, just resumes on the next frame and falls into the failure branch.
        yield return www;

        if (www == null || www.error != null)
        {
            amInterface.OnRequestFailed(requestedAdType, sceneIndex, initializing);
        }
        else
        {
            string text = GetResponseString(www);

            var resultType = JSONNode.Parse(text);
            // Success requires a parsed response whose message contains "completed". Anything else
            // is reported as a failure.
            if (resultType != null && resultType["message"] != null && resultType["message"].ToString().Contains("completed"))
            {
                // A returned token overwrites any earlier value stored under sessionToken.
                if(resultType["sessionToken"] !=null)
                {
                    PlayerPrefs.SetString("sessionToken", resultType["sessionToken"]);
                }
                amInterface.OnRequestSucceedWithScene(requestedAdType, sceneIndex, ConvertResponseToScene(resultType, requestedAdType), initializing);
            }
            else
            {
                amInterface.OnRequestFailed(requestedAdType, sceneIndex, initializing);
            }
        }
    }

    private string GetResponseString(WWW www)
    {
        string contentEncoding = null;
        Dictionary<string, string> headers = www.responseHeaders;
        if (headers.ContainsKey("Content-Encoding"))
        {
            contentEncoding = headers["Content-Encoding"];
        }
        else if (headers.ContainsKey("CONTENT-ENCODING"))
        {
            contentEncoding = headers["CONTENT-ENCODING"];
        }

        contentEncoding = contentEncoding != null ? contentEncoding.ToLower() : string.Empty;

        if (contentEncoding.Equals("gzip") || contentEncoding.Equals("binary/octet stream"))
        {
            string unzipResult = string.Empty;
            try
            {
                unzipResult = CAAdnetworkUtils.UnZip(www.text);

            }
            catch (Exception e)
            {
                unzipResult = string.Empty;
                Debug.Log("Uncompression gave error..." + e.Message);
            }

            return unzipResult;
        }
        else
        {
            return www.text;
        }
    }
    
    /// <summary>
    /// Re-checks the completed message and returns null otherwise. The scene gets a failover and a
    /// single-entry network list, read from failOverAdID and adID and cast to the enum for the
    /// requested type. Only the matching settings object is created, so for any other
    /// RequestedAdType the scene has neither.
    /// </summary>
    private CAScene ConvertResponseToScene(JSONNode response, RequestedAdType requestedAdType)
    {
        CALogManager.Instance.Log("Response  : " + response.ToString());
        if (response["message"] != null && response["message"].ToString().Contains("completed"))
        {
            CALogManager.Instance.Log("Completed  : " + response["failOverAdID"].ToString());
            CAScene caScene = new CAScene();
            if(requestedAdType == RequestedAdType.InterstitialAd){
                caScene.interstitialAndVideo = new CAInterstitialAndVideoSettings();
                caScene.interstitialAndVideo.failOver = (AdNetworkTypeInterstitialAndVideo)(response["failOverAdID"].AsInt);
                caScene.interstitialAndVideo.networkList = new AdNetworkTypeInterstitialAndVideo[1];
                caScene.interstitialAndVideo.networkList[0] = (AdNetworkTypeInterstitialAndVideo)(response["adID"].AsInt);
                CALogManager.Instance.Log("FO " + caScene.interstitialAndVideo.failOver + " original " + caScene.interstitialAndVideo.networkList[0]);
            }
            else if(requestedAdType == RequestedAdType.RewardedVideoAd){
                caScene.rewardedVideo = new CARewardedVideoSettings();
                caScene.rewardedVideo.failOver = (AdNetworkTypeRewardedVideo)(response["failOverAdID"].AsInt);
                caScene.rewardedVideo.networkList = new AdNetworkTypeRewardedVideo[1];
                caScene.rewardedVideo.networkList[0] = (AdNetworkTypeRewardedVideo)(response["adID"].AsInt);
                CALogManager.Instance.Log("RFO " + caScene.rewardedVideo.failOver + " Roriginal " + caScene.rewardedVideo.networkList[0]);
            }
            return caScene;
        }
        return null;
    }

}
