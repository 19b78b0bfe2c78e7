// Stand-in for NGUI's tweens (TweenPosition, TweenRotation, TweenScale) and EventDelegate: a small
// working replacement written from the scripts' calls. A play runs the tween from its current point
// towards "to" (forward) or "from" (reverse) over duration seconds in Update; when a play reaches
// its end, the callbacks given to AddOnFinished run.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    int direction;
    readonly List<EventDelegate.Callback> onFinished = new List<EventDelegate.Callback>();

    public void PlayForward() => direction = 1;
    public void PlayReverse() => direction = -1;

    /// <summary>Adds a callback for the end of every later play; the same callback is kept once.</summary>
    public void AddOnFinished(EventDelegate.Callback callback)
    {
        if (!onFinished.Contains(callback)) onFinished.Add(callback);
    }

    void Update()
    {
        if (direction == 0) return;
        float end = direction > 0 ? 1f : 0f;
        factor = duration <= 0f ? end : Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        Apply(factor);
        if (factor != end) return;
        direction = 0;
        foreach (var callback in onFinished.ToArray()) callback();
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
