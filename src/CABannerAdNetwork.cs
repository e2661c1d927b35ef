/*
 * Base for banner adapters. Every method is a no-op, so a subclass handles only the calls it
 * overrides, and CABannerAdFactory sets type after creating the instance.
 */
using GoogleMobileAds.Api;

public class CABannerAdNetwork
{
    public CABannerAdNetwork()
    {
    }

    public AdNetworkTypeBanner type { get; set; }

    public virtual void initialize(string bannerID, string gameObjectName, bool userConsent)
    {

    }

    public virtual void RequestBanner(AdmobBannerSize adSize, AdPosition adPosition)
    {
    }

    public virtual void showBanner()
    {

    }
    public virtual void hideBanner()
    {

    }
    public virtual void setUserConsent(bool consent)
    {
        
    }
}
