using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene's UI: the level being played, the panels that the level scripts show and hide,
/// and the top hint line.
/// </summary>
public class UIController : MonoBehaviour
{
    public int levelNumber;
    public AudioClip buttonPress;
    public GameObject InGameUI;
    public GameObject EndHintUI;
    public Sprite[] BtnImages;
    public GameObject levelEndPoint;
    public GameObject radarPrefabFinal;
    public GameObject fuelToview;
    public Text topHintText;

    void Awake()
    {
        // MainMenuController stores the chosen level under NUMBER before loading this scene. Read
        // in Awake so that every script's Start already sees it.
        levelNumber = PlayerPrefs.GetInt("NUMBER", 1);
    }

    public void EnableTopHint(string text)
    {
        topHintText.text = text;
    }
}
