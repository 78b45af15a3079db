/*
 * Signs two players up through the game, each into a data folder of its own. It switches between
 * them by pointing Engine.DataRoot at a folder and restarting, so every switch starts again from
 * the opening. Relationships that a test does not drive through the screens are set directly on
 * the server's Account objects. The tests then tap the friend scene's tabs, cells and windows, and
 * wait until the server state or the shown lists match. SignUpBoth must run before any helper that
 * opens a player's folder.
 */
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

    /// <summary>
    /// Accounts held by the server. Tests read them to check results, and write to their lists to
    /// set up a relationship without going through the screens.
    /// </summary>
    Account alice, bob;
    string aliceFolder, bobFolder;

    void SignUpBoth(bool befriend = false)
    {
        alice = GameRunner.SignUp(server, "Alice");
        // SignUp starts in a fresh folder each time, so each player's folder must be saved right
        // after its own sign-up, before the next sign-up replaces Engine.DataRoot.
        aliceFolder = Engine.DataRoot;
        bob = GameRunner.SignUp(server, "Bob");
        bobFolder = Engine.DataRoot;
        if (!befriend) return;
        // The friendship is added on both sides, so each player's friend list shows the other.
        alice.Friends.Add(bob.UserId);
        bob.Friends.Add(alice.UserId);
    }



    /// <summary>Starts the game again as the player of that data folder and opens the friend scene
    /// on the tab.</summary>
    static void OpenFriends(string folder, string tab)
    {
        // Set before Restart, which keeps the data folder, so the game comes up as that folder's
        // player.
        Engine.DataRoot = folder;
        GameRunner.Restart("1201_OpeningScene");
        // Up to 20 seconds for the master data to load and the start button to become enabled.
        Assert.True(GameRunner.RunUntil(GameRunner.StartEnabled, 20f));
        GameRunner.Tap("1201_OpeningScene", "OnClickStartBtn");
        GameRunner.WaitForTop();
        GameRunner.TapWhenShown("1500_TopScene", "OnClickFriendBtn");
        GameRunner.TapWhenShown(tab, "OnClick");
    }

    /// <summary>Runs until the friend list shows these names.</summary>
    static void AssertListed(params string[] names)
    {
        // Cells are compared by their name labels, in order. The null check drops cells that Unity
        // has already destroyed, and passing no names means an empty list is expected.
        Assert.True(GameRunner.RunUntil(() => GameObject.Find(Friends).GetComponentsInChildren<FriendListCell>()
            .Where(cell => cell != null).Select(cell => cell.username_Label.text).SequenceEqual(names)));
    }

    static void ConfirmOk()
    {
        GameRunner.TapWhenShown(Confirm, "OnClickOkBtn");
        // Waits for the confirm window to close, so a later lookup by the same name does not find
        // the old window.
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Confirm)));
    }

    void OpenAlicesProfileOfBob()
    {
        OpenFriends(aliceFolder, "friendListTab");
        // FriendListCell_0 is the first cell; with a single friend, that cell is Bob.
        GameRunner.TapWhenShown("FriendListCell_0", "OnTapped");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Profile)));
        Assert.Equal("Bob", GameRunner.Controller<FriendProfileWindowSceneController>(Profile).nicknameLabel.text);
    }

    void SearchFor(string id)
    {
        GameRunner.TapWhenShown(Friends, "OnClickSearchBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Search)));
        // The search id is written directly into the input's value instead of being typed.
        GameRunner.Controller<FriendSearchWindowController>(Search).label.GetComponent<UIInput>().value = id;
        GameRunner.TapWhenShown(Search, "OnClickSearchBtn");
    }

    [Fact]
    public void ARequestSentBySearchIsAcceptedAndBothListsShowIt()
    {
        SignUpBoth();
        OpenFriends(aliceFolder, "requestUserListTab");
        SearchFor(bob.UserId.ToString());
        // The search answer comes over the network, so the test waits for the found name before
        // sending the request.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Controller<FriendSearchWindowController>(Search).username.text == "Bob"));
        GameRunner.TapWhenShown(Search, "OnClickRequestBtn");
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Search)));
        AssertListed("Bob");

        // The second player now sees the request on the accept tab; tapping it and confirming
        // makes the two players friends.
        OpenFriends(bobFolder, "acceptUserListTab");
        AssertListed("Alice");
        GameRunner.TapWhenShown("FriendListCell_0", "OnTapped");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => bob.Friends.Contains(alice.UserId)));
        // Switches tabs inside the open scene; the first player's list is then checked again after
        // a restart.
        GameRunner.TapWhenShown("friendListTab", "OnClick");
        AssertListed("Alice");

        OpenFriends(aliceFolder, "friendListTab");
        AssertListed("Bob");
    }

    [Fact]
    public void ASentRequestIsCancelledAndAFriendDropped()
    {
        SignUpBoth();
        // A request placed straight on the server, so the request tab lists Bob without a search.
        alice.Requesting.Add(bob.UserId);
        OpenFriends(aliceFolder, "requestUserListTab");
        GameRunner.TapWhenShown("FriendListCell_0", "OnTapped");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => alice.Requesting.Count == 0));
        // No names are given: once the request is cancelled, the list must be empty.
        AssertListed();

        alice.Friends.Add(bob.UserId);
        bob.Friends.Add(alice.UserId);
        OpenAlicesProfileOfBob();
        GameRunner.TapWhenShown(Profile, "OnClickDeleteFriendBtn");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => !GameRunner.Shown(Profile)));
        // Dropping the friend removes the first player from the other player's list as well as
        // from their own.
        Assert.DoesNotContain(alice.UserId, bob.Friends);
        AssertListed();
    }

    [Fact]
    public void AMessageSentShowsInTheOthersMessageWindow()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        GameRunner.TapWhenShown(Profile, "OnClickMessageBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1702_9_FriendMessageWindowScene")));
        GameRunner.Run(1f);
        GameRunner.Controller<FriendMessageWindowSceneController>("1702_9_FriendMessageWindowScene").messageLabel.GetComponent<UIInput>().value = "Hi Bob";
        GameRunner.Tap("1702_9_FriendMessageWindowScene", "OnClickSendBtn");
        // The message is checked on the server before switching to the receiving player.
        Assert.True(GameRunner.RunUntil(() => server.State.Messages.Any(m => m.From == alice.UserId && m.Text == "Hi Bob")));

        OpenFriends(bobFolder, "friendListTab");
        // The receiving player reaches the message by going back to Top, opening the news and
        // tapping its cell at index 1.
        GameRunner.Tap(Friends, "OnClickBackBtn");
        GameRunner.TapWhenShown("1500_TopScene", "OnClickNewsBtn");
        GameRunner.TapWhenShown("NewsListCell_1", "OnTapped");
        // The window is looked up on each frame until it exists and one of its bubbles holds the
        // sent text.
        Assert.True(GameRunner.RunUntil(() => GameObject.Find("1702_9_FriendMessageWindowScene") != null
            && GameObject.Find("1702_9_FriendMessageWindowScene").GetComponentsInChildren<MessageFukidashiController>().Any(f => f.messageLabel.text == "Hi Bob")));
        Assert.Equal("Alice", GameRunner.Controller<FriendMessageWindowSceneController>("1702_9_FriendMessageWindowScene").nameLabel.text);
    }

    [Fact]
    public void ACandyPresentGoesToTheFriend()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        GameRunner.TapWhenShown(Profile, "OnClickSendCandyBtn");
        ConfirmOk();
        Assert.True(GameRunner.RunUntil(() => bob.News.Any(n => n.Type == NewsTypes.CANDY_SENT && n.From == alice.UserId)));
        // The sender's candy count shows as × 2 and must match the account's count on the server.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Controller<FriendProfileWindowSceneController>(Profile).candyCountLabel.text == "× 2"));
        Assert.Equal(2, alice.Count(Items.CANDY));

        // The hearts that Alice gave show on her side of the familiarity window.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Controller<FriendProfileWindowSceneController>(Profile).familiarityLabel.text == "10/100"));
        GameRunner.Tap(Profile, "OnClickFamiliarityBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1702_1_1_FriendFamiliarityWindowScene")));
        FriendFamiliarityWindowSceneController familiarity = GameRunner.Controller<FriendFamiliarityWindowSceneController>("1702_1_1_FriendFamiliarityWindowScene");
        // Only the sender's side has points: 10 for this player and 0 for the friend.
        Assert.Equal("10", familiarity.myPointLabel.text);
        Assert.Equal("0", familiarity.friendPointLabel.text);
    }

    [Fact]
    public void AFriendIsMadeAFavourite()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        GameRunner.TapWhenShown(Profile, "OnClickFavoriteBtn");
        Assert.True(GameRunner.RunUntil(() => alice.Favorites.Contains(bob.UserId)));
    }

    [Fact]
    public void AFriendIsReportedWithTheChosenReason()
    {
        SignUpBoth(true);
        OpenAlicesProfileOfBob();
        GameRunner.TapWhenShown(Profile, "OnClickReportBtn");
        // The picture button files the report with the reason picture; a confirmation is shown
        // afterwards.
        GameRunner.TapWhenShown("1702_1_2_ChooseReportReasonWindowScene", "OnClickPictureBtn");
        Assert.True(GameRunner.RunUntil(() => server.State.Reports.Any(r => r.From == alice.UserId && r.To == bob.UserId && r.Reason == "picture")));
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Confirm)));
    }

    [Fact]
    public void ASearchForAnUnknownIdShowsTheErrorAndNoPlayer()
    {
        SignUpBoth();
        OpenFriends(aliceFolder, "friendListTab");
        // An id that is expected to match no account.
        SearchFor("9999");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Confirm)));
        Assert.Equal("No such user", GameRunner.Controller<ConfirmWindowController>(Confirm).titleLabel.text);
        FriendSearchWindowController search = GameRunner.Controller<FriendSearchWindowController>(Search);
        // No player is shown, and the friend button's collider is off, so the button cannot be
        // tapped.
        Assert.Equal("", search.username.text);
        Assert.False(search.friendBtn.GetComponent<BoxCollider>().enabled);
    }
}
