using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ends the level, completed or failed, and takes the player back to the menu's level selection.
/// Also feeds the speedometer and counts the objectives done.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject Truck;
    public GameObject car_Cam;
    public UIController uicontroller;
    public GameObject currentLevelEndCollider;
    public int noOfObjectivesDone;
    public SpeedoMeter speedoMeter;
    public float maxSpeed = 30f;

    /// <summary>
    /// A level ends once: a bouncing log or barrel reports again, and is ignored.
    /// </summary>
    private bool levelOver;

    void Update()
    {
        if (speedoMeter)
        {
            speedoMeter.ShowSpeed(Truck.GetComponent<Rigidbody>().velocity.magnitude, 0, maxSpeed);
        }
    }

    /// <summary>
    /// Saves the stars and unlocks the next level; the menu has ten, so nothing past level 10.
    /// </summary>
    public void LevelComplete_Direct(int stars)
    {
        if (levelOver)
        {
            return;
        }
        levelOver = true;
        int level = uicontroller.levelNumber;
        PlayerPrefs.SetInt("Level" + level + "Stars", stars);
        if (level < 10 && PlayerPrefs.GetInt("LevelsUnlocked", 1) < level + 1)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", level + 1);
        }
        uicontroller.EnableTopHint("Level " + level + " complete!");
        StartCoroutine(BackToLevelSelection());
    }

    /// <summary>
    /// For a DropLocationScript's ConditionFullfilledEvents: one more objective is done.
    /// </summary>
    public void ObjectiveDone()
    {
        noOfObjectivesDone++;
    }

    public void VanTotalled()
    {
        LevelFailed("Your vehicle is totalled!");
    }

    public void FeulDepleted()
    {
        LevelFailed("You ran out of fuel!");
    }

    public void TruckFell()
    {
        LevelFailed("Your truck fell into the water!");
    }

    public void BarrelDropped()
    {
        LevelFailed("You dropped a barrel!");
    }

    public void LogDropped()
    {
        LevelFailed("You dropped a log!");
    }

    private void LevelFailed(string reason)
    {
        if (levelOver)
        {
            return;
        }
        levelOver = true;
        uicontroller.EnableTopHint("Level failed. " + reason);
        uicontroller.InGameUI.SetActive(false);
        StartCoroutine(BackToLevelSelection());
    }

    IEnumerator BackToLevelSelection()
    {
        yield return new WaitForSeconds(3f);
        // The menu opens its level selection at once, and ConsentScript skips its start-up once.
        MainMenuController.selectionshow = true;
        PlayerPrefs.SetInt("Coming_From_OtherScene", 1);
        SceneManager.LoadScene(0);
    }
}
