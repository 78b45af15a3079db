/*
 * Drives requests from DataManager against a GameServerHost and checks where each answer or
 * failure ends up. A game start with a valid auth key must fill DataManager.Instance.game and open
 * no confirm window. An error status opens the confirm window with the keyed error texts. A
 * network failure asks to retry, sends again on OK, and calls back with NETWORK_ERROR only on
 * cancel.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Requests through DataManager to the server stand-in, and their error paths.</summary>
public class RequestTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server, and Dispose
    /// stops it.
    /// </summary>
    readonly Server server = GameServerHost.Start(0);

    public void Dispose() { server.Stop(); }

    /// <summary>
    /// Returns null when no object of that name exists, so it also serves as the "is the window
    /// open" check inside RunUntil conditions.
    /// </summary>
    static ConfirmWindowController ConfirmWindow()
    {
        GameObject go = GameObject.Find("0102_ConfirmWindowScene");
        return go == null ? null : go.GetComponent<ConfirmWindowController>();
    }

    [Fact]
    public void GameStartAnswerLandsInDataManager()
    {
        GameRunner.Start("TestSceneController", server.BaseUrl);
        // The key belongs to a freshly created server account, so the server accepts the start.
        DataManager.Instance.SetAuthKey(server.State.CreateAccount("device-1").AuthKey);

        GameRunner.Tap("TestSceneController", "OnClickGameStartBtn");
        Assert.True(GameRunner.RunUntil(() => DataManager.Instance.game != null));

        string key = DataManager.Instance.game.game_key;
        // Single() also asserts that the server holds exactly one game, the one this tap created.
        Assert.Equal(server.State.Games.Values.Single().Key, key);
        Assert.Null(ConfirmWindow());
    }

    [Fact]
    public void ErrorStatusOpensTheConfirmWindowWithItsTexts()
    {
        GameRunner.Start("TestSceneController", server.BaseUrl);
        // A key the server never issued makes it answer with an error status instead of a game.
        DataManager.Instance.SetAuthKey("unknown");

        GameRunner.Tap("TestSceneController", "OnClickGameStartBtn");
        Assert.True(GameRunner.RunUntil(() => ConfirmWindow() != null));
        ConfirmWindowController window = ConfirmWindow();
        // The string master is empty before the master data loads: keys stand for their texts.
        Assert.Equal("error09_title", window.titleLabel.text);
        Assert.Equal("error09_message", window.messageLabel.text);
        Assert.Null(DataManager.Instance.game);
    }

    [Fact]
    public void NetworkErrorAsksToRetryThenCallsBack()
    {
        // The port is read before stopping, so the request below goes to an address with nothing
        // listening and fails at the network level.
        int closedPort = server.Port;
        server.Stop();
        GameRunner.Start("TestSceneController", "http://127.0.0.1:" + closedPort + "/");
        AbstractRequest.Response answer = null;
        // Sent directly instead of through a tap; answer stays null until the callback runs.
        new GameStartRequest(false, false, false, response => answer = response).Load(true);

        Assert.True(GameRunner.RunUntil(() => ConfirmWindow() != null));
        Assert.Equal("Network error", ConfirmWindow().titleLabel.text);
        GameRunner.Run(0.5f);
        ConfirmWindow().OnClickOkBtn();
        // OK sends the request again, which fails again and asks again.
        Assert.True(GameRunner.RunUntil(() => ConfirmWindow() == null));
        Assert.True(GameRunner.RunUntil(() => ConfirmWindow() != null));
        // Retrying does not call back, so the caller hears nothing while the player keeps choosing
        // OK.
        Assert.Null(answer);
        GameRunner.Run(0.5f);

        ConfirmWindow().OnClickCancelBtn();
        Assert.True(GameRunner.RunUntil(() => answer != null));
        Assert.Equal(ErrorCode.NETWORK_ERROR, answer.errorCode);
    }
}
