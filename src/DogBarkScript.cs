/*
 * Makes a dog stop physics movement and play its bark animation, and can hide its child object
 * named _NPC_.
 */
using UnityEngine;

public class DogBarkScript : MonoBehaviour {

    public void StartBarking()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Animator>().SetFloat("Forward", 0f);
        GetComponent<Animator>().SetTrigger("bark_d");
    }

    public void HideMinimapSprite()
    {
        transform.Find("_NPC_").gameObject.SetActive(false);
    }
}
