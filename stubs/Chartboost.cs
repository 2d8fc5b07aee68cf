// Stand-in for the Chartboost ad SDK: it shows no ads, it prints each call.
using UnityEngine;

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool onStart) { Host.Print("Chartboost init " + appId + " " + appSignature); }

    public static void cacheInterstitial(string location) { Host.Print("Chartboost cache interstitial"); }

    public static void showInterstitial(string location) { Host.Print("Chartboost show interstitial"); }
}
