// Stand-ins for the ad and analytics services that the game calls: Google Mobile Ads
// (GoogleMobileAds.Api), Unity Ads (UnityEngine.Advertisements) and Firebase Analytics (Firebase,
// Firebase.Analytics). None of them reaches a service: they print what would be shown or logged.
using System;
using System.Threading.Tasks;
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
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>An empty ad unit id fails to load; any other loads at once.</summary>
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler OnAdLoaded, OnAdFailedToLoad, OnAdClosed;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        /// <summary>Releases the ad: no longer loaded, it raises no more events.</summary>
        public void Destroy()
        {
            loaded = false;
            OnAdLoaded = OnAdFailedToLoad = OnAdClosed = null;
        }

        public void Show()
        {
            Debug.Log("interstitial " + adUnitId + " shown");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>What every video ends with: Finished, unless a test's own call sets another.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("video " + placementId + " " + result);
            options.resultCallback(result);
        }
    }
}

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Debug.Log("event " + name);

        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
    }
}
