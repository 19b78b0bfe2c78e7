/*
 * Drives a forklift's fork carriage from two UI scrollbars: the vertical one sets the carriage
 * height and the horizontal one sets how far apart the left and right forks sit. Each scroll
 * handler restarts a coroutine that steps the position 0.01 units per frame toward the target.
 * While moving it plays a lift clip on the UI controller's audio source, and on arrival it plays a
 * stop clip. Entering a trailer or oil-truck trigger sets a floor height below which lowering
 * forks are held, and leaving one resets that floor to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ForkliftForks : MonoBehaviour
{
    public Scrollbar verticalScroll;
    public Scrollbar horizontalScroll;
    /// <summary>
    /// Lowest height the forks may reach while inside a trailer or oil truck, and 0 outside either.
    /// </summary>
    private float mLowerLimit;

    private GameObject mLeftFork;
    private GameObject mRightFork;
    private UIController mUiController;
    AudioClip forkLiftLift;
    AudioClip forkLiftStop;
    AudioSource uiControllerAudioSource;

    /// <summary>
    /// Set by the trigger handlers; while true, lowering is clamped at mLowerLimit.
    /// </summary>
    [SerializeField] private bool m_IsInTrailer;

    // Use this for initialization
    private void Start()
    {
        // The children must be named exactly LeftFork and RightFork, and a UIController object
        // with an AudioSource must exist, or these lookups throw.
        mLeftFork = transform.Find("LeftFork").gameObject;
        mRightFork = transform.Find("RightFork").gameObject;
        mUiController = GameObject.Find("UIController").GetComponent<UIController>();
        forkLiftLift = Resources.Load("Audio/ForkliftLifting") as AudioClip;
        forkLiftStop = Resources.Load("Audio/ForkliftStop") as AudioClip;
        uiControllerAudioSource = mUiController.gameObject.GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Trailer"))
        {
            m_IsInTrailer = true;
            // Each tag has its own floor: 1.81 for a trailer and about 2.2 for an oil truck.
            mLowerLimit = 1.81F;
        }

        if (coll.gameObject.CompareTag("OilTruck"))
        {
            m_IsInTrailer = true;
            mLowerLimit = 2.19999F;
        }
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.CompareTag("Trailer"))
        {
            m_IsInTrailer = false;
            mLowerLimit = 0f;
        }

        if (coll.gameObject.CompareTag("OilTruck"))
        {
            m_IsInTrailer = false;
            mLowerLimit = 0f;
        }
    }

    public void OnVerticalScroll()
    {
        // Maps the scrollbar's 0..1 value to a target local height of 0.7..2.76, so for example
        // 0.5 gives 0.5 * 2.06 + 0.7 = 1.73.
        var newHeight = verticalScroll.value * 2.06f + 0.7f;
        // Stopping by name works because the coroutine is also started by name, so a new slider
        // value replaces the running move instead of leaving two coroutines writing the position.
        StopCoroutine("VerticalScrolling");
        StartCoroutine("VerticalScrolling", newHeight);
    }

    private IEnumerator VerticalScrolling(float newHeight)
    {
        // Starts from the current height, so an interrupted move continues from wherever the forks
        // stopped.
        var currentHeight = gameObject.transform.localPosition.y;

        if (newHeight - currentHeight > 0)
        {
            // The height is written before it is incremented, so raising ends with the forks up to
            // 0.01 below the target.
            while (newHeight > currentHeight)
            {
                // The lift clip is restarted only when nothing is playing, so it repeats for the
                // length of the move.
                if (!uiControllerAudioSource.isPlaying)
                    uiControllerAudioSource.PlayOneShot(forkLiftLift);
                gameObject.transform.localPosition = new Vector3(
                    gameObject.transform.localPosition.x,
                    currentHeight,
                    gameObject.transform.localPosition.z);
                currentHeight += 0.01f;
                yield return new WaitForEndOfFrame();
            }

            // Stops the source before playing the stop clip.
            uiControllerAudioSource.Stop();
            uiControllerAudioSource.PlayOneShot(forkLiftStop);
        }
        else
        {
            // Lowering decrements before writing, so the forks can end up to 0.01 below the
            // target.
            while (newHeight < currentHeight)
            {
                currentHeight -= 0.01f;
                //checking for trailer
                if (!m_IsInTrailer)
                {
                    if (!uiControllerAudioSource.isPlaying)
                        uiControllerAudioSource.PlayOneShot(forkLiftLift);
                    gameObject.transform.localPosition = new Vector3(
                        gameObject.transform.localPosition.x,
                        currentHeight,
                        gameObject.transform.localPosition.z);
                }
                else
                {
                    // Inside a trailer the position is held at mLowerLimit while currentHeight
                    // keeps falling, so the loop still runs until it reaches the target, and this
                    // branch starts no lift sound. For example, a target of 0.7 with a limit of
                    // 1.81 leaves the forks at 1.81.
                    if (currentHeight < mLowerLimit)
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x,
                            mLowerLimit,
                            gameObject.transform.localPosition.z);
                    else
                        gameObject.transform.localPosition = new Vector3(
                            gameObject.transform.localPosition.x,
                            currentHeight,
                            gameObject.transform.localPosition.z);
                }

                yield return new WaitForEndOfFrame();
            }

            uiControllerAudioSource.Stop();
            uiControllerAudioSource.PlayOneShot(forkLiftStop);
        }
    }


    public void OnHorizontalScroll()
    {
        StopCoroutine("HorizontalScrolling");
        StartCoroutine("HorizontalScrolling");
    }

    private IEnumerator HorizontalScrolling()
    {
        // Only the right fork's position decides the direction and when the loop ends; the left
        // fork moves by the same step in the opposite direction from wherever it currently is.
        var currentLeftWidth = mLeftFork.gameObject.transform.localPosition.x;
        var currentRightWidth = mRightFork.gameObject.transform.localPosition.x;

        // The slider's 0..1 range maps the left fork to -0.18..-0.5 and the right fork to
        // 0.42..0.74, so both spread outward by 0.32; for example 0.5 gives -0.34 and 0.58.
        var newLeftWidth = horizontalScroll.value * -0.32f - 0.18f;
        var newRightWidth = horizontalScroll.value * 0.32f + 0.42f;

        if (newRightWidth - currentRightWidth > 0)
        {
            while (newRightWidth > currentRightWidth)
            {
                if (!uiControllerAudioSource.isPlaying)
                    uiControllerAudioSource.PlayOneShot(forkLiftLift);
                // Here the step is applied before the write, so the right fork may end up to 0.01
                // past its target.
                currentRightWidth += 0.01f;
                mRightFork.gameObject.transform.localPosition = new Vector3(currentRightWidth,
                    mRightFork.gameObject.transform.localPosition.y, mRightFork.gameObject.transform.localPosition.z);
                // The left fork moves outward, toward more negative x, in step with the right
                // fork.
                currentLeftWidth -= 0.01f;
                mLeftFork.gameObject.transform.localPosition = new Vector3(currentLeftWidth,
                    mLeftFork.gameObject.transform.localPosition.y, mLeftFork.gameObject.transform.localPosition.z);
                yield return new WaitForEndOfFrame();
            }

            uiControllerAudioSource.Stop();
            uiControllerAudioSource.PlayOneShot(forkLiftStop);
        }
        else
        {
            while (newRightWidth < currentRightWidth)
            {
                if (!uiControllerAudioSource.isPlaying)
                    uiControllerAudioSource.PlayOneShot(forkLiftLift);
                currentRightWidth -= 0.01f;
                mRightFork.gameObject.transform.localPosition = new Vector3(currentRightWidth,
                    mRightFork.gameObject.transform.localPosition.y, mRightFork.gameObject.transform.localPosition.z);
                currentLeftWidth += 0.01f;
                mLeftFork.gameObject.transform.localPosition = new Vector3(currentLeftWidth,
                    mLeftFork.gameObject.transform.localPosition.y, mLeftFork.gameObject.transform.localPosition.z);
                yield return new WaitForEndOfFrame();
            }

            uiControllerAudioSource.Stop();
            uiControllerAudioSource.PlayOneShot(forkLiftStop);
        }
    }
}
