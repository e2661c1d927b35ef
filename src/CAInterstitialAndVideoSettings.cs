/// <summary>
/// Interstitial settings: the picked networks and the fail-over network, as server numbers.
/// </summary>
public class CAInterstitialAndVideoSettings
{
    public AdNetworkTypeInterstitialAndVideo failOver;
    public AdNetworkTypeInterstitialAndVideo[] networkList;
}
