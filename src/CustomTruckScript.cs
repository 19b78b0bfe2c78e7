/*
 * Stops and restarts a truck and opens or closes its trailer door. StopTruck saves the engine
 * power and sets it to zero. After 1.5 seconds of heavy drag it freezes the truck, and the trailer
 * if there is one, as kinematic. StartTruck frees them and puts back the saved power.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomTruckScript : MonoBehaviour {

    public GameManager gm;
    public GameObject truckTrailer;

    private Rigidbody rb;
    private GasMotor engine;
    private Animator anim;

    private float enginePower;
    private GameObject backSlope;

	// Use this for initialization
	void Start () {
        rb = gameObject.GetComponent<Rigidbody>();
        engine = gameObject.GetComponentInChildren<GasMotor>();
        // The trailer is optional; each trailer step below checks for it, so a truck without one
        // skips those steps.
        if(GameObject.Find("AnimalTrailer(Clone)")){
            truckTrailer = GameObject.Find("AnimalTrailer(Clone)").gameObject;
        }
        if(gm == null)
            gm = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
	}
	
    public void StopTruck()
    {
        Debug.Log("Truck should stop");
        enginePower = engine.power;
        engine.power = 0;
        StartCoroutine(WaitAndFreeze());
        
    }

    IEnumerator WaitAndFreeze()
    {
        // The old drag is put back after freezing, so a later StartTruck moves with normal drag.
        float drag = rb.drag;
        rb.drag = 2f;
        yield return new WaitForSeconds(1.5f);
        rb.constraints = RigidbodyConstraints.FreezeAll;
        rb.drag = drag;
        rb.isKinematic = true;
        if(truckTrailer){
            truckTrailer.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    /// <summary>
    /// Restores what StopTruck saved; if it runs before any stop, enginePower is still 0 and the
    /// truck gets no power.
    /// </summary>
    public void StartTruck()
    {
        rb.constraints = RigidbodyConstraints.None;
        rb.isKinematic = false;
        if(truckTrailer){
            truckTrailer.GetComponent<Rigidbody>().isKinematic = false;
        }
        Debug.Log(enginePower);
        engine.power = enginePower;

    }

    public void TrailerDoorOpen()
    {
        Debug.Log("Trailer door should open");
        if (truckTrailer)
        {
            truckTrailer.GetComponent<Animator>().SetBool("TruckDoorOpen",true);
        }
    }

    public void TrailerDoorClose()
    {
        Debug.Log("Trailer door should close");
        if(truckTrailer){
            truckTrailer.GetComponent<Animator>().SetBool("TruckDoorOpen",false);
        }
    }

}
