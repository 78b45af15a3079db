/*
 * Follows a player from 1500_TopScene into a stage. The path runs through stage select and its
 * confirm window, then 1602_StageInfoScene with the friend monster and item pickers. Side paths
 * reach the snack window for lacking points and the item shop, from Top or from the reload
 * windows. Each test seeds a server Account with GameRunner.Player and edits it before or after
 * booting. Each then taps controller methods by name and checks both sides: the client's
 * DataManager and GameSceneDataManager, and the server's game records and item counts. A stage
 * start is seen as a GameRecord on the server for that user and stage 1.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>From Top to a stage's start: stage select, stage info, the friend monster and item windows.</summary>
public class StageTests : ServerTest
{
    const string Top = "1500_TopScene";
    const string StageInfo = "1602_StageInfoScene";



    Account Player(string device, MonsterSpecies monster) { return GameRunner.Player(server, device, monster); }

    void GoToStage1Info(Account account) { GameRunner.GoToStage1Info(server.BaseUrl, account.AuthKey); }

    [Fact]
    public void StageSelectShowsTheServersMissionsAndOpensStage1()
    {
        Account account = Player("stage-player", MonsterSpecies.FROG_M);
        // Seeded before boot, so the mission data the client loads already holds this result for
        // stage 1.
        account.Missions[1] = new Mission { Result = 1, BestScore = 1200, BestRank = 2 };
        GameRunner.BootToTop(server.BaseUrl, account.AuthKey);
        GameRunner.TapWhenShown(Top, "OnClickGameBtn");
        GameRunner.TapWhenShown("stage_1/StageSelector(Clone)", "onClick");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1601_1_SelectStageConfirmWindowScene")));
        // Tapping the first stage's selector opens its confirm window titled "Episode 1 - 1".
        Assert.Equal("Episode 1 - 1", GameRunner.Controller<SelectStageConfirmWindowSceneController>("1601_1_SelectStageConfirmWindowScene").title.text);
        GameRunner.TapWhenShown("1601_1_SelectStageConfirmWindowScene", "OnClickOkBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(StageInfo)));
        // Only stage 1 was seeded, yet the client holds missions for stages 1 and 2, in that
        // order.
        Assert.Equal(new[] { 1, 2 }, DataManager.Instance.userMissions.Select(m => m.stage_id).ToArray());
        Assert.Equal(1, GameSceneDataManager.Instance.selectedStageIndex);
        // The best score of 1200 seeded above is what the selected mission carries into stage
        // info.
        Assert.Equal(1200, GameSceneDataManager.Instance.selectedUserMission.best_score);
    }

    [Fact]
    public void TheStartRequestCarriesTheChosenFriendMonsterAndItem()
    {
        Account friend = Player("friend", MonsterSpecies.KAIJU_M);
        Account account = Player("starter", MonsterSpecies.FROG_M);
        // The friendship is added on both accounts before the client loads anything, so the friend
        // appears in the friend tab.
        account.Friends.Add(friend.UserId);
        friend.Friends.Add(account.UserId);
        // The single shield is what the start must spend.
        account.Items[(int)ItemId.SHIELD] = 1;
        GoToStage1Info(account);

        GameRunner.TapWhenShown(StageInfo, "onClickSelectMonsterBtn");
        GameRunner.TapWhenShown("monsTab_3", "OnClick");
        GameRunner.TapWhenShown("SelectFriendMonsterListCell_0", "OnTapped");
        // Tapping the first friend cell puts that friend among the selected monsters.
        Assert.Contains(GameSceneDataManager.Instance.ListSelectedMonsters, u => u.user_id == friend.UserId);
        GameRunner.TapWhenShown("1603_SelectFriendMonsterWindowScene", "OnClickCloseBtn");

        GameRunner.TapWhenShown(StageInfo, "onClickItemBtn");
        GameRunner.TapWhenShown("item_SHIELD", "OnClick");
        // Closing the confirm window without Use leaves the shield unpicked.
        GameRunner.TapWhenShown("1604_1_GameItemConfirmWindowScene", "onClickCloseBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown("1604_1_GameItemConfirmWindowScene")));
        // The shield turned off again is no pick.
        GameRunner.Tap("item_SHIELD", "OnClick");
        // A second passes with no confirm window, because this tap only turned the shield off.
        GameRunner.Run(1f);
        Assert.False(GameRunner.Shown("1604_1_GameItemConfirmWindowScene"));
        // This tap turns it on again, and Use confirms it.
        GameRunner.Tap("item_SHIELD", "OnClick");
        GameRunner.TapWhenShown("1604_1_GameItemConfirmWindowScene", "onClickUseBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown("1604_GameItemSelectWindowScene")));
        Assert.Equal(ItemId.SHIELD, GameSceneDataManager.Instance.confirmedItem.itemId);

        GameRunner.TapWhenShown(StageInfo, "OnClickLoadGameSceneBtn");
        // The start is seen on the server as a game record for this user and stage 1, which
        // RunUntil waits for.
        Assert.True(GameRunner.RunUntil(() => server.State.Games.Values.Any(g => g.UserId == account.UserId && g.StageId == 1)));
        GameRecord game = server.State.Games.Values.Single(g => g.UserId == account.UserId && g.StageId == 1);
        // The chosen friend goes out as the game's only helper.
        Assert.Equal(new[] { friend.UserId }, game.Helpers);
        Assert.Equal(0, account.Count((int)ItemId.SHIELD));
        // The one shield is spent, and the start took one point from the full PointMax.
        Assert.Equal(server.State.PointMax - 1, account.PointCount);
    }

    [Fact]
    public void LackingPointsOpenTheSnackWindowAndASnackRefillsThemForTheStart()
    {
        Account account = Player("tired", MonsterSpecies.FROG_M);
        GoToStage1Info(account);
        // Points are emptied on the server and in the client's copy after stage info is shown, so
        // the start button finds none.
        account.PointCount = 0;
        account.PointTime = System.DateTime.UtcNow;
        // The server's point time is also set to now.
        DataManager.Instance.myUserData.point_count = 0;

        GameRunner.TapWhenShown(StageInfo, "OnClickLoadGameSceneBtn");
        GameRunner.TapWhenShown("1601_2_1_LackPointUseWindowScene", "onClickUseLargeCandyBtn");
        Assert.True(GameRunner.RunUntil(() => server.State.Games.Values.Any(g => g.UserId == account.UserId && g.StageId == 1)));
        // The large snack is spent and the points are refilled, less the one point the start
        // costs: PointMax - 1.
        Assert.Equal(0, account.Count((int)ItemId.LARGE_SNACK));
        Assert.Equal(server.State.PointMax - 1, account.PointCount);
    }

    static void OpenShopFromTop()
    {
        GameRunner.TapWhenShown(Top, "OnClickShopBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1801_ShopScene")));
    }

    void BootToTop(Account account) { GameRunner.BootToTop(server.BaseUrl, account.AuthKey); }

    [Fact]
    public void TheShopOpenedFromStageInfoSellsTheReloadThatWasMissing()
    {
        Account account = Player("shopper", MonsterSpecies.FROG_M);
        GoToStage1Info(account);
        // The chain runs from rescue to reload, to the item reload, to the "don't have" window,
        // whose OK opens the item shop on Reload.
        GameRunner.TapWhenShown(StageInfo, "onClickRescueFriendBtn");
        GameRunner.TapWhenShown("1602_2_1_RescueMonsterWindowScene", "OnClickReloadBtn");
        GameRunner.TapWhenShown("1602_2_1_1_ReloadConfirmWindowScene", "onClickItemReloadBtn");
        GameRunner.TapWhenShown("1602_2_1_2_ReloadIdontHaveWindowScene", "onClickOkBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("ItemShopWindowController")));
        ItemShopWindowController window = GameRunner.Controller<ItemShopWindowController>("ItemShopWindowController");
        Assert.Equal("Reload", window.itemNameLabel.text);

        GameRunner.TapWhenShown("ItemShopWindowController", "OnClickBuyBtn");
        // The buy has finished once the owned-count label reads "1".
        Assert.True(GameRunner.RunUntil(() => window.itemCountLabel.text == "1"));
        Assert.Equal(1, account.Count((int)ItemId.RELOAD));
        // From the 10 jewels a new player holds in the last test, one reload leaves 8.
        Assert.Equal(8, account.Count((int)ItemId.JEWEL));
        GameRunner.TapWhenShown("ItemShopWindowController", "OnClickCloseBtn");
        GameRunner.TapWhenShown("1801_ShopScene", "OnClickBackBtn");
        // Back in the shop returns to stage info, the scene it was opened from, not to Top.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(StageInfo) && !GameRunner.Shown("1801_ShopScene")));
    }

    [Fact]
    public void ABuyWithTooFewJewelsOpensTheLackWindow()
    {
        Account account = Player("poor", MonsterSpecies.FROG_M);
        // The jewel count is cut to 1 before boot, so the client starts with it.
        account.Items[(int)ItemId.JEWEL] = 1;
        BootToTop(account);
        OpenShopFromTop();
        GameRunner.TapWhenShown("1801_ShopScene", "OnClickItemShopBtn");
        GameRunner.TapWhenShown("ItemShopWindowController", "OnClickBuyBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0102_ConfirmWindowScene")));
        Assert.Equal("Not enough jewels", GameRunner.Controller<ConfirmWindowController>("0102_ConfirmWindowScene").titleLabel.text);
        // The refused buy leaves that one jewel untouched.
        Assert.Equal(1, account.Count((int)ItemId.JEWEL));
    }

    [Fact]
    public void AJewelPurchaseIsRefusedAsUnpaid()
    {
        Account account = Player("buyer", MonsterSpecies.FROG_M);
        BootToTop(account);
        OpenShopFromTop();
        GameRunner.TapWhenShown("1801_ShopScene", "OnClickBuyJewelBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0102_ConfirmWindowScene")));
        Assert.Equal("Purchase failed", GameRunner.Controller<ConfirmWindowController>("0102_ConfirmWindowScene").titleLabel.text);
        // No jewels are added: the player keeps the 10 a new account holds.
        Assert.Equal(10, account.Count((int)ItemId.JEWEL));
    }
}
