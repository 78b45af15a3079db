// Stand-in for GoKit: AbstractGoTween and GoTween. A tween takes its properties' start values on its
// first step, eases them to their end values over its duration of game time, then calls its
// onComplete handler. A tween whose target is destroyed ends without completing.
using System;
using UnityEngine;

public abstract class AbstractGoTween
{
    /// <summary>Jumps to the end values and calls the completion handler, if not done yet.</summary>
    public abstract void complete();

    /// <summary>Ends the tween where it is, without completing it.</summary>
    public abstract void destroy();
}

public class GoTween : AbstractGoTween
{
    private readonly object target;
    private readonly float duration;
    private readonly GoTweenConfig config;
    private float elapsed;
    private bool prepared;
    private bool done;

    internal GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
    }

    /// <summary>Advances by dt seconds; true once the tween is over.</summary>
    internal bool Step(float dt)
    {
        if (done) return true;
        if (TargetGone())
        {
            done = true;
            return true;
        }
        Prepare();
        elapsed += dt;
        float t = duration <= 0f ? 1f : elapsed / duration;
        if (t >= 1f - 1e-4f)
        {
            complete();
            return true;
        }
        Apply(Ease(t));
        return false;
    }

    public override void complete()
    {
        if (done) return;
        done = true;
        if (TargetGone()) return;
        Prepare();
        Apply(1f);
        if (config.completionHandler != null) config.completionHandler(this);
    }

    public override void destroy()
    {
        done = true;
    }

    bool TargetGone()
    {
        return target == null || (target is UnityEngine.Object && (UnityEngine.Object)target == null);
    }

    void Prepare()
    {
        if (prepared) return;
        prepared = true;
        foreach (GoTweenProperty p in config.properties) p.Prepare(target);
    }

    void Apply(float e)
    {
        foreach (GoTweenProperty p in config.properties) p.Apply(target, e);
    }

    float Ease(float t)
    {
        switch (config.easeType)
        {
            case GoEaseType.QuartIn: return t * t * t * t;
            case GoEaseType.ExpoOut: return 1f - (float)Math.Pow(2f, -10f * t);
            default: return t;
        }
    }
}
