/*
 * Drives the main menu scene through its start-up and buttons, moving time forward with Host.Frame
 * and Host.Run and checking objects found by name, PlayerPrefs keys and the recorded ad and
 * analytics calls. The tests cover the splash, the consent dialog, the timed loading screens,
 * level selection, settings, links, rewards, the loading bar and two small UI scripts. Many tests
 * reload scene 0 with SceneManager.LoadScene to see what a second start does with the state the
 * first one stored. Times are checked just before and just after each expected moment, so a
 * changed delay fails the test.
 */
using System.Linq;
using Firebase.Analytics;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Looked up by name on each use, so after a scene reload it returns the new scene's
    /// ConsentScript.
    /// </summary>
    static ConsentScript Consent => Find("Consent").GetComponent<ConsentScript>();

    /// <summary>The menu as a level leaves it: the level selection open and the menu started.</summary>
    static MainMenuController LevelSelection()
    {
        // selectionshow is static, so it must be set before Menu() starts the scene; one frame
        // then runs before the controller is returned, so callers see the state after that frame.
        MainMenuController.selectionshow = true;
        Menu();
        Host.Frame();
        return MenuController;
    }

    [Fact]
    public void Splash_FirstLoadFadesLogoAndShowsAd_LaterLoadsGoStraightToMusic()
    {
        // First-load timeline: logo alpha is 0 at start and 1 by 1.1 s, interstitial 6 is
        // requested by 6.1 s while the splash is still up, and by 8.1 s the splash is gone and the
        // menu music is on.
        Menu();
        Assert.Equal(0f, Find("Logo").GetComponent<Image>().alpha);
        Host.Run(1.1f);
        Assert.Equal(1f, Find("Logo").GetComponent<Image>().alpha);
        Host.Run(5);
        Assert.Contains(6, ConsoliAds.Instance.interstitials);
        Assert.True(Find("Splash").activeSelf);
        Host.Run(2);
        Assert.False(Find("Splash").activeSelf);
        Assert.True(Find("BGMainMenuSound").activeSelf);

        // A second load in the same run skips the splash, and the music is already active.
        SceneManager.LoadScene(0);
        Assert.False(Find("Splash").activeSelf);
        Assert.True(Find("BGMainMenuSound").activeSelf);
    }

    [Fact]
    public void Splash_NoAdWhenAdsAreOff()
    {
        // ShowAds set to 1 stops the splash interstitial, and after 9 s the music still starts as
        // usual.
        PlayerPrefs.SetInt("ShowAds", 1);
        Menu();
        Host.Run(9);
        Assert.DoesNotContain(6, ConsoliAds.Instance.interstitials);
        Assert.True(Find("BGMainMenuSound").activeSelf);
    }

    [Fact]
    public void Consent_FirstStartPausesUntilYes()
    {
        // With no answer given, the dialog is up and time is paused at scale 0. The ad library is
        // not initialised yet, while analytics collection is on and GameAnalytics has been
        // initialised once.
        Menu(answered: false);
        Assert.True(Find("ConsentDialog").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(ConsoliAds.Instance.initialized);
        Assert.True(FirebaseAnalytics.collectionEnabled);
        Assert.Equal(1, GameAnalytics.initializations);

        // Yes closes the dialog, resumes time, grants ad consent, stores setConsent = 1 and logs
        // the click event.
        Consent.Yes();
        Assert.False(Find("ConsentDialog").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ConsoliAds.Instance.userConsent);
        Assert.Equal(1, PlayerPrefs.GetInt("setConsent"));
        Assert.Contains("UserConsent YesClicked ConsentScript", FirebaseAnalytics.events);
    }

    [Fact]
    public void Consent_NoIsRemembered_DeclineAsksAgain()
    {
        Menu(answered: false);
        // No resumes time and initialises ads without consent; the reload shows the answer is
        // kept, because the dialog stays hidden and consent stays false.
        Consent.No();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ConsoliAds.Instance.initialized);
        Assert.False(ConsoliAds.Instance.userConsent);
        Assert.Contains("UserConsent NoClicked ConsentScript", FirebaseAnalytics.events);
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.False(Find("ConsentDialog").activeSelf);
        Assert.True(ConsoliAds.Instance.initialized);
        Assert.False(ConsoliAds.Instance.userConsent);

        // Decline also resumes time without consent, but after a reload the dialog shows again, so
        // that choice is not kept.
        Host.Reset();
        Menu(answered: false);
        Consent.Decline();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ConsoliAds.Instance.userConsent);
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.True(Find("ConsentDialog").activeSelf);
    }

    [Fact]
    public void Consent_LaterStartUsesStoredChoice_ComingBackSkipsOnce()
    {
        // A stored setConsent of 1 skips the dialog and applies consent right away.
        PlayerPrefs.SetInt("setConsent", 1);
        Menu();
        Assert.False(Find("ConsentDialog").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ConsoliAds.Instance.userConsent);

        // With Coming_From_OtherScene at 1, that reload skips ad initialisation, clears the flag
        // to 0 and still initialises GameAnalytics a second time. The next reload, with the flag
        // now 0, initialises ads again.
        PlayerPrefs.SetInt("Coming_From_OtherScene", 1);
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.False(ConsoliAds.Instance.initialized);
        Assert.Equal(0, PlayerPrefs.GetInt("Coming_From_OtherScene"));
        Assert.Equal(2, GameAnalytics.initializations);
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.True(ConsoliAds.Instance.initialized);
    }

    [Fact]
    public void Consent_PrivacyPolicyCountsAsAnswered_DialogCanBeReopened()
    {
        Menu(answered: false);
        // Opening the privacy policy and then reopening the dialog is enough for the next load to
        // skip the dialog with time running.
        Consent.openPrivacyPolicy();
        Assert.Equal("http://studio.example/privacy.html", Application.lastURL);
        Consent.ShowConsentDialog();
        Assert.True(Find("ConsentDialog").activeSelf);
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.False(Find("ConsentDialog").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Loading_FirstRunShowsDisclaimerFor12Seconds_LaterRunsFor2()
    {
        // First run: the disclaimer shows, interstitial 0 is requested by 3.1 s, and the main menu
        // stays off until a point between 11.9 and 12.1 s, when the loading screen goes away.
        Menu();
        Assert.True(Find("Disclaimer").activeInHierarchy);
        Host.Run(3.1f);
        Assert.Contains(0, ConsoliAds.Instance.interstitials);
        Host.Run(8.8f);
        Assert.False(Find("MainMenu").activeSelf);
        Host.Run(0.2f);
        Assert.True(Find("MainMenu").activeSelf);
        Assert.True(Find("MMPanel").activeSelf);
        Assert.False(Find("Loading").activeSelf);

        // Later loads reach the main menu between 1.9 and 2.1 s.
        SceneManager.LoadScene(0);
        Host.Run(1.9f);
        Assert.False(Find("MainMenu").activeSelf);
        Host.Run(0.2f);
        Assert.True(Find("MainMenu").activeSelf);
    }

    [Fact]
    public void Loading_SelectionShowOpensLevelSelectionAtOnce_NoAdWhenAdsAreOff()
    {
        // With selectionshow set, the level selection panel is up at once with no loading screen,
        // and ShowAds = 1 keeps all interstitials away for 4 s.
        MainMenuController.selectionshow = true;
        PlayerPrefs.SetInt("ShowAds", 1);
        Menu();
        Assert.True(Find("LSPanel").activeInHierarchy);
        Assert.False(Find("MMPanel").activeSelf);
        Assert.False(Find("Loading").activeSelf);
        Assert.True(Find("MainMenuCamera").GetComponent<AudioListener>().enabled);
        Host.Run(4);
        Assert.Empty(ConsoliAds.Instance.interstitials);
    }

    [Fact]
    public void MainMenu_StartShowsUnlockedLevelsStarsQualityAndAnimations()
    {
        // Three unlocked levels, two stars on level 2 and Graphics 0 set up the button, star and
        // quality state checked below.
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        PlayerPrefs.SetInt("Level2Stars", 2);
        PlayerPrefs.SetInt("Graphics", 0);
        var menu = LevelSelection();
        // Only the first LevelsUnlocked buttons can be pressed: with 3, indexes 0 to 2 are on and
        // index 3 is off.
        Assert.Equal(new[] { true, true, true, false }, menu.allLevels.Take(4).Select(l => l.GetComponent<Button>().interactable));
        // allLevels is zero-based, so index 1 is level 2; its first two FilledStars children are
        // active for Level2Stars = 2.
        var stars = menu.allLevels[1].transform.Find("FilledStars");
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => stars.GetChild(i).gameObject.activeSelf));
        // The button for the current quality is locked: Graphics 0 disables lowQ and leaves highQ
        // usable.
        Assert.False(menu.lowQ.interactable);
        Assert.True(menu.highQ.interactable);
        // The menu item tweens open over time: the fourth is still closed just after start, and
        // all are open by 0.4 s.
        Assert.False(menu.MMItems[3].GetComponent<EasyTween>().IsOpen);
        Host.Run(0.4f);
        Assert.All(menu.MMItems, item => Assert.True(item.GetComponent<EasyTween>().IsOpen));
        // Interstitial 0 is the latest request, and the banner is showing.
        Assert.Equal(0, ConsoliAds.Instance.interstitials.Last());
        Assert.True(ConsoliAds.Instance.bannerShown);
    }

    [Fact]
    public void PlayShowsLoadingThenLevelSelection_BackReturnsToMainMenu()
    {
        var menu = LevelSelection();
        // BackToMM switches back to the main menu panel within 1.1 s.
        menu.BackToMM();
        Host.Run(1.1f);
        Assert.True(menu.MMPanel.activeSelf);
        Assert.False(menu.LSPanel.activeSelf);

        // PlayButton plays the button sound and shows the loading screen in place of the main menu
        // within 1.1 s, then shows the level selection about 4 s later.
        menu.PlayButton();
        Assert.Contains("Audio/Button", menu.GetComponent<AudioSource>().played);
        Host.Run(1.1f);
        Assert.True(menu.loading.activeSelf);
        Assert.False(menu.MMPanel.activeSelf);
        Host.Run(4);
        Assert.True(menu.LSPanel.activeSelf);
        Assert.False(menu.loading.activeSelf);
    }

    [Fact]
    public void LoadLevel_StoresTheLevelAndLoadsTheLevelSceneAfter11Seconds()
    {
        // LoadLevel stores the level in NUMBER and hides the banner; the switch to build index 1
        // happens between 10.9 and 11.1 s.
        LevelSelection().LoadLevel(4);
        Assert.Equal(4, PlayerPrefs.GetInt("NUMBER"));
        Assert.False(ConsoliAds.Instance.bannerShown);
        Host.Run(10.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Host.Frame();
        Assert.Equal(4, UI.levelNumber);
    }

    [Fact]
    public void SettingsTogglesPanel_QualityButtonsStoreAndLock()
    {
        var menu = LevelSelection();
        // Settings toggles the Options panel: the first call shows it and the second hides it.
        menu.Settings();
        Assert.True(Find("Options").activeSelf);
        menu.LowQ();
        // The default of 1 in GetInt proves LowQ wrote 0 rather than leaving the key unset. Each
        // quality button locks itself and unlocks the other one.
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics", 1));
        Assert.False(menu.lowQ.interactable);
        Assert.True(menu.highQ.interactable);
        menu.HighQ();
        Assert.Equal(1, PlayerPrefs.GetInt("Graphics"));
        Assert.False(menu.highQ.interactable);
        menu.Settings();
        Assert.False(Find("Options").activeSelf);
    }

    [Fact]
    public void Links_OpenTheirAddresses_RateIsStored()
    {
        var menu = LevelSelection();
        // More and Rate open store pages and PrivacyPolicy opens the policy page; Rate also stores
        // RATED = 1 and logs an analytics event.
        menu.More();
        Assert.StartsWith("https://play.google.com/store/apps/dev", Application.lastURL);
        menu.Rate();
        Assert.EndsWith("details?id=com.example.game", Application.lastURL);
        Assert.Equal(1, PlayerPrefs.GetInt("RATED"));
        Assert.Contains("MainMenuDesignEvents Level0 : RateUsClicked", FirebaseAnalytics.events);
        menu.PrivacyPolicy();
        Assert.Equal("http://studio.example/privacy.html", Application.lastURL);
    }

    [Fact]
    public void RewardUnlocksOneMoreLevelUpToTen_UnlockAllUnlocksEvery()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 9);
        var menu = LevelSelection();
        // From 9 unlocked, a reward raises the count to 10 and enables the button at index 9; a
        // second reward leaves it at 10, the cap.
        menu.RewardComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(menu.allLevels[9].GetComponent<Button>().interactable);
        Assert.Contains("ShowReward RewardGive RewardComplete", FirebaseAnalytics.events);
        menu.RewardComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));

        // Both the stored value and the controller's field are reset to 1 first, so
        // UnlockedAllLevels is seen to set 10 and enable every button from a low start.
        PlayerPrefs.SetInt("LevelsUnlocked", 1);
        menu.LevelsUnlocked = 1;
        menu.UnlockedAllLevels();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.All(menu.allLevels, l => Assert.True(l.GetComponent<Button>().interactable));
    }

    [Fact]
    public void LoadingBar_FillsByATenthEveryHundredthOfASecondTo99()
    {
        // The loading screen is built inactive with a 0 to 100 bar, so filling starts only when
        // the test activates it.
        Host.Build(() =>
        {
            var screen = Scenes.Make("LoadingScreen", null, false);
            screen.AddComponent<LoadingStartScript>();
            Scenes.Make("Bar", screen).AddComponent<Slider>().maxValue = 100;
        });
        var bar = Find("Bar").GetComponent<Slider>();
        Find("LoadingScreen").SetActive(true);
        // Ten steps of 0.01 s fill the bar to 1, which is 0.1 per step.
        Host.Run(0.1f, 0.01f);
        Assert.Equal(1f, bar.value, 3);
        // From 98.5, twenty more steps at that rate would add 2, but the bar stops between 99 and
        // 99.2, so the fill is held near 99.
        bar.value = 98.5f;
        Host.Run(0.2f, 0.01f);
        Assert.InRange(bar.value, 99f, 99.2f);
    }

    [Fact]
    public void ActivateOnEnable_OpensItsTweenOnceAfterTheFirstFrame()
    {
        // The tween opens only after the first frame, and turning the opener off and back on
        // leaves it open.
        var tween = Make<EasyTween>("Panel");
        var activate = Make<ActivateOnEnable>("Opener", a => a.EasyTweenStart = tween);
        Assert.False(tween.IsOpen);
        Host.Frame();
        Assert.True(tween.IsOpen);
        activate.gameObject.SetActive(false);
        activate.gameObject.SetActive(true);
        Host.Run(0.1f);
        Assert.True(tween.IsOpen);
    }

    [Fact]
    public void LevelDescription_ZoneShowsItsTextAndLeavingClearsIt()
    {
        // Entering the 2D trigger writes the zone's title and description into its texts, and
        // leaving clears both.
        var zone = Make<ChangeLevelDescription>("Zone", z =>
        {
            z.titleText = Scenes.Make("Title").AddComponent<Text>();
            z.descriptionText = Scenes.Make("Description").AddComponent<Text>();
            z.title = "Level 3";
            z.description = "To the playground";
        });
        var pointer = Scenes.Make("Pointer").AddComponent<Collider2D>();
        // SendMessage calls the trigger callbacks by name, so no physics step is needed.
        zone.gameObject.SendMessage("OnTriggerEnter2D", pointer);
        Assert.Equal("Level 3", zone.titleText.text);
        Assert.Equal("To the playground", zone.descriptionText.text);
        zone.gameObject.SendMessage("OnTriggerExit2D", pointer);
        Assert.Equal("", zone.titleText.text);
        Assert.Equal("", zone.descriptionText.text);
    }
}
