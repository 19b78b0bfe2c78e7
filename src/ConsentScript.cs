/*
 * Runs a consent dialog and sets up ads and analytics from PlayerPrefs flags. "showConsent" stays
 * 0 until the user answers, and "setConsent" stores yes as 1 and no as 0. At start the game is
 * paused while an answer is pending. Once an answer is stored, ads are initialized from it;
 * otherwise the dialog buttons store the answer, resume time and initialize ads. A
 * "Coming_From_OtherScene" value of 1 skips the dialog and ad setup for that one start and is then
 * cleared.
 */
using Firebase.Analytics;
using GameAnalyticsSDK;
using UnityEngine;

public class ConsentScript : MonoBehaviour
{
    public string PrivacyLink;
    public GameObject dialog;

    void Start()
    {
        if(showConsent())
        {
            // Time stays stopped until Yes, No or Decline sets it back to 1.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        Debug.Log(PlayerPrefs.GetInt("Coming_From_OtherScene"));
        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 0)
        {
            Debug.Log(PlayerPrefs.GetInt("Coming_From_OtherScene", 0));
            dialog.SetActive(showConsent());
            // Ads are initialized here only when an answer is already stored; a first-time user
            // reaches initialization through the dialog buttons instead.
            if (!showConsent())
            {
                if (PlayerPrefs.GetInt("setConsent", 0) == 1)
                {

                    ConsoliAds.Instance.initialize(true);
                    Debug.Log("Consent Given as True");
                }
                else
                {

                    ConsoliAds.Instance.initialize(false);
                    Debug.Log("Consent Given as False");
                }
            }
            Debug.Log("Initailizing start called...");
        }

        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 1)
        {
            PlayerPrefs.SetInt("Coming_From_OtherScene", 0);
        }
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        GameAnalytics.Initialize();
    }

    public void openPrivacyPolicy()
    {
        // Opening the policy counts as answered, so the dialog won't appear automatically on later
        // starts, while setConsent keeps its earlier value.
        PlayerPrefs.SetInt("showConsent", 1);
        Application.OpenURL(PrivacyLink);
    }

    /***
     * Second Time/If the user wants to give consent then he can do this
     */
    public void ShowConsentDialog()
    {
        dialog.SetActive(true);
    }

    public void Yes()
    {
        dialog.SetActive(false);
        PlayerPrefs.SetInt("showConsent", 1);
        PlayerPrefs.SetInt("setConsent", 1);
        Time.timeScale = 1;
        Debug.Log("Consent: Yes pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
        ConsoliAds.Instance.initialize(true);
        Firebase.Analytics.FirebaseAnalytics.LogEvent( "UserConsent","YesClicked","ConsentScript");
    } 
    public void No()
    {
        dialog.SetActive(false);
        PlayerPrefs.SetInt("showConsent", 1);
        PlayerPrefs.SetInt("setConsent", 0);
        Debug.Log("Consent: No pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
        Time.timeScale = 1;
        ConsoliAds.Instance.initialize(false);
        Debug.Log("Enabling data collection.");
        Firebase.Analytics.FirebaseAnalytics.LogEvent("UserConsent", "NoClicked", "ConsentScript");
    }
    public void Decline()
    {
        dialog.SetActive(false);
        // Unlike No, this leaves showConsent at 0, so the dialog appears again at the next start.
        PlayerPrefs.SetInt("setConsent", 0);
        Debug.Log("Consent: Decline pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
        Time.timeScale = 1;
        ConsoliAds.Instance.initialize(false);
    }


    public static bool showConsent()
    {
        if (PlayerPrefs.GetInt("showConsent", 0) == 0) {
            return true;
        }
        else
        {
            return false;
        }
    }


    public static bool getuserconsent()
    {
        // A user who never answered reads as 0, so consent counts as not given.
        if (PlayerPrefs.GetInt("setConsent", 0) == 0) {
            return false;
        }
        else
        {
            return true;
        }
    }

    void OnApplicationQuit()
	{
        //reset the comingfromotherscene 
        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 1)
        {
            PlayerPrefs.SetInt("Coming_From_OtherScene", 0);
        }
    }
}
