/*
 * Passes third-person control and the free-look camera from this animal to animalToSwitchTo, and
 * its return value reports whether another animal follows.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class MoveToNextAnimal : MonoBehaviour
{
    public bool hasAnimalAfter;
    public GameObject animalToSwitchTo;
    public FreeLookCam freeLookCam;
    
    private void Start()
    {
        // Needs a FreeLookCameraRig object in the scene that carries a FreeLookCam.
        freeLookCam = GameObject.Find("FreeLookCameraRig").gameObject.GetComponent<FreeLookCam>();
    }

    public bool ChangeAnimal()
    {
        // With a following animal, control moves over and its Rigidbody is made non-kinematic so
        // physics drives it.
        if (hasAnimalAfter)
        {
            freeLookCam.SetTarget(animalToSwitchTo.gameObject.transform);
            GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().enabled = false;
            GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled = false;
            animalToSwitchTo.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().enabled = true;
            animalToSwitchTo.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled = true;
            animalToSwitchTo.GetComponent<Rigidbody>().isKinematic = false;
            return hasAnimalAfter;
        }
        // Without a following animal, a set target still gets the camera and controls but keeps
        // its Rigidbody setting. In both cases this animal's controls are turned off and false is
        // returned.
        if (animalToSwitchTo != null)
        {
            freeLookCam.SetTarget(animalToSwitchTo.gameObject.transform);
            animalToSwitchTo.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().enabled = true;
            animalToSwitchTo.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled = true;
        }
        GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().enabled = false;
        GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled = false;
        return hasAnimalAfter;
    }
}
