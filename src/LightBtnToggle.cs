/*
 * Toggles the truck's headlights from a UI button, swapping the button sprite and switching every
 * child of the truck's HeadLights object on or off.
 */
using UnityEngine;

public class LightBtnToggle : MonoBehaviour
{
    public GameManager GM;
    public Sprite[] ImagesToggle;
    bool lightsOff;

    // Start is called before the first frame update
    void Start()
    {

    }
    public void BtnLightClick()
    {
        // lightsOff starts false, so the first click turns the lights off and shows
        // ImagesToggle[0]; ImagesToggle needs at least two sprites.
        lightsOff = !lightsOff;
        if (lightsOff)
        {
            this.GetComponent<UnityEngine.UI.Button>().image.sprite = ImagesToggle[0];

            foreach (Transform childTransform in GM.Truck.transform.Find("HeadLights").transform)
            {
                childTransform.gameObject.SetActive(false);
            }
        }
        else
        {
            this.GetComponent<UnityEngine.UI.Button>().image.sprite = ImagesToggle[1];

            foreach (Transform childTransform in GM.Truck.transform.Find("HeadLights").transform)
            {
                childTransform.gameObject.SetActive(true);
            }
        }
    }
}
