// The host's part, as Unity's scene files would do it: builds the menu scene (build index 0) and the
// level scene (build index 1) from the game's own classes, fills the fields that the inspector
// fills, and registers both with the stand-in's SceneManager. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    /// <summary>
    /// Maps each name to the last object Make built under it. Later builds overwrite earlier ones.
    /// For example, all ten level buttons make a "FilledStars", so Find("FilledStars") gives
    /// Level10's. Entries are never removed, so objects of a scene loaded earlier stay reachable
    /// here.
    /// </summary>
    static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

    public static void Register()
    {
        // BuildMenu and BuildLevel are handed over as delegates and are not run here.
        Host.RegisterScene(0, BuildMenu);
        Host.RegisterScene(1, BuildLevel);
    }

    /// <summary>The last object built under that name, active or not.</summary>
    public static GameObject Find(string name) => built[name];

    /// <summary>
    /// The parent is attached before localPosition is set, so x and z are relative to the parent,
    /// or world values when there is none. y is always 0. The active flag is applied last.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, 0, z);
        go.SetActive(active);
        built[name] = go;
        return go;
    }

    public static AudioClip Clip(string path) => Resources.Load<AudioClip>(path);

    /// <summary>
    /// EasyTween's animatedObject is left unset here. With the EasyTween stub, each toggle then
    /// only flips IsOpen and shows or hides nothing.
    /// </summary>
    static GameObject MenuItem(string name, GameObject parent, float delay)
    {
        var item = Make(name, parent);
        item.AddComponent<EasyTween>();
        item.AddComponent<PlayUIAnim>().delay = delay;
        return item;
    }

    /// <summary>
    /// Every level button starts non-interactable, with three inactive stars. Program reads both
    /// later as the unlock and star state.
    /// </summary>
    static GameObject LevelButton(int level, GameObject parent)
    {
        var button = Make("Level" + level, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>().interactable = false;
        var stars = Make("FilledStars", button);
        for (int i = 1; i <= 3; i++) Make("Star" + i, stars, false);
        return button;
    }

    static void BuildMenu()
    {
        Make("ConsoliAds").AddComponent<ConsoliAds>();
        var camera = Make("MainMenuCamera");
        camera.AddComponent<AudioSource>().clip = Clip("Audio/MenuMusic");
        // The menu camera carries the menu music clip, but its listener is switched off.
        camera.AddComponent<AudioListener>().enabled = false;

        var splash = Make("Splash");
        var splashScript = splash.AddComponent<PiranhaScript>();
        splashScript.BG = Make("BG", splash);
        splashScript.BG.AddComponent<Image>();
        splashScript.Logo = Make("Logo", splash).AddComponent<Image>();
        splashScript.ParentObject = splash;
        // This is a root object built inactive; Program reports when it becomes active.
        splashScript.BGMainMenuSound = Make("BGMainMenuSound", null, false);
        splashScript.BGMainMenuSound.AddComponent<AudioSource>();

        var fade = Make("FadePanel");
        fade.AddComponent<EasyTween>();
        fade.AddComponent<PlayUIAnim>();

        var loadingScreen = Make("LoadingScreen", null, false);
        loadingScreen.AddComponent<LoadingStartScript>();
        Make("Bar", loadingScreen).AddComponent<Slider>().maxValue = 100;

        var menu = Make("MainMenu", null, false);
        menu.AddComponent<AudioSource>();
        var controller = menu.AddComponent<MainMenuController>();
        controller.Button_Sound = Clip("Audio/Button");
        controller.MMPanel = Make("MMPanel", menu, false);
        // Delays step by 0.1 in array order: PlayButton 0, MoreButton 0.1, RateButton 0.2,
        // SettingsButton 0.3.
        controller.MMItems = new[] { "Play", "More", "Rate", "Settings" }
            .Select((name, i) => MenuItem(name + "Button", controller.MMPanel, 0.1f * i)).ToArray();
        controller.LSPanel = Make("LSPanel", menu, false);
        var levels = MenuItem("Levels", controller.LSPanel, 0.1f);
        controller.LSItems = new[] { levels, MenuItem("BackToMenu", controller.LSPanel, 0.2f) };
        // Level1 to Level10 are built under "Levels". Ten matches GameManager, which unlocks no
        // level past 10.
        controller.allLevels = Enumerable.Range(1, 10).Select(level => LevelButton(level, levels)).ToArray();
        controller.FadePanel = fade;
        controller.loading = loadingScreen;
        controller.NG_Splash = splash;
        controller.rateUsPanel = Make("RateUsPanel", menu, false);
        controller.SettingsPanel = Make("SettingsPanel", menu);
        // Options is built inactive, so the first toggle of this EasyTween shows it.
        controller.SettingsPanel.AddComponent<EasyTween>().animatedObject = Make("Options", controller.SettingsPanel, false);
        controller.lowQ = Make("LowQ", controller.SettingsPanel).AddComponent<Button>();
        controller.highQ = Make("HighQ", controller.SettingsPanel).AddComponent<Button>();
        controller.menuCam = camera;

        var disclaimerScreen = Make("Loading");
        var load = disclaimerScreen.AddComponent<loading>();
        load.Mainmenu = menu;
        load.fadePanel = fade;
        load.disclaimer = Make("Disclaimer", disclaimerScreen);
        load.backButton = Make("BackButton", menu);

        // Last, so that its pause outlasts the loading screen's timeScale = 1 in Start.
        var consentObject = Make("Consent");
        var consent = consentObject.AddComponent<ConsentScript>();
        consent.PrivacyLink = "http://studio.example/privacy.html";
        consent.dialog = Make("ConsentDialog", consentObject, false);
    }

    static GameObject Walker(string name, GameObject parent, float x, float z)
    {
        var walker = Make(name, parent, true, x, z);
        walker.AddComponent<Animator>();
        walker.AddComponent<CapsuleCollider>();
        return walker;
    }

    /// <summary>A level end point: a trigger with its halo, marker cylinder, camera target and radar.</summary>
    static GameObject EndPoint(string name, GameObject parent, int level, float z)
    {
        var point = Make(name, parent, true, 0, z);
        point.AddComponent<BoxCollider>();
        point.AddComponent<Halo>();
        Make("Cylinder", point).AddComponent<MeshRenderer>();
        // The camera target sits 5 units behind the point on z.
        Make("level" + level + "RefCamObject", point, true, 0, -5);
        Make("radar", point);
        point.AddComponent<LevelEndCollision>();
        return point;
    }

    static void BuildLevel()
    {
        // This is the same key, with the same default 1, that UIController reads in Awake. The
        // scene's contents therefore match ui.levelNumber.
        int level = PlayerPrefs.GetInt("NUMBER", 1);

        var ui = Make("UI");
        var feul = Make("Feul", ui);
        feul.AddComponent<Slider>().maxValue = 100;
        feul.AddComponent<TweenPosition>();
        feul.AddComponent<TweenScale>();
        Make("PetrolLogo", feul);
        var inGameUI = Make("AllGameUI", ui);
        var controls = Make("Controls", inGameUI);
        Make("VehicleDamage", Make("CarUI", controls)).AddComponent<Slider>();
        // This label becomes UIController.topHintText, where GameManager writes the complete and
        // failed messages.
        var topHint = Make("TopHint", ui).AddComponent<Text>();

        var endHint = Make("EndHintUI", ui);
        Make("Text", endHint).AddComponent<Text>();
        var okButton = Make("OkButton", endHint);
        okButton.AddComponent<Image>();
        okButton.AddComponent<Button>().interactable = false;
        // "from" is left at zero, so with the NGUI stub a forward play moves the panel from the
        // origin to y 300.
        endHint.AddComponent<TweenPosition>().to = new Vector3(0, 300, 0);
        endHint.AddComponent<HintTextScript>();

        var fuelToView = Make("FuelToView", ui, false);
        fuelToView.AddComponent<Slider>().maxValue = 100;
        fuelToView.AddComponent<TweenPosition>();
        fuelToView.AddComponent<TweenScale>().to = new Vector3(1, 1, 1);

        var pointUI = Make("PointUI", ui);
        Make("PointText", pointUI).AddComponent<Text>();
        // This is the same object that the line above made, looked up by name to add a second
        // component.
        built["PointText"].AddComponent<AutoType>();
        Make("Next", pointUI).AddComponent<Button>();
        Make("OK", pointUI).AddComponent<Image>();
        var brief = Make("MissionBrief").AddComponent<CustomTriggerActionScript>();
        brief.PointUI = pointUI;
        var lines = new[] { "", "Follow the radar to the marked point.", "Drive carefully." };
        // All ten levels share one array whose first line is empty.
        brief.levelText1 = brief.levelText2 = brief.levelText3 = brief.levelText4 = brief.levelText5 = lines;
        brief.levelText6 = brief.levelText7 = brief.levelText8 = brief.levelText9 = brief.levelText10 = lines;

        var truck = Make("Truck");
        truck.tag = "OilTruck";
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<BoxCollider>();
        truck.AddComponent<AudioSource>();
        var bus = Make("School_Bus3", truck);
        // The three seats get x 2, 1 and 0 under the bus.
        for (int i = 0; i < 3; i++) Make("BusPos" + i, bus, true, 2 - i);
        for (int i = 1; i <= 2; i++) Make("Door" + i, bus).AddComponent<TweenPosition>().to = new Vector3(0, 0, 0.8f);
        Make("Engine", truck).AddComponent<GasMotor>().power = 100;
        var lights = Make("HeadLights", truck);
        Make("LeftLight", lights);
        Make("RightLight", lights);
        truck.AddComponent<CustomTruckScript>();
        truck.AddComponent<CustomFeulScript>().multiplierFeul = 0.01f;
        var damage = truck.AddComponent<CustomCarDamageScript>();
        damage.smokeLightFront = Make("SmokeLightFront", truck, false).AddComponent<ParticleSystem>();
        damage.smokeLightBack = Make("SmokeLightBack", truck, false).AddComponent<ParticleSystem>();
        damage.smokeHeavyFront = Make("SmokeHeavyFront", truck, false).AddComponent<ParticleSystem>();

        var camera = Make("MainCamera");
        var follow = camera.AddComponent<SmoothFollow>();
        follow.target = truck.transform;
        // With the SmoothFollow stub, the camera sits at the truck's position plus (0, 4, -8)
        // after each frame.
        follow.distance = 8;
        follow.height = 4;
        Make("MiniMapCamera").AddComponent<Radar>();

        // The level's end points, with the people that their scenes move, 50 units ahead.
        var points = Make("EndPointLevel" + level, null, true, 0, 50);
        var students = Make("Students", points);
        // The students stand at local x 3, 4 and 5.
        for (int i = 1; i <= 3; i++) Walker("Student" + i, students, 2 + i, 0).AddComponent<StudentMoving>();
        Walker("Parent", Make("Parents", points), 3, 0);
        Walker("Worker", points, 3, 0);
        Walker("BossMain", points, 3, 0);
        Walker("doctor", points, 3, 0);
        // Levels with no entry here (1, 7, 8 and 9) get only the final point.
        var stops = new Dictionary<int, string[]>
        {
            [2] = new[] { "Stop" }, [3] = new[] { "Stop" }, [4] = new[] { "GarageStop", "ParkStop" },
            [5] = new[] { "level5EndPointStop" }, [6] = new[] { "level6EndPointStop" }, [10] = new[] { "Stop" },
        };
        float z = 0;
        // Each stop is 50 units further along z. For level 4, GarageStop sits at local 0 and
        // ParkStop at 50, and the final point follows at 100, giving world z 50, 100 and 150.
        foreach (var stop in stops.TryGetValue(level, out var names) ? names : new string[0])
        {
            EndPoint(stop, points, level, z);
            z += 50;
        }
        // Levels 2 and 3 end at "School", 8 and 9 at "Garage", and every other level at
        // "FinalPoint".
        var final = EndPoint(level == 2 || level == 3 ? "School" : level == 8 || level == 9 ? "Garage" : "FinalPoint", points, level, z);
        Make("SchoolRefPos", final, true, 0, -5);
        Make("schoolEndpointRef", final, true, 6, 0);
        // The level 7 fuel station stands at world z 25, halfway to that level's final point at
        // world z 50.
        if (level == 7)
        {
            var station = Make("FuelStation", null, true, 0, 25);
            station.AddComponent<BoxCollider>();
            station.AddComponent<RefillFeul>();
        }

        var uiController = Make("UIController");
        uiController.AddComponent<AudioSource>();
        var uic = uiController.AddComponent<UIController>();
        uic.buttonPress = Clip("Audio/ButtonPress");
        uic.InGameUI = inGameUI;
        uic.EndHintUI = endHint;
        // Index 0 is the Next sprite and index 1 the Done sprite.
        uic.BtnImages = new[] { new Sprite("BtnNext"), new Sprite("BtnDone") };
        // UIController gets the EndPointLevelN root, with every stop and the final point beneath
        // it.
        uic.levelEndPoint = points;
        uic.radarPrefabFinal = Make("RadarFinal", null, false);
        uic.fuelToview = fuelToView;
        uic.topHintText = topHint;

        var gameManager = Make("GameManager");
        gameManager.AddComponent<AudioSource>();
        var gm = gameManager.AddComponent<GameManager>();
        gm.Truck = truck;
        gm.car_Cam = camera;
        gm.uicontroller = uic;
        // The needle sits under Controls. Each frame, GameManager.Update passes it the truck's
        // speed against a maximum of 30.
        gm.speedoMeter = Make("SpeedoNeedle", controls).AddComponent<SpeedoMeter>();
        var lightButton = Make("LightButton", controls);
        lightButton.AddComponent<Image>();
        lightButton.AddComponent<Button>();
        var lightToggle = lightButton.AddComponent<LightBtnToggle>();
        lightToggle.GM = gm;
        lightToggle.ImagesToggle = new[] { new Sprite("LightsOff"), new Sprite("LightsOn") };
    }
}
