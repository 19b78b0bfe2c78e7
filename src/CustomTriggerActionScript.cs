/*
 * Fires Inspector-assigned UnityEvents when a collider whose tag is in activatorTags enters or
 * leaves this trigger. It also steps through a level's brief texts on a point UI. Start picks the
 * text array for the UIController's level number, and UpdatePointText moves one entry forward and
 * replays it through the AutoType coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CustomTriggerActionScript : MonoBehaviour
{
    public GameObject PointUI;

    /// <summary>
    /// text_Index starts at 0 and only moves forward.
    /// </summary>
    string[] PointText;
    private int text_Index = 0;

    /// <summary>
    /// Each entry is compared exactly with the entering object's tag; an empty list means no
    /// trigger events fire.
    /// </summary>
    public List<string> activatorTags;

    public UIController uicontroller;

    // Make a class to use as a TriggerEvent
    // Other functions can use this class
    [System.Serializable]
    public class TriggerEvents : UnityEvent { }

    // Now use this as a property in the Inspector window
    [SerializeField]
    public TriggerEvents TriggerEnter_Events;

    [SerializeField]
    public TriggerEvents TriggerEnterEvents_Disable;

    [SerializeField]
    public TriggerEvents TriggerExit_Events;

    [SerializeField]
    public TriggerEvents TriggerExitEvents_Disable;

    public string[] levelText1;
    public string[] levelText2;
    public string[] levelText3;
    public string[] levelText4;
    public string[] levelText5;
    public string[] levelText6;
    public string[] levelText7;
    public string[] levelText8;
    public string[] levelText9;
    public string[] levelText10;

    void SetMissionBriefTexts()
    {
        switch(uicontroller.levelNumber)
        {
            case 1:
                PointText = levelText1;
                break;
            case 2:
                PointText = levelText2;
                break;
            case 3:
                PointText = levelText3;
                break;
            case 4:
                PointText = levelText4;
                break;
            case 5:
                PointText = levelText5;
                break;
            case 6:
                PointText = levelText6;
                break;
            case 7:
                PointText = levelText7;
                break;
            case 8:
                PointText = levelText8;
                break;
            case 9:
                PointText = levelText9;
                break;
            case 10:
                PointText = levelText10;
                break;
            // Levels outside 1 to 10 leave PointText null.
            default:
                break;
        }
    }

    void Start()
    {

        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
        SetMissionBriefTexts();

    }

    /// <summary>
    /// Plays the button sound, stops any typing in progress, then moves to the next line if one is
    /// left. With three lines, calls show index 1 and then 2, and the Next object is hidden on
    /// reaching 2. Later calls only play the sound.
    /// </summary>
    public void UpdatePointText()
    {
        uicontroller.GetComponent<AudioSource>().PlayOneShot(uicontroller.buttonPress);
        // Stopping by name works because PlayText is always started by name on this AutoType.
        // Without this step, two typing runs would add characters to the same text.
        PointUI.transform.Find("PointText").GetComponent<AutoType>().StopCoroutine("PlayText");
        if (text_Index < PointText.Length - 1)
        {

            text_Index = text_Index + 1;
            PointUI.transform.Find("PointText").GetComponent<AutoType>().StartCoroutine("PlayText", PointText[text_Index]);
            if (text_Index == PointText.Length - 1)
            {
                PointUI.transform.Find("Next").gameObject.SetActive(false);
            }
        }
    }

    // Used for Trigger Colliders
    // Turn on the bool 'Is Trigger' in the Collider
    // This function will Invoke the item in the Unity Inspector
    public void OnTriggerEnter(Collider col)
    {
        // Check the tags in the list
        if (activatorTags.Contains(col.gameObject.tag))
        {
           
                // Invokes the Trigger Event
                TriggerEnter_Events.Invoke();

                // The sound plays only if this object has an AudioSource; the events fire either
                // way.
                if (this.gameObject.GetComponent<AudioSource>())
                {
                    this.gameObject.GetComponent<AudioSource>().Play();
                }

        }
    }

    public void OnTriggerExit(Collider col)
    {
        // Check the tags in the list
        if (activatorTags.Contains(col.gameObject.tag))
        {
             // Leaving fires only the exit events; no sound plays.
             TriggerExit_Events.Invoke();
        }
    }
}
