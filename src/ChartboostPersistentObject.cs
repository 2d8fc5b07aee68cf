/*
 * Sets up Chartboost interstitials on start by choosing the ID and signature PlayerPrefs keys from
 * the stored "appstore" value, then caches an ad and shows one 0.1 s later. Later scenes only
 * recache, and MainGame and MainMenu show ads by broadcasting ShowChartboostAd_invoked to this
 * object.
 */
using UnityEngine;
[System.Serializable]
public class ChartboostPersistentObject : MonoBehaviour
{

    public virtual void Start()
    {
        //if on googlePlay
        if (PlayerPrefs.GetString("appstore") == "google")
        {

            ChartboostAndroid.init(PlayerPrefs.GetString("googlePlay_chartboostID"), PlayerPrefs.GetString("googlePlay_chartboostAppSignature"), true);
        }
        else if (PlayerPrefs.GetString("appstore") == "amazon")
        {
            ChartboostAndroid.init(PlayerPrefs.GetString("amazon_chartboostID"), PlayerPrefs.GetString("amazon_chartboostAppSignature"), true);
        }
        else if (PlayerPrefs.GetString("appstore") == "slideme")
        {
            ChartboostAndroid.init(PlayerPrefs.GetString("slideme_chartboostID"), PlayerPrefs.GetString("slideme_chartboostAppSignature"), true);
        }
        else if (PlayerPrefs.GetString("appstore") == "opera")
        {

            ChartboostAndroid.init(PlayerPrefs.GetString("opera_chartboostID"), PlayerPrefs.GetString("opera_chartboostAppSignature"), true);
        }
        else if (PlayerPrefs.GetString("appstore") == "samsung")
        {

            ChartboostAndroid.init(PlayerPrefs.GetString("samsung_chartboostID"), PlayerPrefs.GetString("samsung_chartboostAppSignature"), true);
        }
        else if (PlayerPrefs.GetString("appstore") == "mobango")
        {
            ChartboostAndroid.init(PlayerPrefs.GetString("mobango_chartboostID"), PlayerPrefs.GetString("mobango_chartboostAppSignature"), true);
        }
        // Runs whatever "appstore" holds; for a value that matches none of the branches above, no
        // init call comes before it.
        ChartboostAndroid.cacheInterstitial(null);

        ShowChartboostAd();
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        ChartboostAndroid.cacheInterstitial(null);
    }

    public virtual void ShowChartboostAd()
    {

        // Invoke finds the method by this string name, so renaming ShowChartboostAd_invoked breaks
        // it, and the wait runs in scaled time.
        Invoke("ShowChartboostAd_invoked", 0.1f);
    }

    public virtual void ShowChartboostAd_invoked()
    {

        Debug.Log("################ ShowChartboostAd_invoked() called");
        ChartboostAndroid.showInterstitial(null);
        // Caching straight after showing keeps another interstitial ready for the next call.
        ChartboostAndroid.cacheInterstitial(null);

    }

}
