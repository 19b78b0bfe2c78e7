/*
 * Runs the main menu and level-select screens. On start it restores the unlocked-level count,
 * graphics setting and last chosen level from PlayerPrefs, plays entry animations and may show
 * interstitial and banner ads. Button handlers play a click sound, start coroutines that swap
 * panels with timed waits, log analytics events and open external pages. Loading a level stores
 * its number and then loads build scene 1 after a delay. Ads are requested only while the ShowAds
 * pref is 0 and an ad instance exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;

public class MainMenuController : MonoBehaviour
{

    /// <summary>
    /// Count of playable levels taken from the start of allLevels, read from the LevelsUnlocked
    /// pref with a default of 1.
    /// </summary>
    public int LevelsUnlocked;
    public AudioClip Button_Sound;
    public GameObject[] MMItems;
    public GameObject MMPanel;
    public GameObject[] LSItems;
    public GameObject LSPanel;
    public GameObject FadePanel;
    public GameObject[] allLevels;
    public GameObject rateUsPanel;
    public GameObject loading;
    public GameObject NG_Splash;

    public GameObject SettingsPanel;
    public Button lowQ;
    public Button highQ;
    /// <summary>
    /// 1 means high quality and 0 means low; any other value selects neither button state.
    /// </summary>
    public int graphicsQuality;
    public GameObject menuCam;

    public static bool selectionshow = false;
    [SerializeField]
    public int numberOfTimes;
    // Use this for initialization
    void Start()
    {
        // Resets the time scale to 1 so the WaitForSeconds delays below progress, since they stall
        // at a time scale of 0.
        Time.timeScale = 1;
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);
        numberOfTimes = PlayerPrefs.GetInt("NUMBER", 0);

        // Applying the stored choice also writes it back and sets which quality button is
        // disabled.
        if (graphicsQuality == 1)
        {
            HighQ();
        }
        else if (graphicsQuality == 0)
        {
            LowQ();
        }

        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        for (int i = 0; i < MMItems.Length; i++)
        {
            // Each item's PlayAnim runs after that item's own delay, which staggers the entry
            // animation.
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        LevelCheck();

        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            if (ConsoliAds.Instance)
            {
                ConsoliAds.Instance.ShowInterstitial(0);
                ConsoliAds.Instance.ShowBanner(1);
            }
        }
    }
    #region ///Button functions///
    public void LevelCheck()
    {
        // Indexes allLevels up to LevelsUnlocked - 1, so the stored count must not exceed
        // allLevels.Length. Each level also needs a FilledStars child with one star child per
        // earned star.
        for (int i = 0; i < LevelsUnlocked; i++)
        {
            allLevels[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
            Transform FilledStars = allLevels[i].transform.Find("FilledStars");
            // Turns on the first N star children, where N is the saved star count for level i+1;
            // for example, Level3Stars = 2 lights children 0 and 1 of the third level. Stars are
            // never turned off here.
            for (int j = 0; j <= PlayerPrefs.GetInt("Level" + (i + 1) + "Stars", 0) - 1; j++)
            {
                FilledStars.GetChild(j).gameObject.SetActive(true);
            }
        }
    }
    public void PlayButton()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("MMToLS");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents","Level"+UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex.ToString(),": PlayClicked");
    }
    public void More()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex.ToString(), ": MoreAppsClicked");
    }
    public void Rate()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        // Records the rating choice before the store page opens.
        PlayerPrefs.SetInt("RATED", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex.ToString(), ": RateUsClicked");
    }
    public void PrivacyPolicy()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("http://studio.example/privacy.html");
    }

    IEnumerator CallAdLoadingScene1()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0 && ConsoliAds.Instance)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
    }
    /// <summary>
    /// Timeline: the menu items replay their animation, and after 1 s the loading screen replaces
    /// the menu while an interstitial is requested 1 s later. After 4 more seconds the level-select
    /// panel appears and animates in.
    /// </summary>
    public IEnumerator MMToLS()
    {
        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(CallAdLoadingScene1());
        loading.SetActive(true);
        MMPanel.SetActive(false);
        yield return new WaitForSeconds(3f);
        yield return new WaitForSeconds(1f);
        LSPanel.SetActive(true);
        loading.SetActive(false);
        for (int i = 0; i < LSItems.Length; i++)
        {
            LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
        }
    }
    public void BackToMM()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("LSToMM");
    }
    public IEnumerator LSToMM()
    {
        for (int i = 0; i < LSItems.Length; i++)
        {
            LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        LSPanel.SetActive(false);
        MMPanel.SetActive(true);
        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
    public void LoadLevel(int levelno)
    {
        // The interstitial is requested and the banner hidden before the delayed scene load
        // starts.
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0 && ConsoliAds.Instance)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
            ConsoliAds.Instance.HideBanner();
        }
        StartCoroutine("LoadingLevel", levelno);
    }
    public IEnumerator LoadingLevel(int levelno)
    {
        // The chosen level reaches the next scene only through the NUMBER pref, and the scene
        // loaded is always build index 1.
        PlayerPrefs.SetInt("NUMBER", levelno);
        // Toggled twice, one second apart, around hiding the menu panels.
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        LSPanel.SetActive(false);
        MMPanel.SetActive(false);
        loading.SetActive(true);
        // The loading screen stays up for 10 s before the scene switch.
        yield return new WaitForSeconds(10f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
    public void Settings()
    {
        SettingsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
    public void LowQ()
    {
        // Stores 0 and disables the low button while enabling the high one; no engine quality
        // level is changed here.
        PlayerPrefs.SetInt("Graphics", 0);
        lowQ.interactable = false;
        highQ.interactable = true;
    }
    public void HighQ()
    {
        PlayerPrefs.SetInt("Graphics", 1);
        lowQ.interactable = true;
        highQ.interactable = false;
    }

    public void RewardComplete()
    {
        //Call Reward Completed and give reward....
        if (LevelsUnlocked < allLevels.Length)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked", 1) + 1);
            LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
            LevelCheck();
            FirebaseAnalytics.LogEvent("ShowReward", "RewardGive", "RewardComplete");
        }
    }
    public void UnlockedAllLevels()
    {
        // Unlocks every level by storing the full count, then refreshes the buttons.
        PlayerPrefs.SetInt("LevelsUnlocked", allLevels.Length);
        LevelsUnlocked = allLevels.Length;
        LevelCheck();
    }
    #endregion
}
