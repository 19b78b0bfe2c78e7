/*
 * Refuels an oil truck that drives into this trigger. The truck is slowed and then frozen for a
 * few seconds while a pouring sound plays. Its fuel is then reset to 5 and raised in small timed
 * steps until it reaches 99 or more, while a UI fuel slider tracks it. The in-game UI is hidden
 * during filling and restored once the slider's shrink tween finishes, which also clears the flag
 * that blocks a second refill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RefillFeul : MonoBehaviour
{
    private UIController uicontroller;
    /// <summary>
    /// True from trigger entry until the closing tween finishes.
    /// </summary>
    private bool isFilling;

    private void OnTriggerEnter(Collider coll)
    {
        Debug.Log("Collison");
        // Only trucks below 100 fuel start a refill, one at a time; the truck root must carry CustomFeulScript.
        if (!isFilling && coll.CompareTag("OilTruck") && coll.gameObject.transform.root.GetComponent<CustomFeulScript>().feul < 100f)
        {
            isFilling = true;
            Debug.Log("Sahi collison detected");
            StartCoroutine(FillFeul(coll.gameObject.transform.root.gameObject));
        }
    }

    // Use this for initialization
    void Start()
    {
    }


    private void EnableFuelFilling()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().Truck.GetComponent<CustomFeulScript>().feul = 5f;
        GameObject.Find("GameManager").GetComponent<GameManager>().Truck.GetComponent<CustomFeulScript>().feulSlider
            .GetComponent<TweenPosition>().PlayForward();
        GameObject.Find("GameManager").GetComponent<GameManager>().Truck.GetComponent<CustomFeulScript>().feulSlider
            .GetComponent<TweenScale>().PlayForward();
        StartCoroutine(FuelFilling(GameObject.Find("GameManager").GetComponent<GameManager>().Truck));
    }

    IEnumerator FillFeul(GameObject playerCar)
    {
        // The truck's drag is saved here and restored after the freeze.
        float drag = playerCar.GetComponent<Rigidbody>().drag;
        playerCar.GetComponent<Rigidbody>().drag = 3f;
        AudioClip Petrol = Resources.Load("Audio/LiquidFlowing") as AudioClip;
        GameObject.Find("GameManager").gameObject.GetComponent<AudioSource>().PlayOneShot(Petrol);
        // The truck gets 1.5 s of heavy drag to slow it, then all constraints freeze it for 3 s.
        yield return new WaitForSeconds(1.5f);

        playerCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        yield return new WaitForSeconds(3f);

        playerCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        playerCar.GetComponent<Rigidbody>().drag = drag;
        uicontroller.fuelToview.SetActive(true);
        // Fuel restarts at 5 whatever level the truck arrived with.
        playerCar.GetComponent<CustomFeulScript>().feul = 5f;
        uicontroller.fuelToview.GetComponent<TweenPosition>().PlayForward();
        uicontroller.fuelToview.GetComponent<TweenScale>().PlayForward();
        uicontroller.InGameUI.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        uicontroller.fuelToview.GetComponent<UnityEngine.UI.Slider>().value = 5f;
        StartCoroutine(FuelFilling(playerCar));
    }

    void OnEnable()
    {
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }

    /// <summary>
    /// Each step waits 0.02 s and adds 0.51 by starting a fresh coroutine. From 5 it takes 185
    /// steps and ends at 99.35, which is at least about 3.7 s.
    /// </summary>
    IEnumerator FuelFilling(GameObject truck)
    {
        yield return new WaitForSeconds(0.02f);
        truck.GetComponent<CustomFeulScript>().feul = truck.GetComponent<CustomFeulScript>().feul + 0.51f;
        uicontroller.fuelToview.GetComponent<UnityEngine.UI.Slider>().value = truck.GetComponent<CustomFeulScript>().feul;
        if (truck.GetComponent<CustomFeulScript>().feul < 99f)
        {
            StartCoroutine(FuelFilling(truck));
        }
        else
        {
            uicontroller.fuelToview.GetComponent<TweenPosition>().PlayReverse();
            uicontroller.fuelToview.GetComponent<TweenScale>().PlayReverse();
            // The true argument makes the callback one-shot, so each refill adds one listener that
            // runs once.
            EventDelegate.Add(uicontroller.fuelToview.GetComponent<TweenScale>().onFinished, AfterAnimationCompleted, true);
            // Level 7 also shows a hint and activates the final radar target.
            if (uicontroller.levelNumber == 7)
            {
                uicontroller.EnableTopHint("Great! Follow the map to manager Waiting for you.");
                uicontroller.radarPrefabFinal.SetActive(true);
            }
        }
    }

    void AfterAnimationCompleted()
    {
        isFilling = false;
        uicontroller.fuelToview.SetActive(false);
        uicontroller.InGameUI.SetActive(true);
    }
}
