/*
 * Plays stage 1 as a new player made directly on the server. Monsters are moved with
 * GameRunner.March, which sends Update_Walking to each monster every frame. Outcomes are read from
 * the state machines' last events and from the game's singleton managers. Other tests drive
 * touches and drags through Input, pause and give up through the game's windows, tick the timer
 * down to zero, open the stage preview and return, and open the monster test scene without a
 * server. March and LastEvent here only forward to GameRunner.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Playing a stage: the game scene built from the stage's data file, the march by the
/// state machines' messages, touches, pause and time up; the preview and the monster test scene.</summary>
public class GameTests : ServerTest
{
    const string Game = "1605_GameScene";
    const string StageInfo = "1602_StageInfoScene";

    /// <summary>
    /// Each call makes a new account named gamer with the chosen species, then goes into stage 1
    /// with that account's key.
    /// </summary>
    GameComponentController StartStage1(MonsterSpecies monster)
    {
        return GameRunner.StartStage1(server.BaseUrl, GameRunner.Player(server, "gamer", monster).AuthKey);
    }

    static bool March(Func<bool> done) { return GameRunner.March(done); }

    static string LastEvent(Component owner) { return GameRunner.LastEvent(owner); }

    [Fact]
    public void TheStartBuildsStage1FromItsDataFileWithEachPieceAtItsCell()
    {
        StartStage1(MonsterSpecies.FROG_M);
        // The stage file sits in a stage folder beside the master folder. Trimming the trailing
        // slash keeps GetDirectoryName from returning the master folder itself.
        string file = Path.Combine(Path.GetDirectoryName(server.Master.Folder.TrimEnd('/')), "stage", "stage_1.csv");
        // Lines starting with # are skipped; every other line holds a type name, an x and a y.
        string[] rows = File.ReadAllLines(file).Where(l => !l.StartsWith("#")).ToArray();
        Assert.NotEmpty(rows);
        foreach (string row in rows)
        {
            string[] cols = row.Split(',');
            // The type name is parsed to a PrefType, and its ToStringExt key finds the tag in
            // ObjectControl.myDic.
            string tag = ObjectControl.myDic[((PrefType)Enum.Parse(typeof(PrefType), cols[0])).ToStringExt()].TagName;
            // Some object with that tag must sit exactly at the row's whole-number cell; positions
            // are compared with exact float equality.
            Assert.Contains(GameObject.FindGameObjectsWithTag(tag), p => p.transform.position.x == int.Parse(cols[1]) && p.transform.position.y == int.Parse(cols[2]));
        }
        Assert.NotNull(GameObject.Find("BgLayer6"));
        Assert.Equal(GameSceneStatus.STATUS_PLAY, PlayDataManager.Instance.gameStatus);
    }

    [Fact]
    public void MarchingMonstersPickUpTheItemsAndReachTheGoalWithTheScore()
    {
        GameComponentController game = StartStage1(MonsterSpecies.FROG_M);
        Assert.True(March(() => LastEvent(game) == "EVT_GAME_CLEAR"));
        int time = game.timeCounterController.time;
        // For example, with 30 left on the timer, the expected total is 1500 + 1200 + 3000 = 5700.
        Assert.Equal(1 * 1500 + 4 * 300 + time * 100, GameSceneDataManager.Instance.totalScore);
        Assert.Equal(1, GameSceneDataManager.Instance.numGetKakeras);
        Assert.Equal(1, GameSceneDataManager.Instance.kakeraBitFlg);
        Assert.True(game.cover.activeSelf);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void TooFewEnergyBallsAtTheGoalIsGameOver()
    {
        GameComponentController game = StartStage1(MonsterSpecies.FROG_M);
        // Without the leftmost energy ball, the march ends in a game over for not enough energy,
        // with a score of 0.
        UnityEngine.Object.Destroy(game.bgController.GetLeftMostGameObject(PrefType.TYPE_ENERGYBALL));
        Assert.True(March(() => LastEvent(game) == "EVT_GAME_OVER"));
        Assert.Equal(PlayDataManager.GameOverReason.NOT_ENOUGH_ENERGY, PlayDataManager.Instance.gameOverReason);
        Assert.Equal(0, GameSceneDataManager.Instance.totalScore);
    }

    [Fact]
    public void ATouchOnTheLeaderCallsItsWeather()
    {
        GameComponentController game = StartStage1(MonsterSpecies.SNAIL_M);
        // Single also asserts that the stage has exactly one leader.
        MonsterController leader = GameObject.FindGameObjectsWithTag("MonsterLeader").Single().GetComponent<MonsterController>();
        // Marches only until the leader lands, then waits a second for its effect to become ready.
        Assert.True(March(() => leader.GetComponent<CharacterController2D>().isGrounded));
        GameRunner.Run(1f);
        Assert.True(leader.animController.IsEffectReady);
        // Touches a point 0.4 units above the leader's position, converted to screen coordinates
        // through the game camera.
        Vector3 point = game.tk2dCamera.camera.WorldToScreenPoint(leader.transform.position + new Vector3(0f, 0.4f, 0f));
        Input.Touch(point.x, point.y);
        GameRunner.Run(0.2f);
        Assert.False(leader.animController.IsEffectReady);
        // The weather event goes to the leader's second state machine, and the effect is no longer
        // ready after the touch.
        Assert.Equal("EVT_WEATHER_START", leader.GetComponents<PlayMakerFSM>()[1].Fsm.LastEvent);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ADragScrollsTheCameraWithinItsLimits()
    {
        GameComponentController game = StartStage1(MonsterSpecies.FROG_M);
        Transform camera = game.tk2dCamera.transform;
        GameRunner.Run(1f);
        float startX = camera.position.x;
        // A leftward drag moves the camera right by more than one unit. The second, larger drag is
        // expected to stop at the limits, exactly x 0 and y 5.
        Input.Drag(400f, 500f, -300f, 0f);
        GameRunner.Run(1f);
        Assert.True(camera.position.x > startX + 1f);
        Input.Drag(100f, 900f, 1000f, -1000f);
        GameRunner.Run(2f);
        Assert.Equal(0f, camera.position.x);
        Assert.Equal(5f, camera.position.y);
    }

    [Fact]
    public void PauseResumesAndGivesUpThroughItsWindows()
    {
        StartStage1(MonsterSpecies.FROG_M);
        GameRunner.TapWhenShown(Game, "OnClickPauseBtn");
        Assert.Equal(GameSceneStatus.STATUS_PAUSE, PlayDataManager.Instance.gameStatus);
        GameRunner.TapWhenShown("1605_0_1_GamePauseWindowScene", "onClickResumeBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown("1605_0_1_GamePauseWindowScene")));
        Assert.Equal(GameSceneStatus.STATUS_PLAY, PlayDataManager.Instance.gameStatus);

        // The second pause is tapped at once, since the game scene is already shown.
        GameRunner.Tap(Game, "OnClickPauseBtn");
        GameRunner.TapWhenShown("1605_0_1_GamePauseWindowScene", "onClickGiveUpBtn");
        GameRunner.TapWhenShown("1605_0_2_GameGiveUpConfirmWindowScene", "onClickOkBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Game) && GameRunner.Shown(StageInfo)));
        // After giving up, no monster is left behind.
        Assert.False(GameRunner.Shown("MonsterPrefab(Clone)"));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void TheTimeRunningOutIsGameOverForTimeUp()
    {
        GameComponentController game = StartStage1(MonsterSpecies.FROG_M);
        TimeCounterController timer = game.timeCounterController;
        Assert.True(GameRunner.RunUntil(() =>
        {
            // Ticks the timer on every frame instead of waiting for it, for up to 120 seconds,
            // until its state machine raises time up.
            timer.SendMessage("TickTack");
            return LastEvent(timer) == "EVT_TIME_UP";
        }, 120f));
        Assert.Equal(0, timer.time);
        // The game's time-up handler is sent directly; it must then record TIME_UP and hide the
        // pause button.
        game.SendMessage("timeUpGame");
        Assert.Equal(PlayDataManager.GameOverReason.TIME_UP, PlayDataManager.Instance.gameOverReason);
        Assert.False(game.pauseBtn.activeSelf);
    }

    [Fact]
    public void ThePreviewBuildsTheStageAndReturns()
    {
        Account account = GameRunner.Player(server, "previewer", MonsterSpecies.FROG_M);
        GameRunner.GoToStage1Info(server.BaseUrl, account.AuthKey);
        GameRunner.TapWhenShown(StageInfo, "OnClickLoadStagePreviewSceneBtn");
        // The preview counts as built once its 4 coins exist. Back at stage info the coins must be
        // gone, and the departure scene must record that the game came from the preview.
        Assert.True(GameRunner.RunUntil(() => GameObject.FindGameObjectsWithTag("Coin").Length == 4));
        GameRunner.TapWhenShown("1606_StagePreviewScene", "OnClickBackBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown("1606_StagePreviewScene") && GameRunner.Shown(StageInfo)));
        GameRunner.Run(0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Coin"));
        Assert.Equal(DepatrureScene.SCENE_STAGE_PREVIEW, GameSceneDataManager.Instance.departureScene);
    }

    [Fact]
    public void TheMonsterTestSceneOpens()
    {
        // No server URL is given, so GameRunner.Start clears both server variables and this scene
        // runs without a server.
        GameRunner.Start("MonsterTestSceneController");
        GameRunner.Run(1f);
        GameObject camera = GameRunner.Controller<MonsterTestSceneController>("MonsterTestSceneController").component.tk2dCamera;
        Assert.True(camera.GetComponent<GameCameraController>().isChaseTarget);
        Assert.Single(GameObject.FindGameObjectsWithTag("MonsterLeader"));
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
