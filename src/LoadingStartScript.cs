/*
 * Animates a loading bar on every enable by adding 0.1 to the first child's Slider value every
 * 0.01 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingStartScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        StartCoroutine(LoadingAnim());
    }
    IEnumerator LoadingAnim()
    {
        yield return new WaitForSeconds(0.01f);
        transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value += 0.1f;
        // Each step starts the next only while the value is below 99.
        if (transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value < 99)
        {
            StartCoroutine(LoadingAnim());
        }
    }
}
