/// <summary>
/// Rewarded video settings: the picked networks and fail-over, as server numbers.
/// </summary>
public class CARewardedVideoSettings
{
    public AdNetworkTypeRewardedVideo failOver;
    public AdNetworkTypeRewardedVideo[] networkList;
}
