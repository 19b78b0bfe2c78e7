// Stand-in for NGUI's tweens (TweenPosition, TweenRotation, TweenScale) and EventDelegate: a small
// working replacement written from the scripts' calls. A play runs the tween from its current point
// towards "to" (forward) or "from" (reverse) over duration seconds in Update; when a play reaches
// its end, the callbacks in onFinished run, and the one-shot ones are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;
    readonly bool oneShot;

    EventDelegate(Callback callback, bool oneShot)
    {
        this.callback = callback;
        this.oneShot = oneShot;
    }

    /// <summary>Adds the callback to the list, once; a one-shot callback is dropped after it runs.</summary>
    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (!list.Exists(d => d.callback == callback)) list.Add(new EventDelegate(callback, oneShot));
    }

    /// <summary>Runs each callback in the list, dropping the one-shot ones.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToArray())
        {
            if (d.oneShot) list.Remove(d);
            d.callback();
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public readonly List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction;

    public void PlayForward() => direction = 1;
    public void PlayReverse() => direction = -1;

    void Update()
    {
        if (direction == 0) return;
        float end = direction > 0 ? 1f : 0f;
        factor = duration <= 0f ? end : Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        Apply(factor);
        if (factor != end) return;
        direction = 0;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void Apply(float f);

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float f) => from + (to - from) * f;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) => transform.localPosition = Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) => transform.localRotation = Quaternion.Euler(Lerp(from, to, f));
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float f) => transform.localScale = Lerp(from, to, f);
}
