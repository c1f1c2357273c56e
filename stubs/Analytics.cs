// Stand-ins for Firebase Analytics and the Google Analytics plugin, which are not available here:
// only what the game's scripts call. Each event is printed as one line instead of being sent.
using System;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Console.WriteLine("Firebase event " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetUserProperty(string name, string property)
        {
            Console.WriteLine("Firebase user property " + name + "=" + property);
        }
    }
}

/// <summary>
/// The Google Analytics component that the scenes hold.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Console.WriteLine("GoogleAnalytics event " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }

    public void LogScreen(string title) { Console.WriteLine("GoogleAnalytics screen " + title); }

    public void DispatchHits() { Console.WriteLine("GoogleAnalytics dispatch"); }

    public void StartSession() { Console.WriteLine("GoogleAnalytics session start"); }
}
