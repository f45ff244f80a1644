// Stand-in: a small working replacement of the LeanTween tweening library. A tween moves its
// object linearly each frame, in scaled time or, with setIgnoreTimeScale(true), unscaled time,
// lands exactly on its target and then calls its onComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal bool vertical, ignoreTimeScale;
    internal float from, to, time, elapsed;
    internal Action onComplete;

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        ignoreTimeScale = useUnScaledTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

/// <summary>Its hidden instance, made on first use, drives every tween from its Update.</summary>
public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween driver;

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => Add(gameObject, false, to, time);
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => Add(gameObject, true, to, time);

    private static LTDescr Add(GameObject gameObject, bool vertical, float to, float time)
    {
        if (driver == null)
            driver = new GameObject("~LeanTween").AddComponent<LeanTween>();
        Vector3 position = gameObject.transform.localPosition;
        LTDescr tween = new LTDescr { target = gameObject, vertical = vertical, to = to, time = time, from = vertical ? position.y : position.x };
        tweens.Add(tween);
        return tween;
    }

    internal static void Reset()
    {
        tweens.Clear();
        driver = null;
    }

    private void Update()
    {
        foreach (LTDescr tween in tweens.ToList())
        {
            tween.elapsed += tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float done = tween.time > 0 ? Math.Min(1, tween.elapsed / tween.time) : 1;
            float value = tween.from + (tween.to - tween.from) * done;
            Vector3 position = tween.target.transform.localPosition;
            tween.target.transform.localPosition = tween.vertical ? new Vector3(position.x, value, position.z) : new Vector3(value, position.y, position.z);
            if (done >= 1)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
