// Stand-in for GoKit: GoTweenConfig (the properties to tween, the easing and the completion
// handler, set by chained calls) and GoEaseType.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// This stub has only three ease types, while GoKit's GoEaseType has many more, such as the sine,
/// cubic and elastic curves.
/// </summary>
public enum GoEaseType { Linear, QuartIn, ExpoOut }

public class GoTweenConfig
{
    internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
    internal GoEaseType easeType = GoEaseType.Linear;
    internal Action<AbstractGoTween> completionHandler;

    /// <summary>Tweens a Transform's localPosition.</summary>
    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty("localPosition", endValue, isRelative));
        return this;
    }

    /// <summary>Tweens a Color property (or field) of that name.</summary>
    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty(propertyName, endValue, isRelative));
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        completionHandler = onComplete;
        return this;
    }
}

/// <summary>One tweened member (property or field) of the target, a Vector3 or a Color, found by name.</summary>
internal class GoTweenProperty
{
    private readonly string name;
    private readonly object endValue;
    private readonly bool isRelative;
    private PropertyInfo property;
    private FieldInfo field;
    private object start;
    private object end;

    internal GoTweenProperty(string name, object endValue, bool isRelative)
    {
        this.name = name;
        this.endValue = endValue;
        this.isRelative = isRelative;
    }

    internal void Prepare(object target)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        property = target.GetType().GetProperty(name, flags);
        if (property == null) field = target.GetType().GetField(name, flags);
        if (property == null && field == null)
        {
            Debug.LogError("GoKit: " + target.GetType().Name + " has no property " + name);
            return;
        }
        start = property != null ? property.GetValue(target) : field.GetValue(target);
        end = isRelative ? Add(start, endValue) : endValue;
    }

    internal void Apply(object target, float e)
    {
        if (start == null) return;
        object value = Lerp(start, end, e);
        if (property != null) property.SetValue(target, value);
        else field.SetValue(target, value);
    }

    static object Add(object a, object b)
    {
        if (a is Vector3) return (Vector3)a + (Vector3)b;
        Color x = (Color)a, y = (Color)b;
        return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
    }

    // Unclamped, as an easing may overshoot.
    static object Lerp(object a, object b, float t)
    {
        if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
        Color x = (Color)a, y = (Color)b;
        return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }
}
