using System;
using UnityEngine;

/// <summary>
/// The scene data that the host stands in for: each scene name that the code uses, with the classes
/// of its root object. A screen whose scene the code never names is listed under its class name.
/// </summary>
public static class SceneTable
{
    public static void Register()
    {
        Engine.RegisterScene("0002_Test2Scene", typeof(Test2SceneController));
        Engine.RegisterScene("0003_TestWindowScene", typeof(TestWindowSceneController));
        // The dev scene that 0002_Test2Scene pushes: the same controller, whose back button pops.
        Engine.RegisterScene("0004_Test4Scene", typeof(Test2SceneController));
        Engine.RegisterScene("LoadingIndicatorController", typeof(LoadingIndicatorController));
    }
}
