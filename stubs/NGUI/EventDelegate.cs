// Stand-in for NGUI: EventDelegate, one entry of a widget's event list (a button's onClick, a
// toggle's onChange). It calls a delegate, or a method by name on a target MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;
    private readonly MonoBehaviour target;
    private readonly string methodName;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    /// <summary>Calls the delegate, or the target's parameterless method of that name (public or
    /// not; a coroutine method is started). A destroyed target is skipped.</summary>
    public void Execute()
    {
        if (callback != null)
        {
            callback();
            return;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return;
        for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, Type.EmptyTypes, null);
            if (m == null) continue;
            object ret = m.Invoke(target, null);
            if (ret is IEnumerator) target.StartCoroutine((IEnumerator)ret);
            return;
        }
        Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
    }

    /// <summary>Runs every entry of the list, in order.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }

    /// <summary>Appends the callback, unless the list holds it already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
            if (del != null && del.callback != null && del.callback == callback) return del;
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    /// <summary>Takes the entry of that callback out of the list.</summary>
    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        int index = list.FindIndex(del => del != null && del.callback != null && del.callback == callback);
        if (index < 0) return false;
        list.RemoveAt(index);
        return true;
    }
}
