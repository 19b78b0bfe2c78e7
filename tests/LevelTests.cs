/*
 * Tests that play levels through the host clock. Each test builds a level with Level, moves the
 * truck into trigger points with Drive, and advances time only through Host.Run or Host.Frame. It
 * then asserts on texts, component states, the follow camera, scene indexes and PlayerPrefs.
 * Host.Run(s) runs Math.Round(s / 0.02) frames of 0.02 s, so Run(2.9f) is 145 frames. Many checks
 * use two runs in a row, such as Run(2.9f) then Run(0.2f), so that one assertion falls just before
 * a moment and the next just after it. Objects are read by name, so renaming one in a level breaks
 * the lookups here.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Each of these properties looks the object up again on every read, so after a scene load it
    /// finds the new scene's object. GameObject.Find skips inactive objects, so Truck is null while
    /// the truck is inactive.
    /// </summary>
    static GameObject Truck => GameObject.Find("Truck");
    static SmoothFollow Camera => GameObject.Find("MainCamera").GetComponent<SmoothFollow>();
    static string Line => Find("Text").GetComponent<Text>().text;
    static HintTextScript Hint => Find("EndHintUI").GetComponent<HintTextScript>();

    /// <summary>The truck drives into an end point or zone, as the physics engine reports it.</summary>
    static void Drive(string point) => Drive(Find(point));

    /// <summary>
    /// The truck is placed on the point before the enter message, so when the trigger fires it
    /// stands where driving in would have left it.
    /// </summary>
    static void Drive(GameObject point)
    {
        Truck.transform.position = point.transform.position;
        Enter(point, Truck);
    }

    /// <summary>A tap on the end dialogue's OK, which the host's event system lets through only while it is interactable.</summary>
    static void TapOk()
    {
        // A tap while OK is locked does nothing, so a test can tap during typing and expect the
        // dialogue to stay on its line.
        if (Find("OkButton").GetComponent<Button>().interactable) Hint.BtnOkClicked();
    }

    [Fact]
    public void Brief_TypesTheLevelsLineWithButtonsLocked_NextTypesTheFollowingEntries()
    {
        Level(3);
        var text = Find("PointText").GetComponent<Text>();
        var next = Find("Next").GetComponent<Button>();
        // 0.3 s is 15 frames: the line has begun typing but is not complete, and Next and the OK
        // image stay locked until it is.
        Host.Run(0.3f);
        Assert.StartsWith("Help", text.text);
        Assert.NotEqual("Help the kids to reach at playground.", text.text);
        Assert.False(next.interactable);
        Assert.False(Find("OK").GetComponent<Image>().enabled);
        // At 1.8 s the whole line is shown and both buttons are unlocked.
        Host.Run(1.5f);
        Assert.Equal("Help the kids to reach at playground.", text.text);
        Assert.True(next.interactable);
        Assert.True(Find("OK").GetComponent<Image>().enabled);

        var brief = Find("MissionBrief").GetComponent<CustomTriggerActionScript>();
        // A press on the brief plays the button sound through the UI's AudioSource.
        brief.UpdatePointText();
        Assert.Contains("Audio/ButtonPress", UI.GetComponent<AudioSource>().played);
        Host.Run(0.3f);
        // The second press reaches the last entry: Next is hidden at once, and the entry is fully
        // typed within one second.
        brief.UpdatePointText();
        Assert.False(Find("Next").activeSelf);
        Host.Run(1);
        Assert.Equal("Drive carefully.", text.text);
        // A further press at the last entry leaves the text as it is.
        brief.UpdatePointText();
        Host.Run(1);
        Assert.Equal("Drive carefully.", text.text);
    }

    [Fact]
    public void TriggerZone_ListedTagFiresEnterAndExitEventsAndPlaysItsSound()
    {
        // Only objects whose tag is in activatorTags trigger the zone; the Car below lacks
        // OilTruck and fires nothing.
        var zone = Make<CustomTriggerActionScript>("Zone", z => z.activatorTags.Add("OilTruck"));
        zone.gameObject.AddComponent<AudioSource>().clip = Scenes.Clip("Audio/Horn");
        int entered = 0, exited = 0;
        zone.TriggerEnter_Events.AddListener(() => entered++);
        zone.TriggerExit_Events.AddListener(() => exited++);
        var truck = Scenes.Make("Truck");
        truck.tag = "OilTruck";
        Enter(zone.gameObject, Scenes.Make("Car"));
        Assert.Equal(0, entered);
        Enter(zone.gameObject, truck);
        Assert.Equal(1, entered);
        Assert.Contains("Audio/Horn", zone.GetComponent<AudioSource>().played);
        // The exit is sent as a message carrying the truck's collider, and the one-parameter
        // OnTriggerExit receives it.
        zone.gameObject.SendMessage("OnTriggerExit", truck.GetComponent<Collider>());
        Assert.Equal(1, exited);
    }

    [Fact]
    public void Damage_HitsAtThreeMetresASecondOrMoreLowerHealth_SmokeShows_ZeroHealthTotalsTheVan()
    {
        Level(1);
        var damage = Truck.GetComponent<CustomCarDamageScript>();
        var slider = Find("VehicleDamage").GetComponent<Slider>();
        var wall = Scenes.Make("Wall");
        wall.tag = "Environment";
        var hit = new Collision(wall.AddComponent<BoxCollider>());
        // 2.9 m/s is under the three metres a second named in the test: the hit sound plays, but
        // health stays at 100.
        Truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2.9f);
        Truck.SendMessage("OnCollisionEnter", hit);
        Assert.Equal(100f, damage.carHealth);
        Assert.Contains("Audio/carhit", Truck.GetComponent<AudioSource>().played);
        // At 10 m/s the hit costs between 3 and 5 points, and the damage slider shows the same
        // value as carHealth.
        Truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Truck.SendMessage("OnCollisionEnter", hit);
        Assert.InRange(damage.carHealth, 95f, 97f);
        Assert.Equal(damage.carHealth, slider.value);

        // Health is set directly; the next hit applies it to the smoke: at 30 both light smokes
        // show, and at 12 the heavy front smoke replaces the light one.
        damage.carHealth = 30;
        Truck.SendMessage("OnCollisionEnter", hit);
        Assert.True(Find("SmokeLightFront").activeSelf);
        Assert.True(Find("SmokeLightBack").activeSelf);
        damage.carHealth = 12;
        Truck.SendMessage("OnCollisionEnter", hit);
        Assert.False(Find("SmokeLightFront").activeSelf);
        Assert.True(Find("SmokeHeavyFront").activeSelf);

        // At zero health the engine loses all power, the truck's sound is disabled and the hint
        // names the van as totalled.
        damage.carHealth = 0;
        Truck.SendMessage("OnCollisionEnter", hit);
        Assert.Equal(0f, Find("Engine").GetComponent<GasMotor>().power);
        Assert.False(Truck.GetComponent<AudioSource>().enabled);
        Assert.Contains("totalled", UI.topHintText.text);
    }

    [Fact]
    public void Fuel_UsedBySpeedEachSecond_BlinksAtTwentyOrLess_EmptyFailsTheLevel()
    {
        Level(1);
        var fuel = Truck.GetComponent<CustomFeulScript>();
        Truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        // 2.1 s is 105 frames, which covers two whole seconds at 20 m/s: the fuel falls from 100
        // to 99.6, and the slider mirrors it.
        Host.Run(2.1f);
        Assert.Equal(99.6f, fuel.feul, 3);
        Assert.Equal(fuel.feul, Find("Feul").GetComponent<Slider>().value);
        // A whole second at 3.9 m/s uses no fuel.
        Truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3.9f);
        Host.Run(1);
        Assert.Equal(99.6f, fuel.feul, 3);

        // At 15, at or under twenty, the logo is off after a second and the low-fuel sound has
        // played; at 50 the logo is back on.
        fuel.feul = 15;
        Host.Run(1);
        Assert.False(Find("PetrolLogo").activeSelf);
        Assert.Contains("Audio/PetrolLow", Truck.GetComponent<AudioSource>().played);
        fuel.feul = 50;
        Host.Run(1);
        Assert.True(Find("PetrolLogo").activeSelf);

        // With no fuel the engine loses power, the hint mentions fuel and the game UI is hidden.
        fuel.feul = 0;
        Host.Run(1);
        Assert.Equal(0f, Find("Engine").GetComponent<GasMotor>().power);
        Assert.Contains("fuel", UI.topHintText.text);
        Assert.False(Find("AllGameUI").activeSelf);
    }

    [Fact]
    public void Refuel_HoldsTheTruckFillsTo99AndBringsTheUIBack_Level7ShowsItsHint()
    {
        Level(7);
        var fuel = Truck.GetComponent<CustomFeulScript>();
        var body = Truck.GetComponent<Rigidbody>();
        // A full tank gets no refill: entering the station leaves drag at 0.
        fuel.feul = 100;
        Drive("FuelStation");
        Assert.Equal(0f, body.drag);
        fuel.feul = 50;
        // At 50 the station slows the truck with drag 3.
        Drive("FuelStation");
        Drive("FuelStation"); // a second tagged collider of the truck: still one refill
        Assert.Equal(3f, body.drag);
        Assert.Contains("Audio/LiquidFlowing", Find("GameManager").GetComponent<AudioSource>().played);
        // By 1.6 s the truck is frozen. It is released by 4.6 s, when drag returns to 0 and the
        // fuel view replaces the game UI.
        Host.Run(1.6f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        Host.Run(3);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.Equal(0f, body.drag);
        Assert.True(Find("FuelToView").activeSelf);
        Assert.False(Find("AllGameUI").activeSelf);
        // Six seconds later the fuel has reached 99 to 99.6 and the view's slider shows it. Level
        // 7's hint and the final radar appear.
        Host.Run(6);
        Assert.InRange(fuel.feul, 99f, 99.6f);
        Assert.Equal(fuel.feul, Find("FuelToView").GetComponent<Slider>().value);
        Assert.Equal("Great! Follow the map to manager Waiting for you.", UI.topHintText.text);
        Assert.True(Find("RadarFinal").activeSelf);
        // 1.1 s more closes the fuel view and brings back the game UI.
        Host.Run(1.1f);
        Assert.False(Find("FuelToView").activeSelf);
        Assert.True(Find("AllGameUI").activeSelf);
    }

    [Fact]
    public void FinalPoint_StopsTheTruckThenAimsTheCameraAndOpensTheEndDialogue()
    {
        var gm = Level(1);
        // Entering the final point turns off its collider, halo and cylinder renderer, and the
        // engine's power, all at once.
        Drive("FinalPoint");
        var point = Find("FinalPoint");
        Assert.Equal(point, gm.currentLevelEndCollider);
        Assert.False(point.GetComponent<BoxCollider>().enabled);
        Assert.False(point.GetComponent<Halo>().enabled);
        Assert.False(Find("Cylinder").GetComponent<MeshRenderer>().enabled);
        Assert.Equal(0f, Find("Engine").GetComponent<GasMotor>().power);
        // At 2.9 s the truck is already kinematic and the UI still shows. By 3.1 s the UI is
        // hidden and the camera aims at EndPointLevel1 from 10.6.
        Host.Run(2.9f);
        Assert.True(Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Find("AllGameUI").activeSelf);
        Host.Run(0.2f);
        Assert.False(Find("AllGameUI").activeSelf);
        Assert.Equal(Find("EndPointLevel1").transform, Camera.target);
        Assert.Equal(10.6f, Camera.distance);
        // Two seconds on, the first end line is fully typed and OK can be tapped.
        Host.Run(2);
        Assert.Equal("Hi there! Your mission is to provide transport to the school kids.", Line);
        Assert.True(Find("OkButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Students_BoardAtAStopThroughBusPositions_LastClosesDoorsAndTheTruckDrivesOn()
    {
        Level(2);
        // The copy is a new root named EndPointLevel2(Clone) with its own Stop child, kept in next
        // for the second stop.
        var next = Object.Instantiate(Find("EndPointLevel2")).transform.Find("Stop").gameObject; // a further stop, with its own students
        Drive("Stop");
        // 3.1 s after the stop, the camera looks from level2RefCamObject and the boarding hint
        // shows.
        Host.Run(3.1f);
        Assert.Equal("level2RefCamObject", Camera.target.name);
        Assert.Equal("Students, Get in the bus for some great fun!", UI.topHintText.text);
        var student = Find("Student3").GetComponent<StudentMoving>();
        // At 12.4 s Student3 is marked last but RadarFinal is still off; by 12.6 s it is on.
        Host.Run(9.3f);
        Assert.True(student.isLastStudent);
        Assert.False(Find("RadarFinal").activeSelf);
        Host.Run(0.2f);
        Assert.True(Find("RadarFinal").activeSelf);
        // Six seconds later boarding is over: the camera follows the truck at distance 8 and
        // height 4. Student1 is hidden, Door2 is shut at z 0, and the truck moves with full power.
        Host.Run(6);
        Assert.False(student.isStudentMoving);
        Assert.Equal(Truck.transform, Camera.target);
        Assert.Equal(8f, Camera.distance);
        Assert.Equal(4f, Camera.height);
        Assert.False(Find("Student1").activeSelf);
        Assert.Equal(0f, Find("School_Bus3").transform.Find("Door2").transform.localPosition.z);
        Assert.False(Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(100f, Find("Engine").GetComponent<GasMotor>().power);
        Assert.True(Find("AllGameUI").activeSelf);

        // At the next stop the doors open for its students; the truck waits for its last one.
        Drive(next);
        // At the copied stop the truck is still held 7.5 s after entering and free by 14.6 s, once
        // that stop's last student is in.
        Host.Run(7.5f);
        Assert.True(Truck.GetComponent<Rigidbody>().isKinematic);
        Host.Run(7.1f);
        Assert.False(Truck.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Students_GoToSchoolThroughBusPositionsToTheSchoolPoint()
    {
        Level(3);
        Drive("School");
        // At 3.1 s the camera looks from SchoolRefPos and the students are shown. One second later
        // Door1 has opened to z 0.8.
        Host.Run(3.1f);
        Assert.Equal("SchoolRefPos", Camera.target.name);
        Assert.Equal("Go play in park, your driver will be back soon to pick you up!", UI.topHintText.text);
        Assert.True(Find("Student1").activeSelf);
        Host.Run(1);
        Assert.Equal(0.8f, Find("Door1").transform.localPosition.z, 3);
        // 14 s later every student has stopped walking within 0.5 m of schoolEndpointRef, and the
        // park line is shown.
        Host.Run(14);
        var target = Find("schoolEndpointRef").transform.position;
        foreach (var name in new[] { "Student1", "Student2", "Student3" })
        {
            Assert.False(Find(name).GetComponent<StudentMoving>().isStudentToSchool);
            Assert.True(Vector3.Distance(Find(name).transform.position, target) < 0.5f);
        }
        Assert.Equal("Driver: Go play in the park. Be back in time and wait for the bus driver", Line);
    }

    [Fact]
    public void Level4_GarageStopMarksTheParkOnTheRadar_ParkStopBoardsStudents_FinalHidesRadar()
    {
        Level(4);
        Drive("GarageStop");
        Host.Run(3.1f);
        Assert.Equal("Your shift has started!", UI.topHintText.text);
        // At 3.1 s the worker walks at Forward 0.5. By 12.6 s the camera is back on the truck and
        // the truck is free again.
        Assert.Equal(0.5f, Find("Worker").GetComponent<Animator>().GetFloat("Forward"));
        Host.Run(9.5f);
        Assert.Equal(Truck.transform, Camera.target);
        // The minimap camera's first child is the marker that the radar made for ParkStop, and the
        // garage stop's radar mark is hidden.
        Assert.Equal("RadarMarker ParkStop", GameObject.Find("MiniMapCamera").transform.GetChild(0).name);
        Assert.False(Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Find("GarageStop").transform.Find("radar").gameObject.activeSelf);

        Drive("ParkStop");
        // At ParkStop, 3.1 s brings the pickup hint and marks Student3 as last; 9.5 s more turns
        // on the final radar.
        Host.Run(3.1f);
        Assert.Equal("Get in, your parents are waiting for you!", UI.topHintText.text);
        Assert.True(Find("Student3").GetComponent<StudentMoving>().isLastStudent);
        Host.Run(9.5f);
        Assert.True(Find("RadarFinal").activeSelf);

        Drive("FinalPoint");
        Host.Run(3.1f);
        // Reaching the final point hides its radar mark, and the end line begins with Thank.
        Assert.False(Find("FinalPoint").transform.Find("radar").gameObject.activeSelf);
        Assert.StartsWith("Thank", Line);
    }

    [Fact]
    public void Level10_StopResumesAfterNineAndAHalfSeconds_HospitalSendsTheDoctor()
    {
        Level(10);
        Drive("Stop");
        Host.Run(3.1f);
        Assert.Equal("Take him to the hospital!", UI.topHintText.text);
        // The truck is still held 12.4 s after entering and free by 12.6 s. It is then followed at
        // distance 8, with the final radar and game UI back.
        Host.Run(9.3f);
        Assert.True(Truck.GetComponent<Rigidbody>().isKinematic);
        Host.Run(0.2f);
        Assert.Equal(Truck.transform, Camera.target);
        Assert.Equal(8f, Camera.distance);
        Assert.False(Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Find("RadarFinal").activeSelf);
        Assert.True(Find("AllGameUI").activeSelf);

        Drive("FinalPoint");
        Host.Run(3.1f);
        // At the hospital the doctor walks at Forward 1.1 within 3.1 s, and the camera looks from
        // level10RefCamObject.
        Assert.Equal(1.1f, Find("doctor").GetComponent<Animator>().GetFloat("Forward"), 3);
        Assert.Equal("level10RefCamObject", Camera.target.name);
    }

    [Fact]
    public void EndDialogue_LocksOkWhileTyping_LastLineCompletesTheLevelAndTheMenuShowsIt()
    {
        // showConsent is set before the level; the menu checks at the end expect
        // ConsoliAds.Instance to stay uninitialized.
        PlayerPrefs.SetInt("showConsent", 1);
        Level(1);
        Hint.EnableHintOnEnd();
        Host.Run(0.3f);
        // At 0.3 s the first line is still typing, so this tap does nothing and the same line is
        // complete 2 s later.
        TapOk();
        Host.Run(2);
        Assert.Equal("Hi there! Your mission is to provide transport to the school kids.", Line);
        var ok = Find("OkButton").GetComponent<Button>();
        // A tap on a complete line starts the next one: OK locks and shows BtnNext until the line
        // is typed.
        TapOk();
        Assert.False(ok.interactable);
        Assert.Equal("BtnNext", ok.image.sprite.name);
        Host.Run(2);
        Assert.Equal("Drive smoothly in the neighborhood.", Line);
        Assert.True(ok.interactable);
        // On the last line the button shows BtnDone. The tap after it completes the level with 3
        // stars, unlocks level 2 and shows the complete hint.
        TapOk();
        Assert.Equal("BtnDone", ok.image.sprite.name);
        Host.Run(2);
        TapOk();
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal("Level 1 complete!", UI.topHintText.text);

        // The scene change is asked for inside a frame, so it happens at that frame's end. The
        // menu built then has had Awake and OnEnable only; its Start runs in the next Host.Frame.
        Host.Run(3.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Frame();
        Assert.True(Find("LSPanel").activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("Coming_From_OtherScene"));
        Assert.False(ConsoliAds.Instance.initialized);
        // After a second frame, level 2's button can be tapped and every filled star of level 1 is
        // shown.
        Host.Frame();
        Assert.True(MenuController.allLevels[1].GetComponent<Button>().interactable);
        Assert.All(MenuController.allLevels[0].transform.Find("FilledStars").Cast<Transform>(), star => Assert.True(star.gameObject.activeSelf));
    }

    [Theory]
    [InlineData(5, "Parent:Here is some small token of appreciation from ourside.", "Driver:Hi there! Here is the package from some kids parents.")]
    [InlineData(6, "Here is the fee for your services rendered!.", "This is a collection from some parents.")]
    public void EndDialogue_Levels5And6PauseHalfWayAndDriveOn(int level, string first, string third)
    {
        Level(level);
        Drive("level" + level + "EndPointStop");
        // At 3.1 s the parent walks at Forward 0.5 and the collect hint shows; 11 s later the
        // first line is typed and the final radar is on.
        Host.Run(3.1f);
        Assert.Equal(0.5f, Find("Parent").GetComponent<Animator>().GetFloat("Forward"));
        Assert.Equal("Collect package from parents!", UI.topHintText.text);
        Host.Run(11);
        Assert.Equal(first, Line);
        Assert.True(Find("RadarFinal").activeSelf);
        // Two taps 2 s apart close the dialogue halfway: the truck is free and followed again, and
        // no stars are stored yet.
        TapOk();
        Host.Run(2);
        TapOk();
        Assert.Equal(Truck.transform, Camera.target);
        Assert.Equal(8f, Camera.distance);
        Assert.False(Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, PlayerPrefs.GetInt("Level" + level + "Stars"));

        Drive("FinalPoint");
        // 5.5 s after the final point the third line is shown; two taps 3 s apart store 3 stars
        // and unlock the next level.
        Host.Run(5.5f);
        Assert.Equal(third, Line);
        TapOk();
        Host.Run(3);
        TapOk();
        Assert.Equal(3, PlayerPrefs.GetInt("Level" + level + "Stars"));
        Assert.Equal(level + 1, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void LevelComplete_NeverUnlocksPastTenOrLocksALevelAgain()
    {
        // Completing level 10 stores its 2 stars but leaves LevelsUnlocked at 10.
        PlayerPrefs.SetInt("LevelsUnlocked", 10);
        Level(10).LevelComplete_Direct(2);
        Assert.Equal(2, PlayerPrefs.GetInt("Level10Stars"));
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));

        // With 5 already unlocked, completing level 2 does not lower it to 3.
        PlayerPrefs.SetInt("LevelsUnlocked", 5);
        Level(2).LevelComplete_Direct(3);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void LostCargo_FailsTheLevelOnce_ThenBackToTheLevelSelection()
    {
        Level(1);
        var barrel = Make<BarrelFall>("Barrel");
        var log = Make<LogFall>("Log");
        // One frame passes before the collisions, so any Start of the new scripts has run.
        Host.Frame();
        var ground = Scenes.Make("Ground");
        ground.tag = "Ground";
        var road = new Collision(Scenes.Make("Road").AddComponent<BoxCollider>());
        // A hit on an object not tagged Ground keeps the level going.
        barrel.gameObject.SendMessage("OnCollisionEnter", road);
        Assert.True(Find("AllGameUI").activeSelf);
        barrel.gameObject.SendMessage("OnCollisionEnter", new Collision(ground.AddComponent<BoxCollider>()));
        Assert.Contains("barrel", UI.topHintText.text);
        Assert.False(Find("AllGameUI").activeSelf);
        // A second lost cargo leaves the first failure's hint, and no stars are stored.
        log.gameObject.SendMessage("OnCollisionEnter", new Collision(ground.GetComponent<BoxCollider>()));
        Assert.Contains("barrel", UI.topHintText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Stars"));
        // The scene is still build index 1 at 2.9 s and the menu, index 0, by 3.1 s, with the
        // level selection asked to show.
        Host.Run(2.9f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.2f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(MainMenuController.selectionshow);
    }

    [Fact]
    public void LogOnGroundAndTruckInWater_FailTheLevel()
    {
        Level(1);
        var log = Make<LogFall>("Log");
        Host.Frame();
        var ground = Scenes.Make("Ground");
        ground.tag = "Ground";
        log.gameObject.SendMessage("OnCollisionEnter", new Collision(ground.AddComponent<BoxCollider>()));
        Assert.Contains("log", UI.topHintText.text);

        // A new Level(1) gives the water check a level that has not failed. A crate falling in
        // leaves the hint empty; the truck plays the splash and shows the fell hint.
        Level(1);
        var water = Make<TruckFallArea>("Water");
        Enter(water.gameObject, Scenes.Make("Crate"));
        Assert.Null(UI.topHintText.text);
        Enter(water.gameObject, Truck);
        Assert.Contains("Audio/WaterSplash", UI.GetComponent<AudioSource>().played);
        Assert.Contains("fell", UI.topHintText.text);
    }

    [Fact]
    public void Headlights_ClickTurnsThemOffAndOnWithTheButtonsSprite()
    {
        Level(1);
        var button = Find("LightButton");
        // Each click swaps both headlights and the button's sprite, starting from lights on.
        button.GetComponent<LightBtnToggle>().BtnLightClick();
        Assert.False(Find("LeftLight").activeSelf);
        Assert.False(Find("RightLight").activeSelf);
        Assert.Equal("LightsOff", button.GetComponent<Image>().sprite.name);
        button.GetComponent<LightBtnToggle>().BtnLightClick();
        Assert.True(Find("LeftLight").activeSelf);
        Assert.Equal("LightsOn", button.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Speedometer_FedTheTrucksSpeedByTheGameManager()
    {
        var gm = Level(1);
        var needle = Find("SpeedoNeedle").transform;
        // At rest the needle stands at 96.6 degrees. One frame at half maxSpeed brings it to 0.35,
        // and one at twice maxSpeed to -95.9.
        Assert.Equal(96.6f, needle.eulerAngles.z, 3);
        Truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, gm.maxSpeed / 2);
        Host.Frame();
        Assert.Equal(0.35f, needle.eulerAngles.z, 3);
        Truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, gm.maxSpeed * 2);
        Host.Frame();
        Assert.Equal(-95.9f, needle.eulerAngles.z, 3);
    }
}
