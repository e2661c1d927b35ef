// Plain stand-in for the AdMob plug-in, an ad service: it shows no ad. It keeps each BannerView made
// and the request it loaded, and logs what it is handed through Debug.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
        /// <summary>
        /// Full screen width; -1 marks the width as the screen's.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize(-1, 50);

        public readonly int width;
        public readonly int height;

        AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return width + "x" + height;
        }
    }

    public class AdRequest
    {
        public bool tagForChildDirectedTreatment;
        public readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                request.tagForChildDirectedTreatment = tagForChildDirectedTreatment;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            /// <summary>
            /// Build returns the builder's own request every time, so a later AddExtra or
            /// TagForChildDirectedTreatment changes requests already built; the real Builder makes
            /// a new AdRequest on each Build.
            /// </summary>
            public AdRequest Build()
            {
                return request;
            }
        }

        public override string ToString()
        {
            return "childDirected " + tagForChildDirectedTreatment + ", extras " + string.Join(", ", extras.Select(extra => extra.Key + "=" + extra.Value));
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        /// <summary>
        /// Every view made, oldest first.
        /// </summary>
        public static readonly List<BannerView> views = new List<BannerView>();

        public readonly string adUnitId;
        public readonly AdSize adSize;
        public readonly AdPosition position;
        public AdRequest request;
        public bool shown;
        public bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
            views.Add(this);
            Debug.Log("AdMob: BannerView " + adUnitId + " " + adSize + " at " + position);
        }

        /// <summary>
        /// LoadAd raises none of the events, so no OnAdLoaded or OnAdFailedToLoad handler ever
        /// runs; the real BannerView raises one of them when the load ends.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            this.request = request;
            Debug.Log("AdMob: LoadAd " + adUnitId + ", " + request);
        }

        public void Show()
        {
            shown = true;
            Debug.Log("AdMob: Show " + adUnitId);
        }

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("AdMob: Destroy " + adUnitId);
        }
    }
}
