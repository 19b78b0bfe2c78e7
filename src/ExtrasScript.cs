/*
 * Sets a character's starting animation state once at start by copying eight Inspector booleans
 * into eight Animator bool parameters. Later changes to the booleans have no effect.
 */
using UnityEngine;

public class ExtrasScript : MonoBehaviour {

    public bool walkingStart;
    public bool explainingTalkStart;
    public bool questionTalkStart;
    public bool pointTalkStart;
    public bool sittingStart;
    public bool hitting1;
    public bool hitting2;
    public bool gettingHit;

    private Animator animator;

    // Use this for initialization
    void Start () {
        animator = gameObject.GetComponent<Animator>();
        animator.SetBool("Walking", walkingStart);
        animator.SetBool("TalkingExplaining", explainingTalkStart);
        animator.SetBool("TalkingQuestion", questionTalkStart);
        animator.SetBool("TalkingPointing", pointTalkStart);
        animator.SetBool("Sitting", sittingStart);
        // These names must match the Animator's parameters exactly, including the space in Hitting
        // 1 and Hitting 2.
        animator.SetBool("Hitting 1", hitting1);
        animator.SetBool("Hitting 2", hitting2);
        animator.SetBool("GettingHit", gettingHit);
    }
}
