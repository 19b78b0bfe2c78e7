/*
 * Tracks vehicle health from collisions with Environment-tagged objects and shows it on a UI
 * slider. Each such hit plays a crash sound. If the body moves at 3 or more units per second, the
 * hit also takes off health scaled by speed, and smoke particle objects turn on as health drops.
 * Once health is at or below zero, the next hit cuts engine power, silences audio and tells the
 * GameManager the vehicle is totalled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomCarDamageScript : MonoBehaviour
{

    public Slider healthSlider;
    public ParticleSystem smokeLightFront;
    public ParticleSystem smokeLightBack;
    public ParticleSystem smokeHeavyFront;

    GasMotor vehicleEngine;
    private Rigidbody vehicle;
    private float prevSpeed;
    private float magnitudeSpeed;

    public float carHealth = 100;
    // Use this for initialization
    void Start()
    {
        vehicleEngine = gameObject.GetComponentInChildren<GasMotor>();
        vehicle = GetComponent<Rigidbody>();
        if (healthSlider == null)
        {
            // The slider is looked up by path, trying the car UI path first and falling back to
            // the truck path.
            healthSlider = GameObject.Find("UI/AllGameUI/Controls/CarUI/VehicleDamage") != null ? GameObject.Find("UI/AllGameUI/Controls/CarUI/VehicleDamage").gameObject.GetComponent<Slider>() : GameObject.Find("UI/AllGameUI/Controls/CarUI/TruckStuff/VehicleDamage").gameObject.GetComponent<Slider>();
        }
        healthSlider.maxValue = 100f;
        healthSlider.value = carHealth;
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.collider.gameObject.CompareTag("Environment"))
        {
            gameObject.GetComponent<AudioSource>().volume = 0.1f;
            gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
            AudioClip clip = Resources.Load<AudioClip>("Audio/carhit");
            gameObject.GetComponent<AudioSource>().PlayOneShot(clip);
            gameObject.GetComponent<AudioSource>().volume = 1f;

            print("speed?" + Mathf.Abs(magnitudeSpeed));

            if (carHealth <= 0)
            {
                vehicleEngine.power = 0;
                gameObject.GetComponent<AudioSource>().enabled = false;
                GameObject.Find("GameManager").gameObject.GetComponent<GameManager>().VanTotalled();
                Debug.Log("Totaled!");
            }
            else
            {
                magnitudeSpeed = vehicle.velocity.magnitude;
                if (Mathf.Abs(magnitudeSpeed) >= 3f)
                {

                    // Damage is 30 to 50 percent of speed: at 10 units per second a hit removes 3
                    // to 5 health.
                    carHealth -= Random.Range(0.3f, 0.5f) * Mathf.Abs(magnitudeSpeed);

                    healthSlider.value = carHealth;
                }

            }

            // Light smoke shows between 20 and 45 and heavy smoke at 10 or below. Health above 10
            // up to 20, or 45 and above, leaves the smoke objects as they were.
            if (carHealth < 45f && carHealth > 20)
            {
                smokeLightFront.gameObject.SetActive(true);
                smokeLightBack.gameObject.SetActive(true);

            }
            else if (carHealth <= 10)
            {
                smokeLightFront.gameObject.SetActive(false);
                smokeHeavyFront.gameObject.SetActive(true);

            }
        }
        
    }

}
