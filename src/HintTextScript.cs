/*
 * Shows a level's closing dialogue in the EndHintUI panel, typing each line out one character at a
 * time, and moves through it one line per OK click. EnableHintOnEnd picks the level from
 * uicontroller.levelNumber, fills that level's list and types the entry at that level's index.
 * BtnOkClicked raises that index: while it is still inside the dialogue the next line is typed,
 * with the button disabled until typing ends. Once the index passes the last line, the panel
 * slides away and gameManager completes the level. Levels 5 and 6 stop halfway to restart the
 * truck and finish on later clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class HintTextScript : MonoBehaviour
{
    /// <summary>
    /// Looked up in Start. Supplies levelNumber, the EndHintUI panel (child 0 holds the Text, child
    /// 1 the OK button), InGameUI, BtnImages and levelEndPoint.
    /// </summary>
    private UIController uicontroller;
    /// <summary>
    /// Used to complete the level and, for levels 5 and 6, to reach the Truck.
    /// </summary>
    private GameManager gameManager;
    /// <summary>
    /// Per-level position in the dialogue. It starts at 0, so EnableHintOnEnd shows the first line,
    /// and each OK click adds one. Nothing here resets it, so the component keeps how far each
    /// level's dialogue got.
    /// </summary>
    private int Level1ObjectiveIndex = 0;
    private int Level2ObjectiveIndex = 0;
    private int Level3ObjectiveIndex = 0;
    private int Level4ObjectiveIndex = 0;
    private int Level5ObjectiveIndex = 0;
    private int Level6ObjectiveIndex = 0;
    private int Level7ObjectiveIndex = 0;
    private int Level8ObjectiveIndex = 0;
    private int Level9ObjectiveIndex = 0;
    private int Level10ObjectiveIndex = 0;
    /// <summary>
    /// Per-level lines, empty until the matching LevelNText fills them. They are read at the
    /// matching ObjectiveIndex.
    /// </summary>
    private List<string> Level1ObjectivesList = new List<string>();
    private List<string> Level2ObjectivesList = new List<string>();
    private List<string> Level3ObjectivesList = new List<string>();
    private List<string> Level4ObjectivesList = new List<string>();
    private List<string> Level5ObjectivesList = new List<string>();
    private List<string> Level6ObjectivesList = new List<string>();
    private List<string> Level7ObjectivesList = new List<string>();
    private List<string> Level8ObjectivesList = new List<string>();
    private List<string> Level9ObjectivesList = new List<string>();
    private List<string> Level10ObjectivesList = new List<string>();
    /// <summary>
    /// Seconds held after each typed character, so a 40-character line takes about 0.8 seconds to
    /// appear.
    /// </summary>
    private float dialogueSpeed = 0.02f;

    void Start()
    {
        // Both objects are found by exact scene name. If either is missing, Find returns null and
        // the GetComponent call throws, which leaves every later method without its references.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }
    /// <summary>
    /// Starts the dialogue for the current level. Values outside 1 to 10 show nothing. It must run
    /// before BtnOkClicked for that level, because the Dialogues methods read from the lists filled
    /// here.
    /// </summary>
    public void EnableHintOnEnd()
    {
        switch (uicontroller.levelNumber)
        {
            case 1:
                Level1Text();
                break;
            case 2:
                Level2Text();
                break;
            case 3:
                Level3Text();
                break;
            case 4:
                Level4Text();
                break;
            case 5:
                Level5Text();
                break;
            case 6:
                Level6Text();
                break;
            case 7:
                Level7Text();
                break;
            case 8:
                Level8Text();
                break;
            case 9:
                Level9Text();
                break;
            case 10:
                Level10Text();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Appends the level's lines, then types the one at the current index into the panel's first
    /// child. Each call appends again, so a second call lists every line twice. The Dialogues
    /// method ends at a fixed index, not at the list's Count, so the extra copies are never shown.
    /// </summary>
    private void Level1Text()
    {
        Level1ObjectivesList.Add("Hi there! Your mission is to provide transport to the school kids.");
        Level1ObjectivesList.Add("Drive smoothly in the neighborhood.");
        Level1ObjectivesList.Add("Watch for the pedestrians.Goodluck!");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level1ObjectivesList[Level1ObjectiveIndex], dialogueSpeed));
    }
    private void Level2Text()
    {
        Level2ObjectivesList.Add("GoodJob! Students thanks you for the ride.");
        Level2ObjectivesList.Add("Help them youngsters to achieve good attendence at school.");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level2ObjectivesList[Level2ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Two lines, handled by Level3Dialogues, which ends at index 2.
    /// </summary>
    private void Level3Text()
    {
        Level3ObjectivesList.Add("Driver: Go play in the park. Be back in time and wait for the bus driver");
        Level3ObjectivesList.Add("Don't go outside the playground. Have fun!");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level3ObjectivesList[Level3ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Three lines. Level4Dialogues ends at index 3.
    /// </summary>
    private void Level4Text()
    {
        Level4ObjectivesList.Add("Thankyou for bringing our kids to house in time!");
        Level4ObjectivesList.Add("You are doing a great service for society.");
        Level4ObjectivesList.Add("Have a safe journey back!");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level4ObjectivesList[Level4ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Four lines in two pairs. Level5Dialogues stops after the first pair to let the truck drive,
    /// and completes the level after the second.
    /// </summary>
    private void Level5Text()
    {
        Level5ObjectivesList.Add("Parent:Here is some small token of appreciation from ourside.");
        Level5ObjectivesList.Add("Accept this for your services.");
        Level5ObjectivesList.Add("Driver:Hi there! Here is the package from some kids parents.");
        Level5ObjectivesList.Add("Manager:Thankyou for your service,Keep driving great,more rewaRDS are coming your way.");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level5ObjectivesList[Level5ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Four lines in two pairs, handled the same way as level 5 by Level6Dialogues.
    /// </summary>
    private void Level6Text()
    {
        Level6ObjectivesList.Add("Here is the fee for your services rendered!.");
        Level6ObjectivesList.Add("Pay our regards to the manager.");
        Level6ObjectivesList.Add("This is a collection from some parents.");
        Level6ObjectivesList.Add("Manager: ThankYou, Keep it up!");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level6ObjectivesList[Level6ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Two lines. Level7Dialogues ends at index 2.
    /// </summary>
    private void Level7Text()
    {
        Level7ObjectivesList.Add("GoodJob! You ARE doing great.");
        Level7ObjectivesList.Add("Proceed to get more experience and unlock exciting missions.");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level7ObjectivesList[Level7ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Three lines. Level8Dialogues ends at index 3.
    /// </summary>
    private void Level8Text()
    {
        Level8ObjectivesList.Add("Manager has sent me to collect vehicles he has ordered.");
        Level8ObjectivesList.Add("SalemMan: Yes i am aware of that, here are the keys of your buses.");
        Level8ObjectivesList.Add("Drive SAfe!");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level8ObjectivesList[Level8ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Two lines. Level9Dialogues ends at index 2.
    /// </summary>
    private void Level9Text()
    {
        Level9ObjectivesList.Add("GoodJob! Keep improving your driving skills.");
        Level9ObjectivesList.Add("More Exciting levels are coming your way.");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level9ObjectivesList[Level9ObjectiveIndex], dialogueSpeed));
    }
    /// <summary>
    /// Three lines. Level10Dialogues ends at index 3.
    /// </summary>
    private void Level10Text()
    {
        Level10ObjectivesList.Add("Hello Doctor! Our driver was involved in an accident.");
        Level10ObjectivesList.Add("Please treat him good so he can resume his responsibilities on the road.");
        Level10ObjectivesList.Add("The city misses him already! Thanks.");
        StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level10ObjectivesList[Level10ObjectiveIndex], dialogueSpeed));
    }
    private void Level1Dialogues()
    {
        Level1ObjectiveIndex++;
        // 3 is one past the last of the three lines, so reaching it ends the dialogue instead of
        // reading the list.
        if (Level1ObjectiveIndex == 3)
        {
            // Shows the in-game UI again, slides the panel out by playing its tween in reverse,
            // then completes the level through gameManager with the value 3.
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level1ObjectivesList[Level1ObjectiveIndex], dialogueSpeed));
            // Blocks further clicks while the line is typing. writeText turns the button back on
            // once the last character is shown.
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            // Sprite 1 marks the final line and sprite 0 any earlier one. Index 0 never reaches
            // here, because the index is raised first.
            if (Level1ObjectiveIndex == 2)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    /// <summary>
    /// Same pattern as level 1 for two lines: index 1 is the last line, so it gets sprite 1, and
    /// index 2 ends the dialogue.
    /// </summary>
    private void Level2Dialogues()
    {
        Level2ObjectiveIndex++;
        if (Level2ObjectiveIndex == 2)
        {
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level2ObjectivesList[Level2ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level2ObjectiveIndex == 1)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }



    /// <summary>
    /// Two-line pattern: index 1 types the last line with sprite 1, and index 2 closes the panel
    /// and completes the level.
    /// </summary>
    private void Level3Dialogues()
    {
        Level3ObjectiveIndex++;
        if (Level3ObjectiveIndex == 2)
        {
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level3ObjectivesList[Level3ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level3ObjectiveIndex == 1)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    /// <summary>
    /// Three-line pattern: index 1 gets sprite 0, index 2 gets sprite 1, and index 3 ends the
    /// dialogue.
    /// </summary>
    private void Level4Dialogues()
    {
        Level4ObjectiveIndex++;
        if (Level4ObjectiveIndex == 3)
        {
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level4ObjectivesList[Level4ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level4ObjectiveIndex == 2)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    private void Level5Dialogues()
    {
        Level5ObjectiveIndex++;
        // 2 ends the first pair and 4 ends the second. Neither index reads the list.
        if (Level5ObjectiveIndex == 2 || Level5ObjectiveIndex == 4)
        {
            if (Level5ObjectiveIndex == 4)
            {
                // At 4 only LevelComplete_Direct runs. The InGameUI and tween steps that the other
                // levels perform before completing are not taken here.
                gameManager.LevelComplete_Direct(3);
            }
            else
            {
                uicontroller.InGameUI.SetActive(true);
                uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
                // Finds the stop point by its exact child name under levelEndPoint and resets the
                // truck's values there. Only after that is the truck started, so it drives on to
                // the next part.
                uicontroller.levelEndPoint.transform.Find("level5EndPointStop").GetComponent<LevelEndCollision>().ResetTruckValues();
                gameManager.Truck.GetComponent<CustomTruckScript>().StartTruck();
            }
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level5ObjectivesList[Level5ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level5ObjectiveIndex == 1 || Level5ObjectiveIndex==3)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    /// <summary>
    /// Same two-stop flow as level 5, but it resets the stop point named "level6EndPointStop".
    /// </summary>
    private void Level6Dialogues()
    {
        Level6ObjectiveIndex++;
        // 2 pauses the dialogue for the drive and 4 completes the level.
        if (Level6ObjectiveIndex == 2 || Level6ObjectiveIndex == 4)
        {
            if (Level6ObjectiveIndex == 4)
            {
                gameManager.LevelComplete_Direct(3);
            }
            else
            {
                uicontroller.InGameUI.SetActive(true);
                uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
                uicontroller.levelEndPoint.transform.Find("level6EndPointStop").GetComponent<LevelEndCollision>().ResetTruckValues();
                gameManager.Truck.GetComponent<CustomTruckScript>().StartTruck();
            }
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level6ObjectivesList[Level6ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level6ObjectiveIndex == 1 || Level6ObjectiveIndex == 3)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    /// <summary>
    /// Two-line pattern: index 1 types the last line with sprite 1, and index 2 ends the dialogue.
    /// </summary>
    private void Level7Dialogues()
    {
        Level7ObjectiveIndex++;
        if (Level7ObjectiveIndex == 2)
        {
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level7ObjectivesList[Level7ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level7ObjectiveIndex == 1)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }



    /// <summary>
    /// Three-line pattern: index 2 is the last line with sprite 1, and index 3 closes the panel.
    /// </summary>
    private void Level8Dialogues()
    {
        Level8ObjectiveIndex++;
        if (Level8ObjectiveIndex == 3)
        {
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level8ObjectivesList[Level8ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level8ObjectiveIndex == 2)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    /// <summary>
    /// Two-line pattern: index 1 is the last line, and index 2 completes the level.
    /// </summary>
    private void Level9Dialogues()
    {
        Level9ObjectiveIndex++;
        if (Level9ObjectiveIndex == 2)
        {
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level9ObjectivesList[Level9ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level9ObjectiveIndex == 1)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    /// <summary>
    /// Three-line pattern: index 2 gets sprite 1, and index 3 completes the level.
    /// </summary>
    private void Level10Dialogues()
    {
        Level10ObjectiveIndex++;
        if (Level10ObjectiveIndex == 3)
        {
            uicontroller.InGameUI.SetActive(true);
            uicontroller.EndHintUI.GetComponent<TweenPosition>().PlayReverse();
            gameManager.LevelComplete_Direct(3);
        }
        else
        {
            StartCoroutine(writeText(uicontroller.EndHintUI.transform.GetChild(0).GetComponent<Text>(), Level10ObjectivesList[Level10ObjectiveIndex], dialogueSpeed));
            uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = false;
            if (Level10ObjectiveIndex == 2)
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[1];
            }
            else
            {
                uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Image>().sprite = uicontroller.BtnImages[0];
            }
        }
    }
    /// <summary>
    /// Coroutine that types text into obj, holding each character for speed seconds. Each Dialogues
    /// call starts a new run after disabling the OK button, and this run turns the button back on.
    /// </summary>
    private IEnumerator writeText(Text obj, string text, float speed)
    {
        string gradualText = string.Empty;
        // The underscore shows until the first character replaces it. With an empty text the loop
        // is skipped, the button is enabled at once and the text ends up empty.
        obj.text = "_";
        for (int i = 0; i < text.Length; i++)
        {
            
            // Builds the visible prefix one character at a time. For "Hi" the Text shows "H" and
            // then "Hi", each held for speed seconds.
            gradualText += text[i];
            obj.text = gradualText + string.Empty;
            yield return new WaitForSeconds(speed);
        }
        // The button is re-enabled only after the whole line is shown. It is always EndHintUI's
        // second child, whatever obj is.
        uicontroller.EndHintUI.transform.GetChild(1).GetComponent<Button>().interactable = true;
        // Sets the complete line once more, the same value the loop left in place.
        obj.text = text;
    }

    /// <summary>
    /// Handler for the OK button. It sends the click to the current level's Dialogues method, and
    /// levels outside 1 to 10 are ignored. EnableHintOnEnd must already have filled that level's
    /// list.
    /// </summary>
    public void BtnOkClicked()
    {
        switch (uicontroller.levelNumber)
        {
            case 1:
                Level1Dialogues();
                break;
            case 2:
                Level2Dialogues();
                break;
            case 3:
                Level3Dialogues();
                break;
            case 4:
                Level4Dialogues();
                break;
            case 5:
                Level5Dialogues();
                break;
            case 6:
                Level6Dialogues();
                break;
            case 7:
                Level7Dialogues();
                break;
            case 8:
                Level8Dialogues();
                break;
            case 9:
                Level9Dialogues();
                break;
            case 10:
                Level10Dialogues();
                break;
            default:
                break;
        }
    }
}
