/// <summary>
/// Banner sizes, in the same order as AdSize's five fields.
/// </summary>
public enum AdmobBannerSize
{
    Banner,
    IABBanner,
    Leaderboard,
    MediumRectangle,
    SmartBanner
}
