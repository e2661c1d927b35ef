/// <summary>
/// The ad kind of a request; it picks which CAScene settings are filled.
/// </summary>
public enum RequestedAdType
{
    InterstitialAd,
    RewardedVideoAd
}
