// Stand-ins for Unity Ads (UnityEngine.Advertisements) and AdMob (GoogleMobileAds.Api), not their
// code. A rewarded video unlocks levels and items, so it is kept like a paywall: no ad is ever
// ready unless a test's own call to MakeReady says so. An interstitial loads at once and showing
// it prints a line.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static ShowResult? ready;

        public static bool isShowing => false;

        /// <summary>For tests only: one video becomes ready, and ends with the given result.</summary>
        public static void MakeReady(ShowResult result) => ready = result;

        public static void Initialize(string gameId, bool testMode) { }

        public static bool IsReady(string placementId) => ready != null;

        public static void Show(string placementId, ShowOptions options)
        {
            if (!(ready is ShowResult result)) return;
            ready = null;
            Engine.Print("[Ads] video " + placementId + ": " + result);
            options.resultCallback(result);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("[AdMob] interstitial shown");
        }
    }
}
