/*
 * Disables the attached UI button for noOfSeconds and then re-enables it, so the object must carry
 * a Button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HideForSecondsScript : MonoBehaviour
{
    public float noOfSeconds = 3.0f;
    
    public void HideObjectCaller()
    {
        // Each call starts its own timer, and earlier calls are not cancelled.
        StartCoroutine(HideObject());
    }

    IEnumerator HideObject()
    {
        gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
        yield return new WaitForSeconds(noOfSeconds);
        gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }
}
