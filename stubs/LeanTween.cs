// A small replacement for LeanTween: each tween moves one value of a transform evenly over its time,
// driven by the engine stand-in's frame loop, and calls its on-complete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float passed;
    internal Action<float> apply;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    internal static List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        float from = transform.position.x;
        return Add(gameObject, time, part => transform.position = new Vector3(from + (to - from) * part, transform.position.y, transform.position.z));
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        float from = transform.position.y;
        return Add(gameObject, time, part => transform.position = new Vector3(transform.position.x, from + (to - from) * part, transform.position.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        float from = transform.localPosition.y;
        return Add(gameObject, time, part => transform.localPosition = new Vector3(transform.localPosition.x, from + (to - from) * part, transform.localPosition.z));
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        Vector3 from = transform.localRotation.eulerAngles;
        // The short way round: from 355 to 15 turns 20 degrees.
        float turn = ((to - from.z) % 360 + 540) % 360 - 180;
        return Add(gameObject, time, part => transform.localRotation = Quaternion.Euler(from.x, from.y, from.z + turn * part));
    }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform transform = gameObject.transform;
        Quaternion from = transform.localRotation;
        return Add(gameObject, time, part => transform.localRotation = from * Quaternion.AngleAxis(add * part, axis));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        Vector3 from = transform.localScale;
        return Add(gameObject, time, part => transform.localScale = Vector3.Lerp(from, to, part));
    }

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        LTDescr tween = new LTDescr { target = target, time = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    // Tweens of a destroyed object stop.
    internal static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.passed += Time.deltaTime;
            float part = Math.Min(1f, tween.passed / tween.time);
            tween.apply(part);
            if (part >= 1f)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
