/*
 * Plays stage 1 against the server that ServerTest starts, to a clear or a game over. It then
 * walks the finish window, clear scene, rescue map, result window and continue scene by sending
 * each one's handler message. Each test checks both what the scenes show and what the server
 * recorded on the account. PlayStage1 creates the account that PlayStage1Again reuses, and
 * CountAndGoOn must come before ToTheResult; each helper waits for its own scene, so the steps
 * only work in that order.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>After a stage: the finish windows, the clear scene with its rescue map and result, and
/// the continue scene.</summary>
public class ClearTests : ServerTest
{
    const string Game = "1605_GameScene";
    const string StageInfo = "1602_StageInfoScene";
    const string FinishClear = "1605_0_3_FinishGameClearWindowScene";
    const string Result = "1605_1_2_GameClearResultWindowScene";
    const string Continue = "1605_2_GameContinueScene";

    /// <summary>
    /// Set by PlayStage1, or by a test body, before PlayStage1Again reads its AuthKey; while it is
    /// still null that call fails.
    /// </summary>
    Account account;

    /// <summary>Plays stage 1 as a new frog player (with another player on the server to rescue)
    /// to its end, and sends the game's finishing message as its state machine would.</summary>
    GameComponentController PlayStage1(bool clear)
    {
        // Created first so that a second player exists; the friendship test resolves the game's
        // target user back to this account by its nickname.
        GameRunner.Player(server, "rescued", MonsterSpecies.KAIJU_M);
        account = GameRunner.Player(server, "clearer", MonsterSpecies.FROG_M);
        return PlayStage1Again(clear);
    }

    GameComponentController PlayStage1Again(bool clear)
    {
        GameComponentController game = GameRunner.StartStage1(server.BaseUrl, account.AuthKey);
        // Taking away the leftmost energy ball turns the same march into a game over; GameTests
        // checks that the reason is NOT_ENOUGH_ENERGY.
        if (!clear) Object.Destroy(game.bgController.GetLeftMostGameObject(PrefType.TYPE_ENERGYBALL));
        Assert.True(GameRunner.March(() => GameRunner.LastEvent(game) == (clear ? "EVT_GAME_CLEAR" : "EVT_GAME_OVER")));
        // The finishing handler is sent here directly, as the game's state machine would send it
        // after that event.
        GameRunner.Tap(Game, clear ? "showFinishGameClear" : "showFinishGameOver");
        return game;
    }

    /// <summary>The finish window counts as its state machine tells it, and its next button sends
    /// the score.</summary>
    static void CountAndGoOn()
    {
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(FinishClear)));
        // The steps go in the order the window's state machine would send them, ending with the
        // next button being shown.
        foreach (string step in new[] { "startGameClear", "startCountLasTime", "startCountCoin", "startCountMons", "startCountTotal", "showNextBtn" })
            GameRunner.Tap(FinishClear, step);
        GameRunner.TapWhenShown(FinishClear, "onClickNextBtn");
    }

    /// <summary>Past the rescue map (and its first-time message) to the result window.</summary>
    static void ToTheResult()
    {
        // Allows 20 seconds, rather than the default 10, for the rescue map to appear.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1605_1_1_ResqueMapWindowScene"), 20f));
        // The account is new, so its first-time message must show; TapWhenShown asserts that it
        // appears before tapping OK.
        GameRunner.TapWhenShown("0102_ConfirmWindowScene", "OnClickOkBtn");
        GameRunner.TapWhenShown("1605_1_1_ResqueMapWindowScene", "OnClickOkBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Result)));
        // One more second lets the result window settle before its score label is read.
        GameRunner.Run(1f);
    }

    [Fact]
    public void AClearSendsItsScoreThenShowsTheMapAndResultAndStartsTheNextStage()
    {
        PlayStage1(true);
        CountAndGoOn();
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1605_1_GameClearScene")));
        // Missions is keyed by stage id; Result is 1 after a clear and stays 0 after a game over,
        // as the other tests check.
        Mission mission = account.Missions[1];
        Assert.Equal(1, mission.Result);
        Assert.Equal(GameSceneDataManager.Instance.totalScore, mission.BestScore);
        // One monster piece and four coins are what a clear of stage 1 adds to a new account here.
        Assert.Equal(1, account.Count((int)ItemId.PIECE_MONSTER));
        Assert.Equal(4, account.Coins);

        ToTheResult();
        Assert.Equal(GameSceneDataManager.Instance.totalScore.ToString(), GameRunner.Controller<GameClearResultWindowSceneController>(Result).scoreLabel.text);
        GameRunner.Tap(Result, "OnClickNextStageBtn");
        GameRunner.TapWhenShown("1605_1_5_ConfirmNextStageWindowScene", "OnClickOkBtn");
        // Both conditions must hold in the same frame, so a frame that still holds the clear scene
        // next to stage info does not pass.
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown("1605_1_GameClearScene") && GameRunner.Shown(StageInfo)));
        // The selected index and the mission's stage id both move on from 1 to 2.
        Assert.Equal(2, GameSceneDataManager.Instance.selectedStageIndex);
        Assert.Equal(2, GameSceneDataManager.Instance.selectedUserMission.stage_id);
        // The log holds everything written to Console during the test, because ServerTest
        // redirects Console.Out to it.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void TheLastPieceOfALeaderOpensTheNewLeaderWindow()
    {
        GameRunner.Player(server, "rescued", MonsterSpecies.KAIJU_M);
        account = GameRunner.Player(server, "collector", MonsterSpecies.FROG_M);
        // One piece short of a full set, so the piece from this clear completes it. For example,
        // with PiecesPerLeader at 5 the account starts at 4 and the clear brings it to 5.
        account.Items[(int)ItemId.PIECE_MONSTER] = server.State.PiecesPerLeader - 1;
        PlayStage1Again(true);
        CountAndGoOn();
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1605_0_5_GetNewLeaderWindowScene")));
        Assert.Equal("Tokage", GameRunner.Controller<GetNewLeaderWindowSceneController>("1605_0_5_GetNewLeaderWindowScene").monsterNameLabel.text);
        GameRunner.TapWhenShown("1605_0_5_GetNewLeaderWindowScene", "onClickOkBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1605_1_GameClearScene")));
        // The gained monster must be a weather species, and it must now be in the account's book
        // on the server.
        Assert.True(MonsterSpeciesExt.IsWeather(GameSceneDataManager.Instance.gainedMonsterId));
        Assert.True(account.Book.ContainsKey((int)GameSceneDataManager.Instance.gainedMonsterId));
    }

    [Fact]
    public void AGameOverReachesTheContinueSceneWhoseGiveUpReturnsToStageInfo()
    {
        PlayStage1(false);
        GameRunner.TapWhenShown("1605_0_4_FinishGameOverWindowScene", "onClickNextBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Continue)));
        // Single also asserts that this player has exactly one game on the server; that game must
        // be marked scored even though the stage was lost.
        Assert.True(server.State.Games.Values.Single(g => g.UserId == account.UserId).Scored);
        Assert.Equal(0, account.Missions[1].Result);
        GameRunner.TapWhenShown(Continue, "OnClickRetryBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Continue) && !GameRunner.Shown(Game) && GameRunner.Shown(StageInfo)));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void TheBoostClearUsesTheItemForAClear()
    {
        GameRunner.Player(server, "rescued", MonsterSpecies.KAIJU_M);
        account = GameRunner.Player(server, "booster", MonsterSpecies.FROG_M);
        // Exactly one of the item, so the assertions below show it used up, down to 0.
        account.Items[(int)ItemId.MIRACLE_CLEAR] = 1;
        PlayStage1Again(false);
        GameRunner.TapWhenShown("1605_0_4_FinishGameOverWindowScene", "onClickNextBtn");
        GameRunner.TapWhenShown(Continue, "OnClickBoostClearBtn");
        // The boost clear asks for confirmation before it spends the item.
        GameRunner.TapWhenShown("0102_ConfirmWindowScene", "OnClickOkBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1605_1_GameClearScene")));
        Assert.Equal(0, account.Count((int)ItemId.MIRACLE_CLEAR));
        Assert.Equal(1, account.Missions[1].Result);
        Assert.True(GameSceneDataManager.Instance.isBoostClear);
    }

    [Fact]
    public void TheBoostClearWithoutTheItemOpensTheShopOnIt()
    {
        PlayStage1(false);
        GameRunner.TapWhenShown("1605_0_4_FinishGameOverWindowScene", "onClickNextBtn");
        GameRunner.TapWhenShown(Continue, "OnClickBoostClearBtn");
        GameRunner.TapWhenShown("0102_ConfirmWindowScene", "OnClickOkBtn");
        // Without the item, the same confirmation leads to the shop, preselected on that item, and
        // no clear is recorded.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("ItemShopWindowController")));
        Assert.Equal(ItemId.MIRACLE_CLEAR, ItemShopWindowController.initialSelectedItemId);
        Assert.Equal(0, account.Missions[1].Result);
    }

    [Fact]
    public void TheResultAsksTheRescuedPlayerForFriendship()
    {
        PlayStage1(true);
        CountAndGoOn();
        ToTheResult();
        GameRunner.Tap(Result, "OnClickFriendBtn");
        GameRunner.TapWhenShown("0102_ConfirmWindowScene", "OnClickOkBtn");
        // The result's friend request goes to the game's target user; that id maps back to the
        // account created with the name rescued.
        Account rescued = server.State.ByUserId(DataManager.Instance.game.target_user.user_id);
        Assert.Equal("rescued", rescued.NickName);
        // The request reaches the server over the network, so the test waits until it shows in the
        // sender's Requesting set.
        Assert.True(GameRunner.RunUntil(() => account.Requesting.Contains(rescued.UserId)));
    }

    [Fact]
    public void TheShareIsAnsweredAsCancelled()
    {
        PlayStage1(true);
        CountAndGoOn();
        ToTheResult();
        GameRunner.Tap(Result, "OnClickShareBtn");
        // Half a second for the share call to answer. Its cancelled answer is written to the log,
        // and the input blocker must be off afterwards.
        GameRunner.Run(0.5f);
        Assert.Contains("MMSocialPlugin.share: cancelled", log.ToString());
        Assert.False(GameRunner.Controller<GameClearResultWindowSceneController>(Result).inputBlocker.activeSelf);
    }
}
