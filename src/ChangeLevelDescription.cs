/*
 * Shows this object's title and description in two UI Text fields when a 2D collider enters its
 * trigger, and clears both fields when any collider leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ChangeLevelDescription : MonoBehaviour {

	public Text titleText;
	public Text descriptionText;

	public string title;
	public string description;

	void OnTriggerEnter2D(Collider2D coll)
	{
		Debug.Log ("Collision Detected");
		titleText.text = title;
		descriptionText.text = description;
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		Debug.Log ("Collision exitted");
        titleText.text = string.Empty;
        descriptionText.text = string.Empty;
    }
}
