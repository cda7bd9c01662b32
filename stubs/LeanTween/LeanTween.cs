// Stand-in for the LeanTween library: real tweens of position, scale and local y, advanced by
// the engine's frames. Eases run linear.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeInOutSine, easeInOutBack, easeInOutElastic }

public class LTDescr
{
    internal enum Kind { Move, Scale, MoveLocalY }
    internal Kind kind;
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, passed;
    internal int loopCount = 1;
    internal bool pingPong, destroyOnComplete, paused, started;

    /// <summary>
    /// Eases are ignored here, so every tween runs linearly, unlike LeanTween, which applies the
    /// chosen curve.
    /// </summary>
    public LTDescr setEase(LeanTweenType ease) { return this; }
    public LTDescr setEaseLinear() { return this; }
    public LTDescr setLoopCount(int count) { loopCount = count; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; loopCount = -1; return this; }
    public LTDescr setDestroyOnComplete(bool destroy) { destroyOnComplete = destroy; return this; }

    internal Vector3 Value
    {
        get
        {
            Transform t = target.transform;
            return kind == Kind.Scale ? t.localScale : t.localPosition;
        }
        set
        {
            Transform t = target.transform;
            if (kind == Kind.Scale) t.localScale = value;
            else if (kind == Kind.Move) t.localPosition = value;
            else t.localPosition = new Vector3(t.localPosition.x, value.y, t.localPosition.z);
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(LTDescr.Kind kind, GameObject target, Vector3 to, float time)
    {
        LTDescr d = new LTDescr { kind = kind, target = target, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time) { return Add(LTDescr.Kind.Move, rectTrans.gameObject, to, time); }
    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return Add(LTDescr.Kind.Scale, rectTrans.gameObject, to, time); }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Add(LTDescr.Kind.MoveLocalY, gameObject, new Vector3(0, to, 0), time); }

    public static void cancel(GameObject gameObject) { tweens.RemoveAll(d => ReferenceEquals(d.target, gameObject)); }

    public static void pause(GameObject gameObject) { foreach (LTDescr d in tweens) if (ReferenceEquals(d.target, gameObject)) d.paused = true; }

    public static bool isTweening(RectTransform rectTrans) { return tweens.Exists(d => ReferenceEquals(d.target, rectTrans.gameObject) && !d.paused); }

    internal static void Reset() { tweens.Clear(); }

    internal static void Tick(float deltaTime)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == null) { tweens.Remove(d); continue; }
            if (d.paused || !tweens.Contains(d)) continue;
            if (!d.started) { d.started = true; d.from = d.Value; }
            d.passed += deltaTime;
            float t = d.time <= 0 ? 1 : d.passed / d.time;
            d.Value = t >= 1 ? d.to : Vector3.Lerp(d.from, d.to, t);
            if (t < 1) continue;
            if (d.loopCount < 0 || d.loopCount > 1)
            {
                if (d.loopCount > 1) d.loopCount--;
                d.passed = 0;
                if (d.pingPong) { Vector3 f = d.from; d.from = d.to; d.to = f; }
                else d.Value = d.from;
                continue;
            }
            tweens.Remove(d);
            if (d.destroyOnComplete) Object.Destroy(d.target);
        }
    }
}
