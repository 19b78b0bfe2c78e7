/*
 * Runs the startup splash and hands off to the main menu. Start restores normal time scale, sets a
 * fixed 1024x576 fullscreen resolution and plays the fade. It then either runs ShowMainMenu plus a
 * delayed interstitial, or, when MainMenuController.selectionshow is set, skips the splash and
 * opens LSPanel directly. The static mIsFirstTime flag means the long disclaimer sequence plays
 * only on the first pass in a process. Each path ends by showing the menu, deactivating this
 * object and enabling the main menu camera's audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loading : MonoBehaviour
{
    public GameObject Mainmenu;
    public GameObject fadePanel;
    public GameObject disclaimer;
    public GameObject backButton;

    /// <summary>
    /// Static, so it survives scene reloads for the life of the process; only ShowMainMenu's
    /// first-time branch clears it.
    /// </summary>
    static bool mIsFirstTime = true;
    // Start is called before the first frame update
    void Start()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 left over from a paused game would
        // stall the coroutines below.
        Time.timeScale = 1f;
        Screen.SetResolution(1024, 576, true);

        fadePanel.GetComponent<PlayUIAnim>().PlayAnim();

        if (!MainMenuController.selectionshow)
        {
            StartCoroutine(ShowMainMenu());

            StartCoroutine(loadad());
        }
        else
        {
            if (GameObject.Find("MainMenuCamera"))
            {
                GameObject.Find("MainMenuCamera").gameObject.GetComponent<AudioSource>().Play();
                GameObject.Find("MainMenuCamera").gameObject.GetComponent<AudioListener>().enabled = true;
            }
            disclaimer.SetActive(false);
            fadePanel.SetActive(false);
            this.gameObject.SetActive(false);
            Mainmenu.SetActive(true);
            backButton.SetActive(false);
            Mainmenu.GetComponent<MainMenuController>().LSPanel.SetActive(true);
            Mainmenu.GetComponent<MainMenuController>().MMPanel.SetActive(false);
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
        }
    }

    IEnumerator loadad()
    {
        // A missing ShowAds key reads as 0, so the interstitial shows by default after 3 seconds.
        yield return new WaitForSeconds(3f);


        if (PlayerPrefs.GetInt("ShowAds", 0) == 0 && ConsoliAds.Instance)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
        }
    }

    IEnumerator ShowMainMenu()
    {
        Debug.Log(mIsFirstTime);
        if (mIsFirstTime)
        {
            // The first run totals 5+1+4+2 = 12 seconds before the menu appears, with the
            // disclaimer hidden at 6 seconds.
            yield return new WaitForSeconds(5f);
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            yield return new WaitForSeconds(1f);
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            disclaimer.SetActive(false);
            yield return new WaitForSeconds(4f);
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            yield return new WaitForSeconds(2f);
            Mainmenu.GetComponent<MainMenuController>().MMPanel.SetActive(true);
            Mainmenu.SetActive(true);
            gameObject.SetActive(false);
            if (GameObject.Find("MainMenuCamera"))
            {
                GameObject.Find("MainMenuCamera").gameObject.GetComponent<AudioListener>().enabled = true;
                GameObject.Find("MainMenuCamera").gameObject.GetComponent<AudioSource>().Play();
            }
            mIsFirstTime = false;
        }
        else
        {
            // Later runs hide the disclaimer at once and wait only 2 seconds.
            disclaimer.SetActive(false);
            fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
            yield return new WaitForSeconds(2f);
            Mainmenu.GetComponent<MainMenuController>().MMPanel.SetActive(true);
            Mainmenu.SetActive(true);
            gameObject.SetActive(false);
            if (GameObject.Find("MainMenuCamera"))
            {
                GameObject.Find("MainMenuCamera").gameObject.GetComponent<AudioListener>().enabled = true;
                GameObject.Find("MainMenuCamera").gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }

}
