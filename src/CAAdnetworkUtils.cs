/*
 * Keeps per-network, per-scene counters of ad requests, impressions and clicks in PlayerPrefs,
 * reports them as SimpleJSON payloads, and later subtracts what was reported. Keys have the form
 * queue_{Req|Imp|Click}_AdNetwokType_{network}_SceneType_{scene}, with both enum values written as
 * ints. Every counter method builds that same string inline, so a change to the pattern has to be
 * made in all of them together. The class also gzips and base64-encodes request bodies, inflates
 * responses, and probes by reflection which ad adapter classes exist in the build.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using UnityEngine.Networking;
using SimpleJSON;
using System.IO;

public class CAAdnetworkUtils
{
    /// <summary>
    /// This is a read-modify-write with a default of 0, so the first call for a network and scene
    /// stores 1. The sceneType int must match a SceneTypes value, because the report methods only
    /// read keys for the enum's values.
    /// </summary>
    public static void IncreaseRequestCount(AdNetworkType adNetworkType, int sceneType)
    {
        int numberRequest = PlayerPrefs.GetInt("queue_Req_AdNetwokType_" + (int)adNetworkType + "_SceneType_" + sceneType, 0);
        PlayerPrefs.SetInt("queue_Req_AdNetwokType_" + (int)adNetworkType + "_SceneType_" + sceneType, numberRequest + 1);
    }

    /// <summary>
    /// Uses the same key scheme as IncreaseRequestCount, with the Imp prefix. SaveQueueClick below
    /// does the same with the Click prefix.
    /// </summary>
    public static void SaveQueueImpression(AdNetworkType adNetworkType, int sceneType)
    {
        int qImpCount = PlayerPrefs.GetInt("queue_Imp_AdNetwokType_" + (int)adNetworkType + "_SceneType_" + sceneType, 0);
        PlayerPrefs.SetInt("queue_Imp_AdNetwokType_" + (int)adNetworkType + "_SceneType_" + sceneType, qImpCount + 1);
    }

    public static void SaveQueueClick(AdNetworkType adNetworkType, int sceneType)
    {
        int qClickCount = PlayerPrefs.GetInt("queue_Click_AdNetwokType_" + (int)adNetworkType + "_SceneType_" + sceneType, 0);
        PlayerPrefs.SetInt("queue_Click_AdNetwokType_" + (int)adNetworkType + "_SceneType_" + sceneType, qClickCount + 1);
    }

    /// <summary>
    /// Reports only networks that ConsoliAds returns an object for and whose
    /// sceneIndexForLoadCallbackList is empty. Each such network's int goes into the networks array
    /// even when all its counters are zero. eventStats gets one entry per network and scene that
    /// has any non-zero counter. count and networksCount advance separately, so each array is
    /// indexed from 0 without gaps. Example: if network 5 qualifies and has request 2, impression
    /// 1, click 0 in scene 3 only, networks is [5] and eventStats holds {adID 5, sceneID 3, request
    /// 2, impression 1, click 0}.
    /// </summary>
    public static SimpleJSON.JSONClass getQueueEventStats()
    {
        SimpleJSON.JSONClass strJson = new SimpleJSON.JSONClass();
        int count = 0;
        int networksCount = 0;
        foreach (AdNetworkType adNetwork in System.Enum.GetValues(typeof(AdNetworkType)))
        {

            AdNetwork adNetworkObject = ConsoliAds.Instance.getFromAdNetworkList(adNetwork);
            if (adNetworkObject != null)
            {
                if (adNetworkObject.sceneIndexForLoadCallbackList.Count.Equals(0))
                {
                    strJson["networks"][networksCount].AsInt = (int)adNetwork;
                    networksCount++;
                    foreach (SceneTypes sceneType in System.Enum.GetValues(typeof(SceneTypes)))
                    {
                        int qImpCount = PlayerPrefs.GetInt("queue_Imp_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                        int numberRequest = PlayerPrefs.GetInt("queue_Req_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                        int qClickCount = PlayerPrefs.GetInt("queue_Click_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                        if (qImpCount > 0 || numberRequest > 0 || qClickCount > 0)
                        {
                            strJson["eventStats"][count]["adID"].AsInt = (int)adNetwork;
                            strJson["eventStats"][count]["sceneID"].AsInt = (int)sceneType;
                            strJson["eventStats"][count]["request"].AsInt = numberRequest;
                            strJson["eventStats"][count]["impression"].AsInt = qImpCount;
                            strJson["eventStats"][count]["click"].AsInt = qClickCount;
                            count++;
                        }
                    }
                }
            }
        }

        return strJson;
    }

    /// <summary>
    /// Builds the same eventStats shape as getQueueEventStats, but with no networks array and no
    /// filter. Every AdNetworkType and SceneTypes pair with a non-zero counter is reported.
    /// </summary>
    public static SimpleJSON.JSONClass getQueueEventStatsAll()
    {
        SimpleJSON.JSONClass strJson = new SimpleJSON.JSONClass();
        int count = 0;
        foreach (AdNetworkType adNetwork in System.Enum.GetValues(typeof(AdNetworkType)))
        {
            foreach (SceneTypes sceneType in System.Enum.GetValues(typeof(SceneTypes)))
            {
                int qImpCount = PlayerPrefs.GetInt("queue_Imp_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                int numberRequest = PlayerPrefs.GetInt("queue_Req_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                int qClickCount = PlayerPrefs.GetInt("queue_Click_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                if (qImpCount > 0 || numberRequest > 0 || qClickCount > 0)
                {
                    strJson["eventStats"][count]["adID"].AsInt = (int)adNetwork;
                    strJson["eventStats"][count]["sceneID"].AsInt = (int)sceneType;
                    strJson["eventStats"][count]["request"].AsInt = numberRequest;
                    strJson["eventStats"][count]["impression"].AsInt = qImpCount;
                    strJson["eventStats"][count]["click"].AsInt = qClickCount;
                    count++;
                }
            }
        }
        return strJson;
    }





    /// <summary>
    /// Zeroes all three counters for every enum pair, including counts recorded after any report
    /// was taken.
    /// </summary>
    public static void resetQueueEventStats()
    {
        foreach (AdNetworkType adNetwork in System.Enum.GetValues(typeof(AdNetworkType)))
        {
            foreach (SceneTypes sceneType in System.Enum.GetValues(typeof(SceneTypes)))
            {
                PlayerPrefs.SetInt("queue_Imp_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                PlayerPrefs.SetInt("queue_Req_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
                PlayerPrefs.SetInt("queue_Click_AdNetwokType_" + (int)adNetwork + "_SceneType_" + (int)sceneType, 0);
            }
        }
    }

    /// <summary>
    /// Subtracts the amounts in a report from the stored counters instead of zeroing them, so
    /// events recorded after the report was built are kept. Example: a report said impression 3 and
    /// the stored count has since grown to 5, so the stored value becomes 2. A counter is changed
    /// only when it is currently above 0, and if it is lower than the reported amount the result is
    /// negative. Entries are located by their adID and sceneID fields, so the argument should be a
    /// report built by the methods above.
    /// </summary>
    public static void resetQueueEventStats(SimpleJSON.JSONClass strJson)
    {
        for (int count = 0; count < strJson["eventStats"].Count; count++)
        {
            int qImpCount = PlayerPrefs.GetInt("queue_Imp_AdNetwokType_" + strJson["eventStats"][count]["adID"].AsInt + "_SceneType_" + strJson["eventStats"][count]["sceneID"].AsInt, 0);
            int numberRequest = PlayerPrefs.GetInt("queue_Req_AdNetwokType_" + (strJson["eventStats"][count]["adID"].AsInt) + "_SceneType_" + (strJson["eventStats"][count]["sceneID"].AsInt), 0);
            int qClickCount = PlayerPrefs.GetInt("queue_Click_AdNetwokType_" + (strJson["eventStats"][count]["adID"].AsInt) + "_SceneType_" + (strJson["eventStats"][count]["sceneID"].AsInt), 0);
            if (qImpCount > 0)
            {
                PlayerPrefs.SetInt("queue_Imp_AdNetwokType_" + strJson["eventStats"][count]["adID"].AsInt + "_SceneType_" + strJson["eventStats"][count]["sceneID"].AsInt, qImpCount - (strJson["eventStats"][count]["impression"].AsInt));
            }
            if (numberRequest > 0)
            {
                PlayerPrefs.SetInt("queue_Req_AdNetwokType_" + (strJson["eventStats"][count]["adID"].AsInt) + "_SceneType_" + (strJson["eventStats"][count]["sceneID"].AsInt), numberRequest - (strJson["eventStats"][count]["request"].AsInt));
            }
            if (qClickCount > 0)
            {
                PlayerPrefs.SetInt("queue_Click_AdNetwokType_" + (strJson["eventStats"][count]["adID"].AsInt) + "_SceneType_" + (strJson["eventStats"][count]["sceneID"].AsInt), qClickCount - (strJson["eventStats"][count]["click"].AsInt));
            }
        }
    }

    /// <summary>
    /// Encodes the text as UTF-8, gzips it into a memory stream and returns the compressed bytes as
    /// base64.
    /// </summary>
    public static string CompressJson(string text)
    {

        byte[] data = Encoding.UTF8.GetBytes(text);

        MemoryStream output = new MemoryStream();
        // leaveOpen is true so that output can still be read after the gzip stream is disposed.
        // Disposing writes the final compressed data, so the read must come after this using
        // block.
        using (Unity.IO.Compression.GZipStream gzip = new Unity.IO.Compression.GZipStream(output, Unity.IO.Compression.CompressionMode.Compress, true))
        {
            gzip.Write(data, 0, data.Length);
        }

        // Rewinds the stream first; otherwise Read would start at the end and copy nothing.
        output.Position = 0;

        byte[] buffer = new byte[output.Length];
        output.Read(buffer, 0, buffer.Length);


        return Convert.ToBase64String(buffer);
    }

    /// <summary>
    /// This is the decode path for server responses. It base64-decodes the input, writes a fixed
    /// eight-byte prefix ahead of the decoded bytes, and inflates the combined stream as gzip.
    /// StreamReader then decodes the text with its default encoding detection. Invalid base64 or a
    /// bad compressed stream throws, and RTBNetworkManager catches that.
    /// </summary>
    public static string UnZip(string value)
    {
        byte[] byteArray = Convert.FromBase64String(value);
        string retValue = string.Empty;

        using (MemoryStream sIn = new MemoryStream())
        {
            sIn.Write(new byte[] { 0x1f, 0x8b, 8, 0, 0, 0, 0, 0 }, 0, 8);
            sIn.Write(byteArray, 0, byteArray.Length);
            sIn.Position = 0;

            using (Unity.IO.Compression.GZipStream gzipStream = new Unity.IO.Compression.GZipStream(sIn, Unity.IO.Compression.CompressionMode.Decompress))
            {
                using (StreamReader reader = new StreamReader(gzipStream))
                {
                    retValue = reader.ReadToEnd();
                }
            }
        }

        return retValue;
    }

    /// <summary>
    /// ASCII decoding turns every byte above 127 into '?', so non-ASCII text does not survive this
    /// method.
    /// </summary>
    public static string DecodeFrom64(string encodedData)
    {
        byte[] encodedDataAsBytes
            = System.Convert.FromBase64String(encodedData);
        return System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);
    }



    /// <summary>
    /// For each AdNetworkType, looks up its adapter class by simple name with Type.GetType; a
    /// non-null result marks the network as integrated. Integrated networks are written to the
    /// appAdnetwork array, in enum order, with isAdavailable 1. A network without an adapter goes
    /// into the returned int list only if exileAdNetworkList contains it. The result is an
    /// ArrayList whose item 0 is that List&lt;int&gt; and item 1 the JSONClass, so callers must
    /// cast by position.
    /// </summary>
    public static ArrayList getIntegratedAdNetworksList(List<int> exileAdNetworkList)
    {

        int[] defaultAdNetworkList = exileAdNetworkList.Distinct().ToArray();
        List<int> availableAdNetworks = new List<int>();
        SimpleJSON.JSONClass strJson = new SimpleJSON.JSONClass();
        Type handler = null;
        int index = 0;
        foreach (AdNetworkType adNetwork in System.Enum.GetValues(typeof(AdNetworkType)))
        {
            bool found = false;
            // Any AdNetworkType without a case below stays not found. CONSOLIADSREWARDEDVIDEO is
            // the single case that counts as found without a type lookup.
            switch (adNetwork)
            {
                case AdNetworkType.CHARTBOOST:
                    // Type.GetType with a bare name searches only the calling assembly and
                    // mscorlib, so an adapter compiled into another assembly reads as missing.
                    handler = Type.GetType("CAChartBoost");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.CHARTBOOSTMOREAPPS:
                    handler = Type.GetType("CAChartBoostMoreApps");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.CHARTBOOSTREWARDEDVIDEO:
                    handler = Type.GetType("CAChartBoostRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.REVMOBFULLSCREEN:
                    handler = Type.GetType("CARevmobFullScreen");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.REVMOBVIDEO:
                    handler = Type.GetType("CARevmobVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.REVMOBREWARDEDVIDEO:
                    handler = Type.GetType("CARevmobRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.ADCOLONY:
                    handler = Type.GetType("CAAdColony");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.TAPJOYADS:
                    handler = Type.GetType("CATapJoyAds");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.ADMOBINTERSTITIAL:
                    handler = Type.GetType("CAAdmobInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.ADMOBREWARDEDVIDEO:
                    handler = Type.GetType("CAAdmobRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.LEADBOLTINTERSTITIAL:
                    handler = Type.GetType("CALeadboltInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.LEADBOLTREWARDEDVIDEO:
                    handler = Type.GetType("CALeadboltRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.HEYZAPINTERSTITIAL:
                    handler = Type.GetType("CAHeyzapInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.HEYZAPVIDEO:
                    handler = Type.GetType("CAHeyzapVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.UNITYADS:
                    handler = Type.GetType("CAUnityAds");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.SUPERSONICINTERSTITIAL:
                    handler = Type.GetType("CASupersonicInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.SUPERSONICOFFERWALL:
                    handler = Type.GetType("CASupersonicOfferwall");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.SUPERSONICREWARDEDVIDEO:
                    handler = Type.GetType("CASupersonicRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.APPLOVININTERSTITIAL:
                    handler = Type.GetType("CAApplovinInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.APPLOVINREWARDEDVIDEO:
                    handler = Type.GetType("CAApplovinRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.UNITYADSREWARDEDVIDEO:
                    handler = Type.GetType("CAUnityAdsRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.CONSOLIADS:
                    handler = Type.GetType("CAInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.VUNGLEADS:
                    handler = Type.GetType("CAVungleAds");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.MOBVISTAINTERSTITIAL:
                    handler = Type.GetType("CAMVInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.MOBVISTAREWARDEDVIDEO:
                    handler = Type.GetType("CAMVRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.FACEBOOKINTERSTITIAL:
                    handler = Type.GetType("CAFacebookInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.FACEBOOKREWARDEDVIDEO:
                    handler = Type.GetType("CAFacebookRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.STARTAPPINTERSTITIAL:
                    handler = Type.GetType("CAStartAppInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.STARTAPPREWARDEDVIDEO:
                    handler = Type.GetType("CAStartAppRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.KIDOZINTERSTITIAL:
                    handler = Type.GetType("CAKidozInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.KIDOZREWARDEDVIDEO:
                    handler = Type.GetType("CAKidozRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.CONSOLIADSREWARDEDVIDEO:
                    found = true;
                    break;
                case AdNetworkType.MOPUBINTERSTITIAL:
                    handler = Type.GetType("CAMopubInterstitial");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;
                case AdNetworkType.MOPUBREWARDEDVIDEO:
                    handler = Type.GetType("CAMopubRewardedVideo");
                    if (handler != null)
                    {
                        found = true;
                    }
                    break;

            }

            // found takes priority, so an integrated network is never added to the returned list,
            // even when exileAdNetworkList names it.
            if (found)
            {
                strJson["appAdnetwork"][index]["adID"].AsInt = (int)adNetwork;
                strJson["appAdnetwork"][index]["isAdavailable"].AsInt = 1;
                index++;
            }
            else if (defaultAdNetworkList.Contains((int)adNetwork))
            {
                availableAdNetworks.Add((int)adNetwork);
            }
        }

        ArrayList returnArray = new ArrayList();
        returnArray.Add(availableAdNetworks);
        returnArray.Add(strJson);
        return returnArray;
    }

}
