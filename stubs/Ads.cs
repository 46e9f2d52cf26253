// Stand-ins for the AdMob SDK (GoogleMobileAds.Api) and Unity Ads (UnityEngine.Advertisements):
// no ad network is reached. An interstitial loads at once and raises OnAdLoaded, or raises
// OnAdFailedToLoad while the network is unreachable; showing an ad writes one line. BannerView
// and RewardBasedVideoAd only need to compile.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword) { return this; }

            public Builder SetGender(Gender gender) { return this; }

            public Builder SetBirthday(DateTime birthday) { return this; }

            public Builder TagForChildDirectedTreatment(bool tag) { return this; }

            public Builder AddExtra(string key, string value) { return this; }

            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// Raises OnAdLoaded or OnAdFailedToLoad before returning and ignores the request; the
        /// AdMob SDK loads over the network and raises these events later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Debug.Log("ad shown: AdMob interstitial");
            loaded = false;
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
    }

    public class RewardBasedVideoAd
    {
        public void LoadAd(AdRequest request, string adUnitId) { }

        /// <summary>
        /// Always false here, so a rewarded video is never shown.
        /// </summary>
        public bool IsLoaded() { return false; }

        public void Show() { }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Always true here; Unity Ads returns true only once an ad is ready.
        /// </summary>
        public static bool IsReady() { return true; }

        public static void Show() { Debug.Log("ad shown: Unity Ads"); }
    }
}
