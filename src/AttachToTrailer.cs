/*
 * Attach reparents this object under the spawned animal trailer and sets its local pose; nothing
 * moves until Attach is called.
 */
using UnityEngine;

public class AttachToTrailer : MonoBehaviour {

    private GameObject truckTrailer;

	// Use this for initialization
	void Start () {
		
	}
	
	public void Attach()
        {
        truckTrailer = GameObject.Find("AnimalTrailer(Clone)").gameObject;
            gameObject.transform.parent = truckTrailer.transform;
        if (!gameObject.name.Equals("ObjectWaypoint"))
        {
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            // The waypoint sits one unit behind the trailer origin on local z and is turned by the
            // given Euler angles.
            gameObject.transform.localPosition = new Vector3(0, 0, -1);
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(-90, -90, 0));

        }
        }
}
