/*
 * Types a level-dependent story line into a UI Text one character at a time. Start picks the line
 * from the UIController's level number, then runs PlayText. While PlayText runs, the sibling Next
 * button cannot be clicked and the sibling OK image is hidden; both come back after the last
 * character. Other scripts can restart PlayText by name with their own string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoType : MonoBehaviour {

    public Text txt;
    public string story = null;

    UIController uicontroller;

    // Use this for initialization
    void Start () {

        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
        txt = GetComponent<Text>();
        txt.text = string.Empty;
        // This must run after uicontroller is found and before the coroutine starts, because the
        // coroutine gets the story value at this moment.
        SetTextwrtLevels();
        StartCoroutine ("PlayText", story);
	}

    void SetTextwrtLevels()
    {
        switch(uicontroller.levelNumber)
        {
            case 1:
                story = "This is your first day at job.";
                break;
            case 2:
                story = "Pickup the kids from the stop.";
                break;
            case 3:
                story = "Help the kids to reach at playground.";
                break;
            case 4:
                story = "Congratulations! You got promoted.";
                break;
            case 5:
                story = "You are doing a great service.";
                break;
            case 6:
                story = "Go towards residential area and collect some payments.";
                break;
            case 7:
                story = "Head to the fuel station.";
                break;
            case 8:
                story = "Drive towards the Garage, meet with Salesman.";
                break;
            case 9:
                story = "Park the bus into the Garage.";
                break;
            case 10:
                story = "One of the driver has lost his track on the road.";
                break;
            // Levels outside 1 to 10 keep story as it was set in the Inspector, which may be null.
            default:
                break;

        }
    }

    IEnumerator PlayText(string story)
    {
        txt.text = null;
        this.gameObject.transform.parent.transform.Find("Next").GetComponent<Button>().interactable = false;
        this.gameObject.transform.parent.transform.Find("OK").GetComponent<Image>().enabled = false;
        foreach (char c in story)
        {
            txt.text += c;
            // The wait uses real time, so typing goes on while Time.timeScale is zero; 30
            // characters take about 0.9 seconds.
            yield return new WaitForSecondsRealtime(0.03f);

        }
        this.gameObject.transform.parent.transform.Find("Next").GetComponent<Button>().interactable = true;
        this.gameObject.transform.parent.transform.Find("OK").GetComponent<Image>().enabled = true;
    }

}
