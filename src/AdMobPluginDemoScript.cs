/*
 * Resolves the player's country code and turns on a bottom banner ad when that code appears in
 * countryCodesForAd. Start restores the last saved code from PlayerPrefs, falling back to "EN",
 * then initialises the ad SDK and starts a coroutine that polls a geolocation service until it
 * parses a country code. A successful lookup saves the code, raises CountryChangedEvent, triggers
 * a news check and may call TurnOnAd. Other code reads CountryCode, GeoCodeObtained and IsCheater
 * through the static members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CustomDataTypes;
using UnityEngine;
using Facebook;
using ServerActions;


public class AdMobPluginDemoScript : MonoBehaviour
{
    #region FIELDS

    private const float AD_WIDTH = .4f; // to make ad 40% width of screen

    public string admobToken = "YOUR_ADMOB_TOKEN";

    /// <summary>
    /// Reset to false when each lookup starts and set true only after a non-empty code is parsed;
    /// the coroutine's loop ends when it becomes true.
    /// </summary>
    public static bool GeoCodeObtained;
    private static string countryCode = "EN";

    public static bool IsCheater { get; private set; }

    public static string CountryCode
    {
        get { return countryCode; }

        private set { countryCode = value; }
    }

    /// <summary>
    /// Country codes where ADS must appear by default
    /// </summary>
    public List<string> countryCodesForAd;

    /// <summary>
    /// Event for observing changing
    /// </summary>
    public static event Action<string> CountryChangedEvent;

    #endregion FIELDS

    public static AdMobPluginDemoScript Instance { get; private set; }
    private void Awake()
    {
        Instance = this;
    }

    #region METHODS

    public void Start()
    {
        // Gives consumers a code before the network lookup finishes; the empty check also catches
        // an empty string stored by an earlier session.
        CountryCode = PlayerPrefs.GetString("LastCountryCode", "EN");
        if (String.IsNullOrEmpty(CountryCode)) CountryCode = "EN";


        AdsSdk.instance.sdk.Init();
        StartCoroutine(getGeoCodes());
    }


    /// <summary>
    /// Each pass sends one request and waits for it. A request error, an empty body or an empty
    /// countryCode field leads to a three-second pause and another try. There is no retry limit, so
    /// the lookup keeps polling for as long as the coroutine runs.
    /// </summary>
    public IEnumerator getGeoCodes()
    {
        GeoCodeObtained = false;


        do
        {
            WWW www = new WWW("http://ip-api.com/json");

            // wait for finish
            yield return www;
            Debug.Log(www.error + " " + www.text);

            // set our geocode as default
            if (String.IsNullOrEmpty(www.error))
            {
                if (!String.IsNullOrEmpty(www.text))
                {
                    // process data
                    string cc = processJson(www.text).ToUpper();


                    if (!String.IsNullOrEmpty(cc))
                    {
                        CountryCode = cc;
                        GeoCodeObtained = true;

                        PlayerPrefs.SetString("LastCountryCode", CountryCode);
                        if (CountryChangedEvent != null)
                            CountryChangedEvent(CountryCode);

                        ServerActions.ServerActions.NewsCheck(String.Empty);


                        // List.Contains is case-sensitive, so entries in countryCodesForAd must be
                        // upper case to match.
                        if (countryCodesForAd.Contains(CountryCode))
                        {
                            TurnOnAd();
                        }

                        // Ends the coroutine straight after a success, so the three-second wait is
                        // skipped.
                        yield break;
                    }
                }
            }

            yield return new WaitForSeconds(3f);
        } while (!GeoCodeObtained);
    }

    private string processJson(string data)
    {
        if (String.IsNullOrEmpty(data))
            return String.Empty;

        JSON json = new JSON();
        json.serialized = data.Trim();

        return json.ToString("countryCode");
    }

    /// <summary>
    /// Maps the system language to one of three strings. Several East and Southeast Asian languages
    /// give "CH", a long list of mostly European languages gives "RU", and Unknown or any unlisted
    /// language, English included, gives "US".
    /// </summary>
    public static string GetDeviceLocale()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.Indonesian:
            case SystemLanguage.Japanese:
            case SystemLanguage.Korean:
            case SystemLanguage.Thai:
            case SystemLanguage.Vietnamese:

                return "CH";

            case SystemLanguage.Afrikaans:
            case SystemLanguage.Arabic:
            case SystemLanguage.Basque:
            case SystemLanguage.Belarusian:
            case SystemLanguage.Bulgarian:
            case SystemLanguage.Catalan:
            case SystemLanguage.Czech:
            case SystemLanguage.Danish:
            case SystemLanguage.Dutch:
            case SystemLanguage.Estonian:
            case SystemLanguage.Faroese:
            case SystemLanguage.Finnish:
            case SystemLanguage.French:
            case SystemLanguage.German:
            case SystemLanguage.Greek:
            case SystemLanguage.Hebrew:
            case SystemLanguage.Hugarian:
            case SystemLanguage.Icelandic:
            case SystemLanguage.Italian:
            case SystemLanguage.Latvian:
            case SystemLanguage.Lithuanian:
            case SystemLanguage.Norwegian:
            case SystemLanguage.Polish:
            case SystemLanguage.Portuguese:
            case SystemLanguage.Romanian:
            case SystemLanguage.Russian:
            case SystemLanguage.SerboCroatian:
            case SystemLanguage.Slovak:
            case SystemLanguage.Slovenian:
            case SystemLanguage.Spanish:
            case SystemLanguage.Swedish:
            case SystemLanguage.Turkish:
            case SystemLanguage.Ukrainian:

                return "RU";

            case SystemLanguage.Unknown:
            default:
                return "US";
        }
    }


    /// <summary>
    /// IsCheater is set before the banner is requested, so it stays true even if the banner later
    /// fails to load.
    /// </summary>
    private void TurnOnAd()
    {
        IsCheater = true;
        AdsSdk.instance.sdk.ShowBottomBanner("YOUR_BANNER_AD_UNIT_ID", AD_WIDTH, true);
    }

    private void OnLevelWasLoaded(int level)
    {
        if (!IsCheater)
            return;
    }

    #endregion METHODS
}
