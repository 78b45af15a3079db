/*
 * Boots a seeded player through GameRunner and follows the buttons of 1500_TopScene. The tests
 * check the counters read from the server and the equipment shown on first start and then
 * equipped. They also cover the news with its login bonus and notice, the monster dictionary, mute
 * kept over a restart, the agreement page and the coupon screen. Each test checks the screen
 * labels and the server's Account. WebView waits first for the web view window and then for its
 * text before returning it, so callers can assert on the loaded page.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Top and what its buttons reach: equipment, news, the monster dictionary and settings.</summary>
public class TopTests : ServerTest
{
    const string Top = "1500_TopScene";
    const string Settings = "2001_SettingScene";

    Account Player() { return GameRunner.Player(server, "Tama", MonsterSpecies.FROG_M); }

    void BootToTop(Account account) { GameRunner.BootToTop(server.BaseUrl, account.AuthKey); }



    static UniWebView WebView()
    {
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("2001_3_WebViewWindowScene")));
        UniWebView view = GameRunner.Controller<UniWebView>("2001_3_WebViewWindowScene");
        Assert.True(GameRunner.RunUntil(() => view.text != null));
        return view;
    }

    [Fact]
    public void TopShowsThePlayerAndCountersFromTheServer()
    {
        Account account = Player();
        BootToTop(account);
        TopSceneController top = GameRunner.Controller<TopSceneController>(Top);
        // The user id, nickname and points shown on Top all come from the server's account.
        Assert.Equal(account.UserId.ToString(), top.userIDLabel.text);
        Assert.Equal("Tama", top.nickNameLabel.text);
        // A new player's points are shown full, as count over maximum.
        Assert.Equal("5 / 5", top.pointCountLabel.text);
        // The news badge is on for a player who has not opened the news yet.
        Assert.True(top.newsNew.gameObject.activeSelf);
    }

    [Fact]
    public void ANewPieceIsShownThenEquippedOnTheServer()
    {
        Account account = Player();
        // Ten friends are seeded before boot; the start that follows opens the equipment acquire
        // scene with the wing.
        for (int i = 0; i < 10; i++) account.Friends.Add(server.State.CreateAccount("friend-" + i).UserId);
        GameRunner.Boot(server.BaseUrl, account.AuthKey);
        GameRunner.Tap("1201_OpeningScene", "OnClickStartBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1502_EquipmentAcquireScene")));
        Assert.Equal("New equipment", GameRunner.Controller<EquipmentAcquireSceneController>("1502_EquipmentAcquireScene").titleLabel.text);
        GameRunner.TapWhenShown("1502_EquipmentAcquireScene", "OnClickOkBtn");
        Assert.Equal(Equipment.Type.WING, EquipmentAcquireSceneController.acquiredEquipmentType);
        // After OK the acquired flag is cleared, yet the wing stays marked new until it is
        // equipped.
        Assert.Equal(0, EquipmentManager.AcquiredFlag);
        Assert.True(EquipmentManager.IsNew((int)Equipment.Type.WING));

        GameRunner.WaitForTop();
        GameRunner.Tap(Top, "OnClickEquipWingBtn");
        // The equip goes to the server, whose account then stores "wing", and the new mark on the
        // wing is cleared.
        Assert.True(GameRunner.RunUntil(() => DataManager.Instance.myUserData.user.equip == Equipment.Type.WING));
        Assert.Equal("wing", account.Equip);
        Assert.False(EquipmentManager.IsNew((int)Equipment.Type.WING));
    }

    [Fact]
    public void TheNewsGiveTheLoginBonusAndOpenTheNotice()
    {
        Account account = Player();
        BootToTop(account);
        GameRunner.Tap(Top, "OnClickNewsBtn");
        GameRunner.TapWhenShown("NewsListCell_0", "OnTapped");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1501_2_LoginBonusWindowScene")));
        // The bonus is granted on the server as soon as the cell is tapped: the account holds 4
        // candies.
        Assert.Equal(4, account.Count(GameServer.Items.CANDY));
        // The window shows itself once its user data has come back.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Controller<LoginBonusWindowSceneController>("1501_2_LoginBonusWindowScene").haveCountLabel.text == "4"));
        GameRunner.TapWhenShown("1501_2_LoginBonusWindowScene", "OnClickOkBtn");

        // After OK the window closes and the news list drops to one cell, the bonus entry being
        // gone.
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown("1501_2_LoginBonusWindowScene") && !GameRunner.Shown("NewsListCell_1")));
        // The first cell is now the notice, whose detail window shows the server's NoticeText.
        GameRunner.TapWhenShown("NewsListCell_0", "OnTapped");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1501_1_NewsDetailWindowScene")));
        GameRunner.Run(0.5f);
        Assert.Equal(server.State.NoticeText, GameRunner.Controller<NewsDetailWindowSceneController>("1501_1_NewsDetailWindowScene").message.text);
    }

    [Fact]
    public void TheMonsterDictionaryShowsThePlayersCollection()
    {
        Account account = Player();
        // One frog in the book, so the page reads "1 monsters" and "x1" for it.
        account.AddToBook((int)MonsterSpecies.FROG_M);
        BootToTop(account);
        GameRunner.Tap(Top, "OnClickZukanBtn");
        UniWebView view = WebView();
        Assert.Contains("Monster Dictionary 1 monsters Monster 97 x1", view.text);
        // Opening the dictionary clears the account's new-collection mark.
        Assert.False(account.NewCollection);
    }

    [Fact]
    public void SettingsMuteSurvivesARestart()
    {
        Account account = Player();
        BootToTop(account);
        GameRunner.Tap(Top, "OnClickSettingBtn");
        GameRunner.TapWhenShown(Settings, "OnClickMuteBtn");
        Assert.Equal("Sound: off", GameRunner.Controller<SettingSceneController>(Settings).muteLabel.text);
        // Muting sets AudioListener.volume to 0.
        Assert.Equal(0f, AudioListener.volume);

        // After a restart from the opening scene, the mute is read back once the start button is
        // enabled.
        GameRunner.Restart("1201_OpeningScene");
        Assert.True(GameRunner.RunUntil(GameRunner.StartEnabled, 20f));
        Assert.True(MasterVolumeManager.IsMuted);
    }

    [Fact]
    public void SettingsOpensTheAgreementPageAndBackReturnsToTop()
    {
        BootToTop(Player());
        GameRunner.Tap(Top, "OnClickSettingBtn");
        GameRunner.TapWhenShown(Settings, "OnClickAgreementBtn");
        UniWebView view = WebView();
        // The agreement page is loaded from the server's web path, and its text starts with the
        // title.
        Assert.EndsWith("/web/kiyaku.php", view.url);
        Assert.StartsWith("Terms of Use", view.text);

        // Escape closes the web view window, leaving Settings, whose back button returns to Top.
        Input.PressKey(KeyCode.Escape);
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown("2001_3_WebViewWindowScene")));
        GameRunner.Tap(Settings, "OnClickBackBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Top) && !GameRunner.Shown(Settings)));
    }

    [Fact]
    public void TheCouponScreenRefusesAnUnknownCode()
    {
        BootToTop(Player());
        GameRunner.Tap(Top, "OnClickSettingBtn");
        GameRunner.TapWhenShown(Settings, "OnClickCouponBtn");
        // The coupon screen is opened and left once first, so the test also checks that it opens a
        // second time.
        GameRunner.TapWhenShown("2001_1_CouponInputScene", "OnClickBackBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Settings)));
        GameRunner.TapWhenShown(Settings, "OnClickCouponBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("2001_1_CouponInputScene")));
        GameRunner.Controller<CouponInputSceneController>("2001_1_CouponInputScene").input.value = "NOPE123";
        // The short run lets the typed value reach the screen before submit.
        GameRunner.Run(0.1f);
        GameRunner.Tap("2001_1_CouponInputScene", "OnClickSubmitBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0102_ConfirmWindowScene")));
        Assert.Equal("Coupon not accepted", GameRunner.Controller<ConfirmWindowController>("0102_ConfirmWindowScene").titleLabel.text);
    }
}
