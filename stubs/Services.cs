// Plain stand-ins for the ad and analytics services (ConsoliAds, Firebase Analytics, GameAnalytics),
// which are not rebuilt: each call is printed and what was asked is kept for the host to read.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public bool initialized, userConsent, bannerShown;
    public readonly List<int> interstitials = new List<int>();

    void Awake() => Instance = this;

    public void initialize(bool userConsent)
    {
        initialized = true;
        this.userConsent = userConsent;
        Console.WriteLine("Ads: initialize, consent " + userConsent);
    }

    public void ShowInterstitial(int sceneIndex)
    {
        interstitials.Add(sceneIndex);
        Console.WriteLine("Ads: interstitial " + sceneIndex);
    }

    public void ShowBanner(int sceneIndex)
    {
        bannerShown = true;
        Console.WriteLine("Ads: banner " + sceneIndex);
    }

    public void HideBanner()
    {
        bannerShown = false;
        Console.WriteLine("Ads: banner hidden");
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static bool collectionEnabled;
        public static readonly List<string> events = new List<string>();

        public static void SetAnalyticsCollectionEnabled(bool enabled) => collectionEnabled = enabled;

        /// <summary>
        /// Events are recorded here whether or not collection is enabled. Firebase stops collecting
        /// events while collection is disabled.
        /// </summary>
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            events.Add($"{name} {parameterName} {parameterValue}");
            Console.WriteLine($"Analytics: {name} {parameterName} {parameterValue}");
        }
    }
}

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static int initializations;

        public static void Initialize() => initializations++;
    }
}
