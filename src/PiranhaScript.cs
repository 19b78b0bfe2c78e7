/*
 * Plays a splash sequence only on the first load of this scene in an app run, because the static
 * flag keeps its value across scene reloads. The sequence fades the logo and background in, may
 * show an interstitial, fades them out, then hides the splash and enables the menu sound object.
 * Later loads go straight to that final state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PiranhaScript : MonoBehaviour 
{
	public Image Logo;
	public GameObject BG;

	public GameObject ParentObject;
	public GameObject BGMainMenuSound;
	private static  bool GameStart  = true;
	// Use this for initialization
	void Awake () 
	{
		
		if (GameStart) {
			GameStart=false;
			// A zero duration makes the logo transparent at once, so the coroutine can fade it in.
			Logo.GetComponent<Image>().CrossFadeAlpha(0,0,false);
			StartCoroutine(StartAnim());
		} else {
			ParentObject.SetActive(false);
			BGMainMenuSound.SetActive(true);
		}
		
	}

	IEnumerator StartAnim()
	{
		yield return new WaitForSeconds(1f);
		Logo.transform.localPosition = Vector3.zero;
		Logo.GetComponent<Image>().CrossFadeAlpha(1,3f,false);
		BG.GetComponent<Image>().CrossFadeAlpha(1,3f,false);
		yield return new WaitForSeconds(5f);
		// The interstitial is shown only when ShowAds is 0, which is also the value used when the
		// key is missing.
		if (PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			if(ConsoliAds.Instance)
			{
				ConsoliAds.Instance.ShowInterstitial (6);
			}
		}

		Logo.GetComponent<Image>().CrossFadeAlpha(0,2,false);
		BG.GetComponent<Image>().CrossFadeAlpha(0,2,false);
		yield return new WaitForSeconds(2f);
		ParentObject.SetActive(false);
		BGMainMenuSound.SetActive(true);
	}

}
