// Stand-in for the LeanTween tweening library: value tweens, delayed calls and moves along x or y,
// with an optional ease-out, driven every frame by the Update of a hidden scene object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float from;
    internal float to = 1;
    internal float time;
    internal float passed;
    internal bool easeOutQuad;
    internal bool cancelled;
    internal Action<float> apply;
    internal Action<float> onUpdate;
    internal Action onComplete;

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setEaseOutQuad()
    {
        easeOutQuad = true;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Advances by dt; true once the tween has finished.</summary>
    internal bool Advance(float dt)
    {
        passed += dt;
        float t = time > 0 ? Mathf.Clamp01(passed / time) : 1;
        float value = from + (to - from) * (easeOutQuad ? 1 - (1 - t) * (1 - t) : t);
        apply?.Invoke(value);
        onUpdate?.Invoke(value);
        if (t < 1)
        {
            return false;
        }
        onComplete?.Invoke();
        return true;
    }
}

public static class LeanTween
{
    private static GameObject driver;
    private static List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>The hidden object whose Update runs the tweens.</summary>
    class Driver : MonoBehaviour
    {
        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.cancelled && tween.Advance(Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    static LTDescr Add(GameObject target, float from, float to, float time)
    {
        // A new scene has no driver yet: the old scene's tweens go with the old driver.
        if (driver == null)
        {
            tweens = new List<LTDescr>();
            driver = new GameObject("~LeanTween");
            driver.AddComponent<Driver>();
        }
        var tween = new LTDescr { target = target, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr value(float from, float to, float time)
    {
        return Add(null, from, to, time);
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return delayedCall(null, delayTime, callback);
    }

    /// <summary>A delayed call bound to gameObject, so cancelling that object cancels it.</summary>
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Add(gameObject, 0, 1, delayTime).setOnComplete(callback);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        var tween = Add(gameObject, gameObject.transform.position.x, to, time);
        tween.apply = x =>
        {
            var p = gameObject.transform.position;
            gameObject.transform.position = new Vector3(x, p.y, p.z);
        };
        return tween;
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        var tween = Add(gameObject, gameObject.transform.position.y, to, time);
        tween.apply = y =>
        {
            var p = gameObject.transform.position;
            gameObject.transform.position = new Vector3(p.x, y, p.z);
        };
        return tween;
    }

    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(t => ReferenceEquals(t.target, gameObject));
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (var tween in tweens.FindAll(t => ReferenceEquals(t.target, gameObject)))
        {
            tween.cancelled = true;
            tweens.Remove(tween);
        }
    }

    public static void cancelAll(GameObject gameObject)
    {
        cancel(gameObject);
    }
}
