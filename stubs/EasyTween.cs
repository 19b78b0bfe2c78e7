// Stand-in for the EasyTween UI animation package: a small working replacement. Each
// OpenCloseObjectAnimation toggles the animated object between open (shown) and closed (hidden);
// the slide or fade itself is not drawn here.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public GameObject animatedObject;

    public bool IsOpen { get; private set; }

    public void OpenCloseObjectAnimation()
    {
        IsOpen = !IsOpen;
        if (animatedObject) animatedObject.SetActive(IsOpen);
    }
}
