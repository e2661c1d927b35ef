/// <summary>
/// Rewarded video networks as the server numbers them; only cast from the server's adID.
/// </summary>
public enum AdNetworkTypeRewardedVideo
{
}
