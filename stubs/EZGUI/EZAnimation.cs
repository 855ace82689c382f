// Stand-in for EZ GUI's animations: AnimateScale scales the object over its duration in real time,
// then calls its completion delegate.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays scale animations on the engine's real-time tick. Do sets the start and end scales and
/// registers the animation. Each tick applies the eased fraction of time elapsed after the delay,
/// and once the duration has passed it removes the animation and calls its completion delegate.
/// </summary>
public class EZAnimation
{
    public enum ANIM_MODE { By, To, FromTo, PingPong }
    public delegate float Interpolator(float time, float start, float delta, float duration);
    public delegate void CompletionDelegate(EZAnimation anim);

    static readonly List<EZAnimation> running = new List<EZAnimation>();
    static EZAnimation() { Engine.RealtimeTick += Tick; }

    protected GameObject subject;
    protected float duration, delay, startedAt;
    protected Interpolator interpolator;
    protected CompletionDelegate onDone;

    public GameObject Subject { get { return subject; } }

    protected void Run()
    {
        startedAt = Time.realtimeSinceStartup;
        running.Add(this);
    }
    protected virtual void Apply(float t) { }

    static void Tick()
    {
        foreach (var a in running.ToArray())
        {
            if (a.subject == null) { running.Remove(a); continue; }
            var t = Time.realtimeSinceStartup - a.startedAt - a.delay;
            if (t < 0) continue;
            a.Apply(Mathf.Clamp01(a.duration <= 0 ? 1 : t / a.duration));
            if (t < a.duration - 1e-4f) continue;
            running.Remove(a);
            if (a.onDone != null) Engine.Guard(() => a.onDone(a));
        }
    }

    /// <summary>Eases in and out with a small overshoot.</summary>
    public static float backInOut(float time, float start, float delta, float duration)
    {
        const float s = 1.70158f * 1.525f;
        var t = time / (duration / 2);
        if (t < 1) return delta / 2 * (t * t * ((s + 1) * t - s)) + start;
        t -= 2;
        return delta / 2 * (t * t * ((s + 1) * t + s) + 2) + start;
    }
}

public class AnimateScale : EZAnimation
{
    Vector3 from, to;

    public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp,
        float dur, float delay, CompletionDelegate startDel, CompletionDelegate doneDel)
    {
        var a = new AnimateScale { subject = sub, duration = dur, delay = delay, interpolator = interp, onDone = doneDel };
        // By: scales from begin to begin*dest; To: from the current scale to dest; PingPong and
        // FromTo: from begin to dest.
        a.from = mode == ANIM_MODE.To ? sub.transform.localScale : begin;
        a.to = mode == ANIM_MODE.By ? Vector3.Scale(begin, dest) : dest;
        if (startDel != null) startDel(a);
        a.Run();
        return a;
    }

    protected override void Apply(float t)
    {
        var f = interpolator == null ? t : interpolator(t * duration, 0, 1, duration);
        subject.transform.localScale = from + (to - from) * f;
    }
}
