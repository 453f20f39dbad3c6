// Stand-in for the Google Mobile Ads SDK (not the SDK): it always fills. An ad is loaded one
// second of game time after its LoadAd; the video's Show raises started, rewarded and closed in
// that order, and an interstitial's Show prints one line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type = "diamonds";
        public double Amount = 1;
    }

    public class InterstitialAd
    {
        float loaded_at = -1;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded_at = Time.time + 1f; }
        public bool IsLoaded() { return loaded_at >= 0 && Time.time >= loaded_at; }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded_at = -1;
            Engine.Out.WriteLine("interstitial ad shown");
        }

        public void Destroy() { loaded_at = -1; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        float loaded_at = -1;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) { loaded_at = Time.time + 1f; }
        public bool IsLoaded() { return loaded_at >= 0 && Time.time >= loaded_at; }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded_at = -1;
            Engine.Out.WriteLine("video ad played");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
