/*
 * Exercises SceneManager's scene stack and its windows through the dev scenes 0002, 0003 and 0004.
 * GameRunner starts a scene, taps controller methods by name and advances time, with RunUntil
 * bounded by the seconds given. The tests cover the first scene becoming the shown root, a window
 * that stays shown until its closing tween ends, and push then pop. They also cover a second
 * navigation asked while one runs being dropped, and callbacks of immediate transitions that start
 * the next navigation. The last test checks a pop to a scene that is not in the stack.
 */
using UnityEngine;
using Xunit;

/// <summary>The scene stack and windows, through the dev scenes as the host loads them.</summary>
public class SceneStackTests
{
    [Fact]
    public void FirstSceneBecomesTheShownRoot()
    {
        GameRunner.Start("0002_Test2Scene");
        // The short run lets the start scene finish loading before the stack is inspected.
        GameRunner.Run(0.1f);
        Assert.True(GameRunner.Shown("0002_Test2Scene"));
        Assert.False(SceneManager.Instance.IsScenesEmpty);
    }

    [Fact]
    public void WindowOpensAndClosesWhenItsTweenEnds()
    {
        GameRunner.Start("0002_Test2Scene");
        GameRunner.Run(0.1f);
        GameRunner.Tap("0002_Test2Scene", "OnClickOpenWindowBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0003_TestWindowScene"), 1f));
        GameObject window = GameObject.Find("0003_TestWindowScene");
        TestWindowSceneController controller = window.GetComponent<TestWindowSceneController>();
        GameRunner.Run(0.6f);
        // After 0.6 seconds the opening tween has reached full scale, compared to three decimal
        // places.
        Assert.Equal(1f, controller.container.transform.localScale.x, 3);

        GameRunner.Tap("0003_TestWindowScene", "OnClickCloseBtn");
        GameRunner.Run(0.2f);
        // Only 0.2 seconds into closing, the window is still shown; it goes away once its tween
        // ends, which the next line waits for.
        Assert.True(GameRunner.Shown("0003_TestWindowScene"));
        Assert.True(GameRunner.RunUntil(() => window == null, 1f));
        // With its only window closed, no WindowManager object is left.
        Assert.Null(GameObject.Find("WindowManager"));
        Assert.True(GameRunner.Shown("0002_Test2Scene"));
    }

    [Fact]
    public void PushThenPopReturnsToTheFirstScene()
    {
        GameRunner.Start("0002_Test2Scene");
        GameRunner.Run(0.1f);
        GameRunner.Tap("0002_Test2Scene", "OnClickSceneBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0004_Test4Scene"), 3f));
        // A push hides the scene below it.
        Assert.False(GameRunner.Shown("0002_Test2Scene"));
        // Lets the push finish, so the back tap is not dropped as a navigation asked while one
        // runs.
        GameRunner.Run(1f);

        GameRunner.Tap("0004_Test4Scene", "OnClickBackBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0002_Test2Scene"), 3f));
        Assert.False(GameRunner.Shown("0004_Test4Scene"));
    }

    [Fact]
    public void NavigationAskedWhileOneRunsIsIgnored()
    {
        GameRunner.Start("0002_Test2Scene");
        GameRunner.Run(0.1f);
        GameRunner.Tap("0002_Test2Scene", "OnClickSceneBtn");
        GameRunner.Run(0.1f);
        // Only 0.1 seconds after the first tap, the push is still running, so this second tap must
        // be dropped.
        GameRunner.Tap("0002_Test2Scene", "OnClickSceneBtn");
        GameRunner.Run(2f);

        // Had the second push run, the stack would be [2, 4, 4] and the pop would stay on scene 4.
        GameRunner.Tap("0004_Test4Scene", "OnClickBackBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0002_Test2Scene"), 3f));
    }

    /// <summary>
    /// A bare SceneTransitioner, which the tests below use as a transition that ends at once, so
    /// end callbacks run right away.
    /// </summary>
    static SceneTransitioner AtOnce() { return new GameObject("SceneTransitioner").AddComponent<SceneTransitioner>(); }

    [Fact]
    public void NavigationStartedWhenAnImmediateTransitionEndsSeesTheNewStack()
    {
        GameRunner.Start("0002_Test2Scene");
        GameRunner.Run(0.1f);
        SceneManager m = SceneManager.Instance;
        // The pop is asked from the push's end callback and must see scene 4 already on top, so
        // one half-second run ends back on scene 2 alone.
        m.PushSceneController("0004_Test4Scene", AtOnce(), () => m.PopSceneController(AtOnce()));
        GameRunner.Run(0.5f);
        Assert.True(GameRunner.Shown("0002_Test2Scene"));
        Assert.False(GameRunner.Shown("0004_Test4Scene"));

        m.PushSceneController("0004_Test4Scene", AtOnce());
        GameRunner.Run(0.5f);
        // The push asked from the pop's callback must find [2] and build [2, 4]; the pop after it
        // then returns to scene 2.
        m.PopSceneController(AtOnce(), () => m.PushSceneController("0004_Test4Scene", AtOnce()));
        GameRunner.Run(0.5f);
        m.PopSceneController(AtOnce());
        GameRunner.Run(0.5f);
        Assert.True(GameRunner.Shown("0002_Test2Scene"));
        Assert.False(GameRunner.Shown("0004_Test4Scene"));

        Test2SceneController root = GameRunner.Controller<Test2SceneController>("0002_Test2Scene");
        // The switch replaces root scene 2 with scene 4, and its callback pushes scene 2 onto the
        // new stack, giving [4, 2]. Scene 4 is hidden under it until the pop leaves [4].
        m.SwitchSceneController("0004_Test4Scene", root, AtOnce(), () => m.PushSceneController("0002_Test2Scene", AtOnce()));
        GameRunner.Run(0.5f);
        Assert.False(GameRunner.Shown("0004_Test4Scene"));
        m.PopSceneController(AtOnce());
        GameRunner.Run(0.5f);
        Assert.True(GameRunner.Shown("0004_Test4Scene"));
        Assert.False(GameRunner.Shown("0002_Test2Scene"));
    }

    [Fact]
    public void PopToTargetNotInTheStackReturnsFalse()
    {
        GameRunner.Start("0002_Test2Scene");
        GameRunner.Run(0.1f);
        // A miss returns false and starts nothing, so the push below is not taken for a second
        // navigation.
        Assert.False(SceneManager.Instance.PopToTargetSceneController("0004_Test4Scene", NoEffectTransition.Create()));
        // Nothing started, so a push still runs.
        GameRunner.Tap("0002_Test2Scene", "OnClickSceneBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0004_Test4Scene"), 3f));
    }
}
