/*
 * Drains fuel once per second while the vehicle moves and shows it on a UI slider. A coroutine
 * started in Start loops without end. Each pass checks for an empty tank, blinks the petrol icon
 * with a warning sound at 20 or below, and then takes off multiplierFeul times speed when speed is
 * at least 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomFeulScript : MonoBehaviour
{

    public float feul = 100;
    public float multiplierFeul;
    public Slider feulSlider;

    GasMotor vehicleEngine;

    private Rigidbody vehicle;
    private float magnitudeSpeed;
    // Use this for initialization
    void Start()
    {
        vehicleEngine = gameObject.GetComponentInChildren<GasMotor>();
        vehicle = gameObject.GetComponent<Rigidbody>();
        if (feulSlider == null)
        {
            feulSlider = GameObject.Find("UI/Feul").gameObject.GetComponent<Slider>();
        }
        feulSlider.maxValue = 100f;
        feulSlider.value = feul;

        StartCoroutine("startFeulCalculation");
    }


    IEnumerator startFeulCalculation()
    {
        while(true)
        {
            if (feul <= 0)
            {
                vehicleEngine.power = 0;
                gameObject.GetComponent<AudioSource>().enabled = false;
                Debug.Log("Vehicle is out of feul");
                GameObject.Find("GameManager").GetComponent<GameManager>().FeulDepleted();
                StopCoroutine("startFeulCalculation");
            }

            if (feul <= 20)
            {
                // Flipping the icon's active state on each one-second tick makes it blink.
                feulSlider.transform.Find("PetrolLogo").gameObject.SetActive(!feulSlider.transform.Find("PetrolLogo").gameObject.activeInHierarchy);
                AudioClip clip = Resources.Load<AudioClip>("Audio/PetrolLow");
                gameObject.GetComponent<AudioSource>().PlayOneShot(clip);
            } else {
                feulSlider.transform.Find("PetrolLogo").gameObject.SetActive(true);
            }
            magnitudeSpeed = vehicle.velocity.magnitude;
            if (Mathf.Abs(magnitudeSpeed) >= 4f)
            {
                // With multiplierFeul at 0.1, driving at 10 units per second costs 1 fuel per
                // second, so a full tank lasts 100 seconds.
                feul -= multiplierFeul * Mathf.Abs(magnitudeSpeed);
                feulSlider.value = feul;
                

            }
            else
            {
                feulSlider.value = feul;
            }
           
            yield return new WaitForSeconds(1f);

        }
    }

}
