// A small working replacement for the LeanTween tween library, not the library: only the calls that the
// scripts in src/ make. Each frame the engine stand-in moves every tween's value from where it stood when the
// tween began towards its target along the ease, calls the completion when done, and drops the tweens of
// destroyed objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { linear, easeInCubic, easeOutSine, easeInOutSine }

public class LTDescr
{
    internal GameObject target;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal float time, delay, passed;
    internal Action onComplete;
    LeanTweenType ease;
    bool begun;

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    // Moves the value by one frame; true once it stands at the target.
    internal bool Advance(float deltaTime)
    {
        if (delay > 0)
        {
            delay -= deltaTime;
            return false;
        }
        if (!begun)
        {
            from = get();
            begun = true;
        }
        passed += deltaTime;
        float t = time > 0 ? Math.Min(passed / time, 1) : 1;
        set(t >= 1 ? to : from + (to - from) * Ease(t));
        return t >= 1;
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
            default: return t;
        }
    }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int capacity = int.MaxValue;

    // Room for that many tweens at once; one more is refused with an error.
    public static void init(int maxSimultaneousTweens)
    {
        capacity = maxSimultaneousTweens;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, to, time, () => gameObject.transform.position, v => gameObject.transform.position = v);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, to, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v);

    public static LTDescr scaleX(GameObject gameObject, float to, float time) =>
        Add(gameObject, new Vector3(to, 0, 0), time, () => new Vector3(gameObject.transform.localScale.x, 0, 0),
            v => gameObject.transform.localScale = new Vector3(v.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z));

    // Turns through the euler angles, so 730 degrees about z is two turns.
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, to, time, () => gameObject.transform.rotation.eulerAngles, v => gameObject.transform.rotation = Quaternion.Euler(v));

    // The alpha of the object's sprite.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        return Add(gameObject, new Vector3(to, 0, 0), time, () => new Vector3(renderer.color.a, 0, 0), v =>
        {
            Color color = renderer.color;
            color.a = v.x;
            renderer.color = color;
        });
    }

    static LTDescr Add(GameObject target, Vector3 to, float time, Func<Vector3> get, Action<Vector3> set)
    {
        var tween = new LTDescr { target = target, to = to, time = time, get = get, set = set };
        if (tweens.Count < capacity)
            tweens.Add(tween);
        else
            Debug.LogError("LeanTween: no room for more than " + capacity + " tweens");
        return tween;
    }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToList())
            if (tween.Advance(deltaTime))
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
    }
}
