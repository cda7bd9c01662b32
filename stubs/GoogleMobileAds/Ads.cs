// Stand-in for the GoogleMobileAds.Api SDK (an ad service, not rebuilt): ads load at once, and
// Show prints which ad shows and raises the events the SDK raises.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

    public class Reward : EventArgs { public string Type { get; set; } public double Amount { get; set; } }

    public class BannerView
    {
        readonly string unitId;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Size and position are ignored in this stub.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) { unitId = adUnitId; }
        /// <summary>
        /// This stub raises OnAdLoaded at once and never OnAdFailedToLoad, unlike the SDK, which
        /// loads over the network and can fail.
        /// </summary>
        public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public void Show() { Host.Print("[ads] banner shows: " + unitId); }
        public void Hide() { Host.Print("[ads] banner hidden: " + unitId); }
        public void Destroy() { }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Host.Print("[ads] interstitial shows: " + unitId);
            // Opening and closing are raised back to back within Show, whereas the SDK raises
            // closed only when the viewer dismisses the ad.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        /// <summary>Set by a test: the viewer closes the next videos before the reward.</summary>
        public static bool ViewerClosesEarly;
        string unitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        internal static void Reset() { instance = null; ViewerClosesEarly = false; }

        public void LoadAd(AdRequest request, string adUnitId) { unitId = adUnitId; loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Host.Print("[ads] rewarded video shows: " + unitId + (ViewerClosesEarly ? " (closed early)" : ""));
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (!ViewerClosesEarly) OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
