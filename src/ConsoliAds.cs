using UnityEngine;

/// <summary>
/// The plug-in's component on the game's GameObject: the app's settings and its list of networks.
/// </summary>
public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;

    public string bundleIdentifier = string.Empty;
    public Platform platform;
    public bool ChildDirected;
    public AdNetwork[] adNetworkList = new AdNetwork[0];

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns null when the app does not carry the network.
    /// </summary>
    public AdNetwork getFromAdNetworkList(AdNetworkType adNetworkType)
    {
        foreach (AdNetwork adNetwork in adNetworkList)
        {
            if (adNetwork.type == adNetworkType)
            {
                return adNetwork;
            }
        }
        return null;
    }
}
