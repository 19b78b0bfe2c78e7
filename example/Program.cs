// Plays one session from a fresh start, doing only the host's part: Unity's player loop, the
// player's clicks and the truck's physics (its speed, and the end point's trigger message).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static void Say(string line) => Console.WriteLine("== " + line);

    /// <summary>
    /// Looks the name up in the registry kept by Scenes, not in the live hierarchy. An unknown name
    /// throws KeyNotFoundException, an inactive object is still returned, and a name built twice
    /// gives the later object.
    /// </summary>
    static string Text(string name) => Scenes.Find(name).GetComponent<Text>().text;

    public static void Main()
    {
        // Registration has to come before LoadScene, so that build indices 0 and 1 have builders
        // when they are loaded.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Frame();
        Say($"Splash and consent: dialog shown {Scenes.Find("ConsentDialog").activeSelf}, timeScale {Time.timeScale}");
        // The consent script's Yes is called directly in place of the player's tap on the dialog.
        Scenes.Find("Consent").GetComponent<ConsentScript>().Yes();
        Host.Run(1.1f);
        Say($"Logo fading in, alpha {Scenes.Find("Logo").GetComponent<Image>().alpha}; disclaimer shown {Scenes.Find("Disclaimer").activeInHierarchy}");
        Host.Run(7);
        Say($"Splash hidden {!Scenes.Find("Splash").activeSelf}, menu music on {Scenes.Find("BGMainMenuSound").activeSelf}");
        Host.Run(4.5f);
        var menu = Scenes.Find("MainMenu").GetComponent<MainMenuController>();
        Say($"Main menu shown {menu.MMPanel.activeInHierarchy}, levels unlocked {menu.LevelsUnlocked}");

        Say("Play pressed");
        menu.PlayButton();
        Host.Run(5.5f);
        Say($"Level selection shown {menu.LSPanel.activeInHierarchy}");

        Say("Level 1 chosen");
        menu.LoadLevel(1);
        Host.Run(11.1f);
        var ui = GameObject.Find("UIController").GetComponent<UIController>();
        Say($"Level scene {SceneManager.GetActiveScene().buildIndex}, level {ui.levelNumber}");
        Host.Run(1.5f);
        Say($"Mission brief: \"{Text("PointText")}\", Next unlocked {Scenes.Find("Next").GetComponent<Button>().interactable}");

        var truck = GameObject.Find("Truck");
        // The host has no physics, so the speed is set by hand. The speed is 20 along z, the
        // direction in which BuildLevel places the end points.
        truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        Host.Run(2.5f);
        Say($"Driving at 20 m/s: fuel {truck.GetComponent<CustomFeulScript>().feul:0.0}, speedometer {Scenes.Find("SpeedoNeedle").transform.eulerAngles.z:0.0} degrees");
        var endPoint = Scenes.Find("FinalPoint");
        // Level 1 has no entry in BuildLevel's stop table. Its end point is therefore "FinalPoint"
        // at local z 0 under EndPointLevel1, which is world z 50.
        truck.transform.position = endPoint.transform.position;
        // A Unity trigger message carries the other collider, so the truck's BoxCollider is
        // passed.
        endPoint.SendMessage("OnTriggerEnter", truck.GetComponent<BoxCollider>());
        // From here GameManager.Update feeds the speedometer a speed of 0.
        truck.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Say("Truck drove into the end point");
        Host.Run(5.5f);
        Say($"Truck stopped {truck.GetComponent<Rigidbody>().isKinematic}, end dialogue: \"{Text("Text")}\"");
        var hint = Scenes.Find("EndHintUI").GetComponent<HintTextScript>();
        // The first two clicks print the end-hint label. The third prints TopHint, the line that
        // GameManager's end-of-level methods write.
        for (int i = 0; i < 3; i++)
        {
            hint.BtnOkClicked();
            Host.Run(2);
            Say($"OK clicked: \"{(i < 2 ? Text("Text") : Text("TopHint"))}\"");
        }

        // This leaves time for the three-second wait in GameManager.BackToLevelSelection and its
        // reload of scene 0.
        Host.Run(3.5f);
        // Reloading scene 0 runs BuildMenu again, and Make replaced the registry entry. Fetching
        // again gives the new controller.
        menu = Scenes.Find("MainMenu").GetComponent<MainMenuController>();
        Say($"Back in the menu, level selection shown {menu.LSPanel.activeInHierarchy}");
        var level2 = menu.allLevels[1].GetComponent<Button>().interactable;
        var stars = 0;
        // LevelButton builds Star1 to Star3 inactive under FilledStars, so this count ranges from
        // 0 to 3.
        foreach (Transform star in menu.allLevels[0].transform.Find("FilledStars")) stars += star.gameObject.activeSelf ? 1 : 0;
        Say($"Level 2 unlocked {level2}, level 1 stars {stars}");
    }
}
