/// <summary>
/// Banner networks the factory builds; other values make it return null.
/// </summary>
public enum AdNetworkTypeBanner
{
    ADMOBBANNER,
    APPLOVINBANNER
}
