using System.Reflection;
using Firebase.Analytics;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in keeps global state (objects, time, PlayerPrefs): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh run of the app, with the two scenes registered.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        typeof(PiranhaScript).GetField("GameStart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        typeof(loading).GetField("mIsFirstTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        MainMenuController.selectionshow = false;
        ConsoliAds.Instance = null;
        FirebaseAnalytics.events.Clear();
        FirebaseAnalytics.collectionEnabled = false;
        GameAnalytics.initializations = 0;
    }

    protected static GameObject Find(string name) => Scenes.Find(name);

    /// <summary>The menu scene, consent already answered unless told otherwise, after one frame.</summary>
    protected static void Menu(bool answered = true)
    {
        if (answered) PlayerPrefs.SetInt("showConsent", 1);
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    /// <summary>The level scene for the level, after one frame.</summary>
    protected static GameManager Level(int level)
    {
        PlayerPrefs.SetInt("NUMBER", level);
        SceneManager.LoadScene(1);
        Host.Frame();
        return Find("GameManager").GetComponent<GameManager>();
    }

    /// <summary>An object with one behaviour, set up as the inspector would, then woken.</summary>
    protected static T Make<T>(string name, System.Action<T> setup = null) where T : MonoBehaviour, new()
    {
        T behaviour = null;
        Host.Build(() =>
        {
            behaviour = Scenes.Make(name).AddComponent<T>();
            setup?.Invoke(behaviour);
        });
        return behaviour;
    }

    /// <summary>The truck drives into a trigger, as the physics engine reports it.</summary>
    protected static void Enter(GameObject trigger, GameObject other) =>
        trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>());

    protected static MainMenuController MenuController => Find("MainMenu").GetComponent<MainMenuController>();
    protected static UIController UI => GameObject.Find("UIController").GetComponent<UIController>();
}
