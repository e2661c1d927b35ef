/*
 * Checks the banner factory and both banner kinds by reading what the plug-in stubs kept: each
 * BannerView made and its AdRequest for AdMob, and AppLovin's static fields. The AdMob cases first
 * set ChildDirected on what Engine.Start returns, then initialize with consent and read the newest
 * view after each call. BannerView.views and AppLovin's fields are both static, so each test looks
 * only at the state its own last call wrote.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using Xunit;

public class BannerTests
{
    readonly CABannerAdFactory factory = new CABannerAdFactory();

    [Fact]
    public void FactoryGivesEachBannerWithItsType()
    {
        CABannerAdNetwork admob = factory.GetBannerAdInstance(AdNetworkTypeBanner.ADMOBBANNER);
        CABannerAdNetwork applovin = factory.GetBannerAdInstance(AdNetworkTypeBanner.APPLOVINBANNER);

        Assert.Equal("CAAdmobBannerAd", admob.GetType().Name);
        Assert.Equal(AdNetworkTypeBanner.ADMOBBANNER, admob.type);
        Assert.Equal("CAApplovinBannerAd", applovin.GetType().Name);
        Assert.Equal(AdNetworkTypeBanner.APPLOVINBANNER, applovin.type);
        // 2 lies past both named values, and the factory must answer it with null.
        Assert.Null(factory.GetBannerAdInstance((AdNetworkTypeBanner)2));
    }

    [Fact]
    public void AdmobBannerLoadsEachSizeWithChildDirectedFlagAndConsentExtra()
    {
        Engine.Start().ChildDirected = true;
        CABannerAdNetwork banner = factory.GetBannerAdInstance(AdNetworkTypeBanner.ADMOBBANNER);
        banner.initialize("unit-1", "Ads", true);
        // Listed in AdmobBannerSize's order, so casting the loop index, 0 to 4, picks the AdSize
        // each request must use.
        AdSize[] sizes = { AdSize.Banner, AdSize.IABBanner, AdSize.Leaderboard, AdSize.MediumRectangle, AdSize.SmartBanner };

        for (int size = 0; size < sizes.Length; size++)
        {
            banner.RequestBanner((AdmobBannerSize)size, AdPosition.TopRight);
            BannerView view = BannerView.views.Last();
            Assert.Equal("unit-1", view.adUnitId);
            Assert.Same(sizes[size], view.adSize);
            Assert.Equal(AdPosition.TopRight, view.position);
            Assert.True(view.request.tagForChildDirectedTreatment);
            Assert.Equal("9B30FF", view.request.extras["color_bg"]);
            // From the second round on, the view made one round earlier must already be destroyed:
            // a new request replaces the old view.
            Assert.True(size == 0 || BannerView.views[BannerView.views.Count - 2].destroyed);
        }
        banner.showBanner();
        Assert.True(BannerView.views.Last().shown);
        banner.hideBanner();
        Assert.True(BannerView.views.Last().destroyed);
    }

    [Fact]
    public void AdmobConsentCanBeWithdrawnButNotRestored()
    {
        Engine.Start().ChildDirected = false;
        CABannerAdNetwork banner = factory.GetBannerAdInstance(AdNetworkTypeBanner.ADMOBBANNER);
        banner.initialize("unit-2", "Ads", true);
        banner.setUserConsent(false);
        // Consent given again after being withdrawn must not undo the withdrawal: the request
        // still carries the npa extra "1".
        banner.setUserConsent(true);
        banner.RequestBanner(AdmobBannerSize.Banner, AdPosition.Top);

        AdRequest request = BannerView.views.Last().request;
        Assert.False(request.tagForChildDirectedTreatment);
        Assert.Equal("1", request.extras["npa"]);
        // With ChildDirected false and consent withdrawn, no color_bg extra is added.
        Assert.False(request.extras.ContainsKey("color_bg"));
    }

    [Fact]
    public void ApplovinBannerPassesKeyListenerConsentAndPlacesEachPosition()
    {
        CABannerAdNetwork banner = factory.GetBannerAdInstance(AdNetworkTypeBanner.APPLOVINBANNER);
        banner.initialize("sdk-key", "Ads", false);
        Assert.Equal("sdk-key", AppLovin.sdkKey);
        Assert.True(AppLovin.initialized);
        Assert.Equal("Ads", AppLovin.listener);
        // Consent reaches AppLovin as the strings "true" and "false", not as a bool.
        Assert.Equal("false", AppLovin.hasUserConsent);
        banner.setUserConsent(true);
        Assert.Equal("true", AppLovin.hasUserConsent);

        // Top and Center share one placement; x depends only on left, right or neither, and y only
        // on whether the position is at the bottom.
        Dictionary<AdPosition, float[]> placements = new Dictionary<AdPosition, float[]>
        {
            { AdPosition.Top, new float[] { -10000, -40000 } },
            { AdPosition.Center, new float[] { -10000, -40000 } },
            { AdPosition.Bottom, new float[] { -10000, -50000 } },
            { AdPosition.TopLeft, new float[] { -20000, -40000 } },
            { AdPosition.BottomLeft, new float[] { -20000, -50000 } },
            { AdPosition.TopRight, new float[] { -30000, -40000 } },
            { AdPosition.BottomRight, new float[] { -30000, -50000 } },
        };
        foreach (KeyValuePair<AdPosition, float[]> placement in placements)
        {
            banner.RequestBanner(AdmobBannerSize.Banner, placement.Key);
            Assert.Equal(placement.Value, new float[] { AppLovin.adX, AppLovin.adY });
        }
        // Each RequestBanner shows the AppLovin ad at once, so it is still shown after the loop,
        // until hideBanner.
        Assert.True(AppLovin.adShown);
        banner.hideBanner();
        Assert.False(AppLovin.adShown);
    }
}
