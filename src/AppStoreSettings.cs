using UnityEngine;
/// <summary>
/// The build's store settings. Awake writes the chosen store under "appstore" and each string field
/// under its own name, which is the PlayerPrefs key that ChartboostPersistentObject and MainGame read.
/// </summary>
[System.Serializable]
public class AppStoreSettings : MonoBehaviour
{

    public AppStores appstore;
    public string googlePlay_chartboostID, googlePlay_chartboostAppSignature, moreGamesPage_googlePlay, rateGameLink_googlePlay;
    public string amazon_chartboostID, amazon_chartboostAppSignature, moreGamesPage_amazon, rateGameLink_amazon;
    public string moreGamesPage_ios, rateGameLink_ios;
    public string slideme_chartboostID, slideme_chartboostAppSignature, moreGamesPage_slideme, rateGameLink_slideme;
    public string opera_chartboostID, opera_chartboostAppSignature, moreGamesPage_opera, rateGameLink_opera;
    public string samsung_chartboostID, samsung_chartboostAppSignature, moreGamesPage_samsung, rateGameLink_samsung;
    public string mobango_chartboostID, mobango_chartboostAppSignature, moreGamesPage_mobango, rateGameLink_mobango;

    public virtual void Awake()
    {
        PlayerPrefs.SetString("appstore", appstore.ToString());
        foreach (var field in GetType().GetFields())
        {
            if (field.FieldType == typeof(string))
            {
                PlayerPrefs.SetString(field.Name, (string) field.GetValue(this));
            }
        }
    }

}
