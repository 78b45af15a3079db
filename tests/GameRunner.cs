using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the host does: a fresh engine and data folder, the host's scene
/// table, then frames of 1/30 s until a condition holds.</summary>
public static class GameRunner
{
    public const float FrameSeconds = 1f / 30f;

    /// <summary>Starts the game on the scene with a fresh data folder; its requests go to
    /// serverUrl when one is given.</summary>
    public static void Start(string scene, string serverUrl = null)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl);
        Environment.SetEnvironmentVariable("GAME_STAGE_CACHE_URL", serverUrl == null ? null : serverUrl + "stage/");
        Engine.DataRoot = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Restart(scene);
    }

    /// <summary>Starts the app again, keeping its data folder: nothing is loaded in this process.</summary>
    public static void Restart(string scene)
    {
        Engine.Reset();
        typeof(OpeningSceneController).GetField("isAlreadyLoadedZipData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(MasterManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        OpeningAnimationSceneController.IsGoToInitial = false;
        FriendSceneController.page = TabButton.Page.RESCUE_MAP;
        typeof(MasterVolumeManager).GetField("isMuted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        SceneTable.Register();
        Application.LoadLevel(scene);
        Engine.Frame(FrameSeconds);
    }

    /// <summary>The master data is loaded and the opening's start button waits for a tap.</summary>
    public static bool StartEnabled()
    {
        GameObject opening = GameObject.Find("1201_OpeningScene");
        return (bool)typeof(OpeningSceneController).GetField("isAlreadyLoadedZipData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)
            && opening != null && opening.GetComponent<OpeningSceneController>().startBtn.enabled;
    }

    /// <summary>Starts the game at the opening with a fresh data folder, as the player with that key
    /// if one is given, and runs until the start button waits for a tap.</summary>
    public static void Boot(string serverUrl, string authKey = null)
    {
        Start("1201_OpeningScene", serverUrl);
        if (authKey != null) DataManager.Instance.SetAuthKey(authKey);
        Assert.True(RunUntil(StartEnabled, 20f));
    }

    /// <summary>Runs frames until the condition holds; false when it has not once that much game
    /// time and that much real time (for answers over the network) have passed.</summary>
    public static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
    {
        float end = Time.time + maxSeconds;
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            if (Time.time > end && clock.Elapsed.TotalSeconds > maxSeconds) return false;
            Engine.Frame(FrameSeconds);
            Thread.Sleep(1);
        }
        return true;
    }

    /// <summary>Boots a new player to the sign-up form, past its tutorial message.</summary>
    public static void BootToSignUp(string serverUrl)
    {
        Boot(serverUrl);
        Tap("1201_OpeningScene", "OnClickStartBtn");
        Assert.True(RunUntil(() => Shown("1309_ChooseContinueScene")));
        Run(1f);
        Tap("1309_ChooseContinueScene", "OnClickFromBeginning");
        Assert.True(RunUntil(() => Shown("0102_ConfirmWindowScene"), 30f));
        Assert.True(Shown("1301_SubmitUserScene"));
        Tap("0102_ConfirmWindowScene", "OnClickOkBtn");
        Assert.True(RunUntil(() => !Shown("0102_ConfirmWindowScene")));
    }

    /// <summary>Opens a picker of the sign-up form and picks the value in it.</summary>
    public static void Pick(string form, string value)
    {
        Tap("1301_SubmitUserScene", form);
        AndroidPlugins.OKUIPlugin.Pick(value);
    }

    /// <summary>Opens the monster window and chooses the cell at that index.</summary>
    public static void ChooseMonster(int cell)
    {
        Tap("1301_SubmitUserScene", "OnClickSelectMonsterBtn");
        Assert.True(RunUntil(() => Shown("SelectMonsterListCell_" + cell)));
        Tap("SelectMonsterListCell_" + cell, "OnTapped");
        Tap("1302_SelectMonsterWindowScene", "OnClickOkBtn");
        Assert.True(RunUntil(() => !Shown("1302_SelectMonsterWindowScene")));
    }

    /// <summary>Submits the filled form and runs until Top is shown; the new account.</summary>
    public static GameServer.Account SubmitSignUp(GameServer.Server server)
    {
        Run(0.1f);
        Assert.True(GameObject.Find("1301_SubmitUserScene").GetComponent<SubmitUserSceneController>().submitBtn.GetComponent<BoxCollider>().enabled);
        Tap("1301_SubmitUserScene", "OnClickSubmitBtn");
        Assert.True(RunUntil(() => Shown("1500_TopScene")));
        return server.State.ByAuthKey(DataManager.Instance.auth_key);
    }

    /// <summary>Signs a new player up through the game, in a fresh data folder, and ends on Top.</summary>
    public static GameServer.Account SignUp(GameServer.Server server, string name)
    {
        BootToSignUp(server.BaseUrl);
        GameObject.Find("nicknameLabel").GetComponent<UIInput>().value = name;
        Pick("OnClickSexForm", "1");
        Pick("OnClickCountryForm", "0");
        ChooseMonster(0);
        return SubmitSignUp(server);
    }

    public static void Run(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end) Engine.Frame(FrameSeconds);
    }

    /// <summary>The component of that type on the named scene's root.</summary>
    public static T Controller<T>(string scene) { return GameObject.Find(scene).GetComponent<T>(); }

    /// <summary>Runs until the object is shown, lets its opening settle for a second, then taps it.</summary>
    public static void TapWhenShown(string name, string handler)
    {
        Assert.True(RunUntil(() => Shown(name)));
        Run(1f);
        Tap(name, handler);
    }

    /// <summary>Top is shown, with the user data that it asked for.</summary>
    public static void WaitForTop()
    {
        Assert.True(RunUntil(() => Shown("1500_TopScene") && !Controller<TopSceneController>("1500_TopScene").cover.activeSelf));
        Run(1f);
    }

    /// <summary>Boots as the player with that key and goes on to Top.</summary>
    public static void BootToTop(string serverUrl, string authKey)
    {
        Boot(serverUrl, authKey);
        Tap("1201_OpeningScene", "OnClickStartBtn");
        WaitForTop();
    }

    /// <summary>Boots as the player, then goes from Top to stage 1's info.</summary>
    public static void GoToStage1Info(string serverUrl, string authKey)
    {
        BootToTop(serverUrl, authKey);
        TapWhenShown("1500_TopScene", "OnClickGameBtn");
        TapWhenShown("stage_1/StageSelector(Clone)", "onClick");
        TapWhenShown("1601_1_SelectStageConfirmWindowScene", "OnClickOkBtn");
        Assert.True(RunUntil(() => Shown("1602_StageInfoScene")));
    }

    /// <summary>Starts stage 1 from its info as the player, past the first stage's tutorial, and
    /// runs until the stage is built and the monsters are out.</summary>
    public static GameComponentController StartStage1(string serverUrl, string authKey)
    {
        GoToStage1Info(serverUrl, authKey);
        TutorialManager.SaveStepDone(TutorialStep.GAME_FIRST_STAGE);
        TapWhenShown("1602_StageInfoScene", "OnClickLoadGameSceneBtn");
        Assert.True(RunUntil(() => Shown("MonsterPrefab(Clone)")));
        return Controller<GameSceneController>("1605_GameScene").gameComponentController;
    }

    public static GameObject[] Monsters()
    {
        return GameObject.FindGameObjectsWithTag("MonsterLeader").Concat(GameObject.FindGameObjectsWithTag("MonsterNormal")).ToArray();
    }

    /// <summary>Sends the walking state's message to every monster each frame, as the march
    /// machine does, until the condition holds.</summary>
    public static bool March(Func<bool> done)
    {
        return RunUntil(() =>
        {
            if (done()) return true;
            foreach (GameObject monster in Monsters()) monster.SendMessage("Update_Walking");
            return false;
        }, 90f);
    }

    public static string LastEvent(Component owner) { return owner.GetComponent<PlayMakerFSM>().Fsm.LastEvent; }

    /// <summary>An account on the server stand-in with a profile, as made by a sign-up.</summary>
    public static GameServer.Account Player(GameServer.Server server, string name, MonsterSpecies monster)
    {
        GameServer.Account account = server.State.CreateAccount(name);
        account.NickName = name;
        account.MonsterId = (int)monster;
        account.HasProfile = true;
        return account;
    }

    public static void Tap(string objectName, string handler)
    {
        GameObject go = GameObject.Find(objectName);
        Assert.NotNull(go);
        go.SendMessage(handler);
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }
}

/// <summary>A test class whose tests talk to the server stand-in, started on a free port, and
/// read the game's log.</summary>
public abstract class ServerTest : IDisposable
{
    protected readonly GameServer.Server server = GameServer.GameServerHost.Start(0);
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected ServerTest()
    {
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        server.Stop();
    }
}
