/*
 * Drives the AppLovin plugin's banner through the CABannerAdNetwork interface. initialize sets the
 * SDK key, starts the SDK, routes its Unity callbacks to the named GameObject and applies consent.
 * RequestBanner then shows the banner at a position chosen from AdPosition.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

class CAApplovinBannerAd : CABannerAdNetwork
{
    public CAApplovinBannerAd()
    {

    }

    public override void initialize(string bannerID, string gameObjectName, bool userConsent)
    {
        AppLovin.SetSdkKey(bannerID);
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(gameObjectName);
        setUserConsent(userConsent);
    }

    public override void RequestBanner(AdmobBannerSize adSize, AdPosition adPosition)
    {
        // adSize is not used. Each position selects a fixed pair of values for ShowAd, and Center
        // or any unlisted position uses the same pair as Top.
        switch (adPosition)
        {
            case AdPosition.Top:
                AppLovin.ShowAd(-10000, -40000);
                break;

            case AdPosition.BottomLeft:
                AppLovin.ShowAd(-20000, -50000);
                break;

            case AdPosition.Center:
                AppLovin.ShowAd(-10000, -40000);
                break;
            case AdPosition.Bottom:
                AppLovin.ShowAd(-10000, -50000);
                break;

            case AdPosition.TopLeft:
                AppLovin.ShowAd(-20000, -40000);
                break;

            case AdPosition.TopRight:
                AppLovin.ShowAd(-30000, -40000);
                break;

            case AdPosition.BottomRight:
                AppLovin.ShowAd(-30000, -50000);
                break;

            default:
                AppLovin.ShowAd(-10000, -40000);
                break;
        }
        CALogManager.Instance.Log("initializeApplovinBanner " + adPosition);
    }

    
    
    public override void showBanner()
    {
        
    }
    public override void hideBanner()
    {
        AppLovin.HideAd();
    }

    public override void setUserConsent(bool consent)
    {
        CALogManager.Instance.Log("CAApplovinBannerAd: setting userConsent " + consent);
        // The AppLovin call takes the consent as the string "true" or "false", not as a bool.
        if (consent)
        {
            AppLovin.SetHasUserConsent("true");
        }
        else
        {
            AppLovin.SetHasUserConsent("false");
        }
    }
}
