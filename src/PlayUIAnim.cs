using UnityEngine;

/// <summary>
/// A menu element's animation, played after its delay: each PlayAnim toggles the element between
/// shown and hidden through the EasyTween on the same object.
/// </summary>
public class PlayUIAnim : MonoBehaviour
{
    public float delay;

    public void PlayAnim()
    {
        GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
}
