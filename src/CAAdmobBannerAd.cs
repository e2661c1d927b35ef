/*
 * Wraps the Google Mobile Ads BannerView behind the CABannerAdNetwork interface. initialize stores
 * the ad unit ID and the consent flag. RequestBanner maps the SDK-neutral size enum to an AdSize,
 * then builds, wires and loads a new BannerView. showBanner and hideBanner act on that single
 * view. Consent is read only when a request is built, so it must be set before RequestBanner to
 * affect the next load.
 */
using UnityEngine;
using GoogleMobileAds.Api;

class CAAdmobBannerAd : CABannerAdNetwork
{
    string adID = string.Empty;
    BannerView bannerView;
    /// <summary>
    /// Defaults to true and is read only in createAdRequest, so a change applies to the next
    /// RequestBanner and not to a banner that is already loaded.
    /// </summary>
    bool userConsent = true;
    public CAAdmobBannerAd()
    {

    }

    public override void initialize(string bannerID, string gameObjectName, bool userConsent)
    {
        this.userConsent = userConsent;
        adID = bannerID;
    }

    public override void RequestBanner(AdmobBannerSize adSize, AdPosition adPosition)
    {
        // A size with no case here creates nothing and leaves any existing banner in place.
        switch (adSize)
        {
            case AdmobBannerSize.Banner:
                CreateBanner(AdSize.Banner, adPosition);
            break;
            case AdmobBannerSize.IABBanner:
                CreateBanner(AdSize.IABBanner, adPosition);
                break;
            case AdmobBannerSize.Leaderboard:
                CreateBanner(AdSize.Leaderboard, adPosition);
                break;
            case AdmobBannerSize.MediumRectangle:
                CreateBanner(AdSize.MediumRectangle, adPosition);
                break;
            case AdmobBannerSize.SmartBanner:
                CreateBanner(AdSize.SmartBanner, adPosition);
                break;

        }
    }

    /// <summary>
    /// Each call destroys the previous BannerView, if any, and builds a new one.
    /// </summary>
    private void CreateBanner(AdSize adSize, AdPosition adPosition)
    {
        // Destroying the old view before replacing the reference keeps a single native banner
        // alive per instance.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(adID, adSize, adPosition);

        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdLoaded += HandleAdOpened;
        // Raised when the ad is closed.
        bannerView.OnAdClosed += HandleAdClosed;
        // Raised when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        AdRequest request = createAdRequest();
        bannerView.LoadAd(request);
    }

    AdRequest createAdRequest()
    {
        // With consent, the request carries a background colour extra. Without it, the npa extra
        // asks AdMob for non-personalized ads. Both branches tag child-directed treatment from the
        // shared ConsoliAds setting.
        if (userConsent)
        {
            return new AdRequest.Builder()
                .TagForChildDirectedTreatment(ConsoliAds.Instance.ChildDirected)
                .AddExtra("color_bg", "9B30FF")
                .Build();
        }
        else
        {
            return new AdRequest.Builder()
            .TagForChildDirectedTreatment(ConsoliAds.Instance.ChildDirected)
            .AddExtra("npa", "1")
            .Build();
        }
    }
    public override void setUserConsent(bool consent)
    {
        CALogManager.Instance.Log("CAAdmobBannerAd: setting userConsent " + consent);
        // Only false is stored. Once consent is withdrawn, a later true here leaves it off, and
        // only initialize can set it back to true.
        if (!consent)
        {
            userConsent = consent;
        }
    }

    public override void showBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }
    public override void hideBanner()
    {
        if (bannerView != null)
        {
            // This destroys the view rather than hiding it. The null reset makes a later
            // showBanner a no-op until RequestBanner builds a new view.
            bannerView.Destroy();
            bannerView = null;
        }
    }
    
    
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
       
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
       
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        
    }
}
