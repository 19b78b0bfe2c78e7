/*
 * Counts objects with a chosen tag inside a drop zone trigger and fires Inspector-assigned events
 * as they arrive. Each arrival plays a success sound unless the UI audio is already playing, then
 * fires the event for its arrival count. When the count reaches goalNumberObjects, the fulfilled
 * events fire two seconds later, plus extra events if the GameManager has finished enough
 * objectives. Objects that leave lower the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class DropLocationScript : MonoBehaviour {

    [System.Serializable]
    public class TriggerEvents : UnityEvent { }

    [SerializeField]
    private int currentNumberObjects = 0;
    public int goalNumberObjects = 3;

    /// <summary>
    /// At the default of 999, the objective events fire only if the GameManager reports 999 or more
    /// finished objectives.
    /// </summary>
    public int gameManagerObjectiveNumberToInvokeCertainEvents = 999;

    public string tagToCheck = "ObjectToPick";

    List<GameObject> list = new List<GameObject>();

    // Make a list of UnityEvents
    // Which can be populated in the Unity Editor with numerous Events


    [SerializeField]
    public TriggerEvents ConditionFullfilledEvents;

    [SerializeField]
    public TriggerEvents Object1EnteredEvents;

    [SerializeField]
    public TriggerEvents Object2EnteredEvents;

    [SerializeField]
    public TriggerEvents Object3EnteredEvents;

    [SerializeField]
    public TriggerEvents Object4EnteredEvents;

    [SerializeField]
    public TriggerEvents Object5EnteredEvents;

    [SerializeField]
    public TriggerEvents GameManagerObjectivesFulfilledEvents;

    private GameManager gm;

    // Use this for initialization
    void Start () {
        gm = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
    }

    void OnTriggerEnter(Collider coll)
    {
        
        if (coll.gameObject.CompareTag(tagToCheck))
        {
            currentNumberObjects++;
            list.Add(coll.gameObject);
            if (!gm.uicontroller.GetComponent<AudioSource>().isPlaying)
            {
                gm.uicontroller.GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>("Audio/success"));
            }
            // The event follows the count, not the object: if one object leaves and another
            // enters, that count's event fires again, and counts above five fire nothing.
            InvokeEventsAccordingToAnimal(currentNumberObjects);

            Debug.Log("I AM YOUR FATHER");
            // Each arrival at or past the goal starts another delayed run, so with a goal of 3 a
            // fourth object fires the fulfilled events again.
            if (currentNumberObjects >= goalNumberObjects)
            {
                Debug.Log("3 agaye hain, bus karo!");

                StartCoroutine(DoNecessaryThings());
               
            }
        }
    }

    IEnumerator DoNecessaryThings()
    {
        yield return new WaitForSeconds(2f);
        ConditionFullfilledEvents.Invoke();
        // The objective count is read after the two-second wait, so objectives finished during the
        // delay count.
        if (GameObject.Find("GameManager").gameObject.GetComponent<GameManager>().noOfObjectivesDone >= gameManagerObjectiveNumberToInvokeCertainEvents)
        {
            GameManagerObjectivesFulfilledEvents.Invoke();
        }
        yield return new WaitForEndOfFrame();
    }

    void OnTriggerExit(Collider coll)
    {

        if (coll.gameObject.CompareTag(tagToCheck))
        {

            currentNumberObjects--;
            list.Remove(coll.gameObject);
            Debug.Log("I AM NO LONGER YOUR FATHER");
        }

    }

    public void InvokeEventsAccordingToAnimal(int number)
    {
        if (number == 1)
        {
            Object1EnteredEvents.Invoke();
        }
        else if (number == 2)
        {
            Object2EnteredEvents.Invoke();
        }
        else if (number == 3)
        {
            Object3EnteredEvents.Invoke();
        }
        else if(number == 4)
        {
            Object4EnteredEvents.Invoke();
        }
        else if (number == 5)
        {
            Object5EnteredEvents.Invoke();
        }
    }

}
