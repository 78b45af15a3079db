// Stand-in for iTween, the tween library driven by Hashtables. Each MoveTo, ScaleTo or ValueTo adds
// an iTween component to the target GameObject; its Update advances over game time after the
// "delay", sets the transform (or sends the value to "onupdate"), and at the end sets the final
// value, sends "oncomplete" to "oncompletetarget" (by default the target) and destroys itself.
// Keys read: x, y, z, time, delay, easetype, islocal, from, to, onupdate, onupdatetarget,
// oncomplete, oncompletetarget.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuart, easeOutQuart, easeInOutQuart, easeOutCirc, easeOutExpo, easeInBack }

    enum Kind { Move, Scale, Value }

    const float DefaultTime = 1f;
    const EaseType DefaultEase = EaseType.easeOutExpo;

    // The tweens that have been launched and not yet finished or stopped.
    static readonly List<iTween> running = new List<iTween>();

    private Hashtable args;
    private Kind kind;
    private float elapsed;
    private bool begun;
    private bool finished;
    private Vector3 fromVector, toVector;
    private float fromValue, toValue;

    //-------------------------------------------------------------------------
    // The calls

    /// <summary>A Hashtable of alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash: an odd number of arguments");
            return table;
        }
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the target to the given "x", "y", "z" (the others keep their values), in local
    /// space when "islocal" is true, else in world space.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    /// <summary>Scales the target's local scale to the given "x", "y", "z".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, args);
    }

    /// <summary>Runs a float from "from" to "to", sending each value to the "onupdate" method.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    /// <summary>Stops every tween, without completing it.</summary>
    public static void Stop()
    {
        foreach (iTween tween in running.ToArray()) tween.Halt();
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null || args == null) return;
        running.RemoveAll(t => t == null);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        running.Add(tween);
    }

    //-------------------------------------------------------------------------
    // The running tween

    private void Update()
    {
        // An iTween added as a required component, with nothing to run, stays idle.
        if (args == null || finished) return;
        elapsed += Time.deltaTime;
        float delay = Number("delay", 0f);
        if (elapsed < delay) return;
        if (!begun) Begin();
        float time = Number("time", DefaultTime);
        float t = time <= 0f ? 1f : (elapsed - delay) / time;
        if (t >= 1f - 1e-4f) Finish();
        else Apply(Ease(t));
    }

    private void OnDestroy()
    {
        running.Remove(this);
    }

    /// <summary>Takes the start values; an earlier tween of the same kind on this object stops.</summary>
    void Begin()
    {
        begun = true;
        foreach (iTween other in running.ToArray())
            if (other != this && other.begun && other.kind == kind && other.gameObject == gameObject) other.Halt();

        if (kind == Kind.Value)
        {
            fromValue = Number("from", 0f);
            toValue = Number("to", 0f);
            return;
        }
        fromVector = kind == Kind.Scale ? transform.localScale : IsLocal() ? transform.localPosition : transform.position;
        toVector = fromVector;
        if (args.Contains("x")) toVector.x = Number("x", 0f);
        if (args.Contains("y")) toVector.y = Number("y", 0f);
        if (args.Contains("z")) toVector.z = Number("z", 0f);
    }

    void Apply(float e)
    {
        if (kind == Kind.Value)
        {
            string onupdate = args["onupdate"] as string;
            GameObject receiver = Target("onupdatetarget");
            if (!string.IsNullOrEmpty(onupdate) && receiver != null)
                receiver.SendMessage(onupdate, fromValue + (toValue - fromValue) * e, SendMessageOptions.DontRequireReceiver);
            return;
        }
        Vector3 v = fromVector + (toVector - fromVector) * e;
        if (kind == Kind.Scale) transform.localScale = v;
        else if (IsLocal()) transform.localPosition = v;
        else transform.position = v;
    }

    void Finish()
    {
        Apply(1f);
        finished = true;
        running.Remove(this);
        string oncomplete = args["oncomplete"] as string;
        GameObject receiver = Target("oncompletetarget");
        if (!string.IsNullOrEmpty(oncomplete) && receiver != null)
            receiver.SendMessage(oncomplete, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        Destroy(this);
    }

    void Halt()
    {
        finished = true;
        running.Remove(this);
        Destroy(this);
    }

    //-------------------------------------------------------------------------
    // The arguments

    float Number(string key, float fallback)
    {
        object v = args[key];
        return v == null ? fallback : Convert.ToSingle(v);
    }

    bool IsLocal()
    {
        object v = args["islocal"];
        return v is bool && (bool)v;
    }

    GameObject Target(string key)
    {
        object v = args[key];
        if (v is GameObject) return (GameObject)v;
        if (v is Component) return ((Component)v).gameObject;
        return gameObject;
    }

    float Ease(float t)
    {
        object v = args["easetype"];
        EaseType ease = v is EaseType ? (EaseType)v : DefaultEase;
        switch (ease)
        {
            case EaseType.easeInQuart: return t * t * t * t;
            case EaseType.easeOutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
            case EaseType.easeInOutQuart:
                if (t < 0.5f) return 8f * t * t * t * t;
                { float u = 2f - 2f * t; return 1f - u * u * u * u / 2f; }
            case EaseType.easeOutCirc: { float u = t - 1f; return (float)Math.Sqrt(1f - u * u); }
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2f, -10f * t);
            case EaseType.easeInBack: { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }
            default: return t;
        }
    }
}
