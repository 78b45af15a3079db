// Stand-in for GoKit: Go, which starts tweens and runs them. On first use it makes a GameObject
// "GoKit" (kept across scene loads) carrying the Go component, whose Update advances every running
// tween by the frame's game time.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    private static Go instance;
    private readonly List<GoTween> tweens = new List<GoTween>();

    /// <summary>Tweens the target's properties named in the config to their end values over duration seconds.</summary>
    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        Runner().tweens.Add(tween);
        return tween;
    }

    static Go Runner()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("GoKit");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<Go>();
        }
        return instance;
    }

    private void Update()
    {
        float dt = Time.deltaTime;
        foreach (GoTween tween in tweens.ToArray())
            if (tween.Step(dt)) tweens.Remove(tween);
    }
}
