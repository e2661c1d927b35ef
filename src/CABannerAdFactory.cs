/*
 * Creates banner adapters by class name through reflection, so no adapter class is referenced at
 * compile time. It returns null when the named class cannot be found or the enum value has no
 * case. Otherwise it sets the requested enum value on the new instance before returning it.
 */
using System;

public class CABannerAdFactory
{
    public CABannerAdFactory()
    {

    }

    public CABannerAdNetwork GetBannerAdInstance(AdNetworkTypeBanner type)
    {
        switch (type)
        {
            case AdNetworkTypeBanner.ADMOBBANNER:
                CABannerAdNetwork adMobBannerAdNetwork;
                Type adMobHandler = Type.GetType("CAAdmobBannerAd");
                if (adMobHandler != null)
                {
                    adMobBannerAdNetwork = (CABannerAdNetwork)Activator.CreateInstance(adMobHandler);
                    adMobBannerAdNetwork.type = type;
                    return adMobBannerAdNetwork;
                }
                return null;

            case AdNetworkTypeBanner.APPLOVINBANNER:
                CABannerAdNetwork applovinBanner;
                Type applovinHandler = Type.GetType("CAApplovinBannerAd");
                if (applovinHandler != null)
                {
                    applovinBanner = (CABannerAdNetwork)Activator.CreateInstance(applovinHandler);
                    applovinBanner.type = type;
                    return applovinBanner;
                }
                return null;

            default:
                return null;
        }
    }
}
