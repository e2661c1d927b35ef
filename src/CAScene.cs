/// <summary>
/// The networks the server picked for a scene; only the settings of the requested ad type are set.
/// </summary>
public class CAScene
{
    public CAInterstitialAndVideoSettings interstitialAndVideo;
    public CARewardedVideoSettings rewardedVideo;
}
