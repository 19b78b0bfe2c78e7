/*
 * Waits until the end of the first frame, then calls OpenCloseObjectAnimation on the assigned
 * EasyTween.
 */
using UnityEngine;
using System.Collections;

public class ActivateOnEnable : MonoBehaviour {
    public EasyTween EasyTweenStart;
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        EasyTweenStart.OpenCloseObjectAnimation();
    }
}
