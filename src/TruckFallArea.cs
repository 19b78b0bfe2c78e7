/*
 * When an oil-truck collider enters, plays a water splash on the UI controller's audio source and
 * tells the GameManager that the truck fell.
 */
using UnityEngine;

public class TruckFallArea : MonoBehaviour
{
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("OilTruck"))
        {
            AudioClip waterSplash = Resources.Load("Audio/WaterSplash") as AudioClip;
            GameObject.Find("GameManager").GetComponent<GameManager>().uicontroller.GetComponent<AudioSource>()
                .PlayOneShot(waterSplash);
            GameObject.Find("GameManager").GetComponent<GameManager>().TruckFell();
        }
    }
}
