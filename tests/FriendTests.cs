using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The friend scene and its windows, between two players signed up through the game.</summary>
public class FriendTests : ServerTest
{
    const string Friends = "1701_FriendScene";
    const string Profile = "1702_1_FriendProfileWindowScene";
    const string Search = "1703_3_FriendSearchWindowScene";
    const string Confirm = "0102_ConfirmWindowScene";

    Account alice, bob;
    string aliceFolder, bobFolder;

    void SignUpBoth(bool befriend = false)
    {
        alice = GameRunner.SignUp(server, "Alice");
        aliceFolder = Engine.DataRoot;
        bob = GameRunner.SignUp(server, "Bob");
        bobFolder = Engine.DataRoot;
        if (!befriend) return;
        alice.Friends.Add(bob.UserId);
        bob.Friends.Add(alice.UserId);
    }

    static T Controller<T>(string scene) { return GameObject.Find(scene).GetComponent<T>(); }

    static void TapWhenShown(string name, string handler)
    {
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(name)));
        GameRunner.Run(1f);
        GameRunner.Tap(name, handler);
    }

    /// <summary>Starts the game again as the player of that data folder and opens the friend scene
    /// on the tab.</summary>
    static void OpenFriends(string folder, string tab)
    {
        Engine.DataRoot = folder;
        GameRunner.Restart("1201_OpeningScene");
        Assert.True(GameRunner.RunUntil(GameRunner.StartEnabled, 20f));
        GameRunner.Tap("1201_OpeningScene", "OnClickStartBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1500_TopScene") && !Controller<TopSceneController>("1500_TopScene").cover.activeSelf));
        TapWhenShown("1500_TopScene", "OnClickFriendBtn");
        TapWhenShown(tab, "OnClick");
    }

    /// <summary>Runs until the friend list shows these names.</summary>
    static void AssertListed(params string[] names)
    {
        Assert.True(GameRunner.RunUntil(() => GameObject.Find(Friends).GetComponentsInChildren<FriendListCell>()
            .Where(cell => cell != null).Select(cell => cell.username_Label.text).SequenceEqual(names)));
    }

    static void ConfirmOk()
    {
        TapWhenShown(Confirm, "OnClickOkBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Confirm)));
    }

    void OpenAlicesProfileOfBob()
    {
        OpenFriends(aliceFolder, "friendListTab");
        TapWhenShown("FriendListCell_0", "OnTapped");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Profile)));
        Assert.Equal("Bob", Controller<FriendProfileWindowSceneController>(Profile).nicknameLabel.text);
    }

    void SearchFor(string id)
    {
        TapWhenShown(Friends, "OnClickSearchBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Search)));
        Controller<FriendSearchWindowController>(Search).label.GetComponent<UIInput>().value = id;
        TapWhenShown(Search, "OnClickSearchBtn");
    }

    [Fact]
    public void ARequestSentBySearchIsAcceptedAndBothListsShowIt()
    {
        SignUpBoth();
        OpenFriends(aliceFolder, "requestUserListTab");
        SearchFor(bob.UserId.ToString());
        Assert.True(GameRunner.RunUntil(() => Controller<FriendSearchWindowController>(Search).username.text == "Bob"));
        TapWhenShown(Search, "OnClickRequestBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Search)));
        AssertListed("Bob");

        OpenFriends(bobFolder, "acceptUserListTab");
        AssertListed("Alice");
        TapWhenShown("FriendListCell_0", "OnTapped");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => bob.Friends.Contains(alice.UserId)));
        TapWhenShown("friendListTab", "OnClick");
        AssertListed("Alice");

        OpenFriends(aliceFolder, "friendListTab");
        AssertListed("Bob");
    }

    [Fact]
    public void ASentRequestIsCancelledAndAFriendDropped()
    {
        SignUpBoth();
        alice.Requesting.Add(bob.UserId);
        OpenFriends(aliceFolder, "requestUserListTab");
        TapWhenShown("FriendListCell_0", "OnTapped");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => alice.Requesting.Count == 0));
        AssertListed();

        alice.Friends.Add(bob.UserId);
        bob.Friends.Add(alice.UserId);
        OpenAlicesProfileOfBob();
        TapWhenShown(Profile, "OnClickDeleteFriendBtn");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Profile)));
        Assert.DoesNotContain(alice.UserId, bob.Friends);
        AssertListed();
    }

    [Fact]
    public void AMessageSentShowsInTheOthersMessageWindow()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        TapWhenShown(Profile, "OnClickMessageBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1702_9_FriendMessageWindowScene")));
        GameRunner.Run(1f);
        Controller<FriendMessageWindowSceneController>("1702_9_FriendMessageWindowScene").messageLabel.GetComponent<UIInput>().value = "Hi Bob";
        GameRunner.Tap("1702_9_FriendMessageWindowScene", "OnClickSendBtn");
        Assert.True(GameRunner.RunUntil(() => server.State.Messages.Any(m => m.From == alice.UserId && m.Text == "Hi Bob")));

        OpenFriends(bobFolder, "friendListTab");
        GameRunner.Tap(Friends, "OnClickBackBtn");
        TapWhenShown("1500_TopScene", "OnClickNewsBtn");
        TapWhenShown("NewsListCell_1", "OnTapped");
        Assert.True(GameRunner.RunUntil(() => GameObject.Find("1702_9_FriendMessageWindowScene") != null
            && GameObject.Find("1702_9_FriendMessageWindowScene").GetComponentsInChildren<MessageFukidashiController>().Any(f => f.messageLabel.text == "Hi Bob")));
        Assert.Equal("Alice", Controller<FriendMessageWindowSceneController>("1702_9_FriendMessageWindowScene").nameLabel.text);
    }

    [Fact]
    public void ACandyPresentGoesToTheFriend()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        TapWhenShown(Profile, "OnClickSendCandyBtn");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => bob.News.Any(n => n.Type == NewsTypes.CANDY_SENT && n.From == alice.UserId)));
        Assert.True(GameRunner.RunUntil(() => Controller<FriendProfileWindowSceneController>(Profile).candyCountLabel.text == "× 2"));
        Assert.Equal(2, alice.Count(Items.CANDY));
    }

    [Fact]
    public void AFriendIsMadeAFavourite()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        TapWhenShown(Profile, "OnClickFavoriteBtn");
        Assert.True(GameRunner.RunUntil(() => alice.Favorites.Contains(bob.UserId)));
    }

    [Fact]
    public void AFriendIsReportedWithTheChosenReason()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        TapWhenShown(Profile, "OnClickReportBtn");
        TapWhenShown("1702_1_2_ChooseReportReasonWindowScene", "OnClickPictureBtn");
        Assert.True(GameRunner.RunUntil(() => server.State.Reports.Any(r => r.From == alice.UserId && r.To == bob.UserId && r.Reason == "picture")));
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Confirm)));
    }

    [Fact]
    public void ASearchForAnUnknownIdShowsTheErrorAndNoPlayer()
    {
        SignUpBoth();
        OpenFriends(aliceFolder, "friendListTab");
        SearchFor("9999");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Confirm)));
        Assert.Equal("No such user", Controller<ConfirmWindowController>(Confirm).titleLabel.text);
        FriendSearchWindowController search = Controller<FriendSearchWindowController>(Search);
        Assert.Equal("", search.username.text);
        Assert.False(search.friendBtn.GetComponent<BoxCollider>().enabled);
    }
}
