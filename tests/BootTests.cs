/*
 * Tests of the game's boot, from the opening scene through the master data download to the next
 * scene. Each test sets up the fake server's state through the inherited server field, starts the
 * game with GameRunner, then advances game time until a scene is shown, a dialog opens or the
 * Start button is enabled again. Scenes and dialogs are found by the name of their root
 * GameObject, so a helper gives null while its scene is not loaded.
 */
using System;
using System.IO;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The boot: the opening scene, the master data and the way on.</summary>
public class BootTests : ServerTest
{
    /// <summary>
    /// The opening scene's name, used both to find its GameObject and as the scene that GameRunner
    /// taps, starts and restarts.
    /// </summary>
    const string Opening = "1201_OpeningScene";

    static OpeningSceneController OpeningController()
    {
        GameObject go = GameObject.Find(Opening);
        return go == null ? null : go.GetComponent<OpeningSceneController>();
    }


    /// <summary>
    /// The tests treat a window whose title label is empty as closed, since the window can stay
    /// loaded with no dialog shown.
    /// </summary>
    static ConfirmWindowController ConfirmWindow()
    {
        GameObject go = GameObject.Find("0102_ConfirmWindowScene");
        return go == null ? null : go.GetComponent<ConfirmWindowController>();
    }

    /// <summary>
    /// With no key the game boots as a new player, which the first test relies on to reach the
    /// choose-continue scene.
    /// </summary>
    void Boot(string authKey = null)
    {
        GameRunner.Boot(server.BaseUrl, authKey);
    }

    [Fact]
    public void NewPlayerLoadsTheMasterDataAndGoesToChooseContinue()
    {
        Boot();
        // The master data has been unpacked into the data folder, and the next two lines read
        // values that come from the server's master data.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "string.json")));
        Assert.Equal("Network error", MasterManager.Instance.stringMaster.GetStringByStringKey("Network error"));
        Assert.Equal(5, MasterManager.Instance.itemMaster.GetItemById(ItemId.LARGE_SNACK).jewel);
        Assert.True(GameRunner.Shown("0103_BGScene"));

        GameRunner.Tap(Opening, "OnClickStartBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1309_ChooseContinueScene")));
        Assert.False(GameRunner.Shown(Opening));
        Assert.True(OpeningAnimationSceneController.IsGoToInitial);
    }

    [Fact]
    public void KnownPlayerGetsUserDataAndGoesToTop()
    {
        Account account = server.State.CreateAccount("device-2");
        account.MonsterId = (int)MonsterSpecies.WORM_M;
        Boot(account.AuthKey);

        GameRunner.Tap(Opening, "OnClickStartBtn");
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("1500_TopScene")));
        Assert.Equal(account.UserId, DataManager.Instance.myUserData.user.user_id);
        Assert.False(OpeningAnimationSceneController.IsGoToInitial);
        // The device token is sent in the background after the top scene appears, so this waits
        // for the server's account to receive it.
        Assert.True(GameRunner.RunUntil(() => account.DeviceToken == NCMBExtention.deviceToken()));
    }

    [Fact]
    public void AFailedUserDataFetchLetsStartBeTappedAgain()
    {
        Boot("unknown-key");
        // Two rounds show that Start works again after a failure and not just once.
        for (int tap = 0; tap < 2; tap++)
        {
            GameRunner.Tap(Opening, "OnClickStartBtn");
            Assert.True(GameRunner.RunUntil(() => ConfirmWindow() != null && ConfirmWindow().titleLabel.text != ""));
            // The device token request fails on the same key, so its window may follow the user data's.
            for (int window = 0; window < 2 && ConfirmWindow() != null && ConfirmWindow().titleLabel.text != ""; window++)
            {
                GameRunner.Run(0.5f);
                ConfirmWindow().OnClickOkBtn();
                GameRunner.Run(1f);
            }
            Assert.True(ConfirmWindow() == null || ConfirmWindow().titleLabel.text == "");
            // Start is enabled again within 20 seconds of game time once the error windows are
            // closed.
            Assert.True(GameRunner.RunUntil(GameRunner.StartEnabled, 20f));
        }
    }

    [Fact]
    public void MaintenanceShowsItsDialogThenLoadsTheOpeningAgain()
    {
        server.State.Maintenance = true;
        GameRunner.Start(Opening, server.BaseUrl);
        Assert.True(GameRunner.RunUntil(() => ConfirmWindow() != null, 20f));
        Assert.Equal(LocalError.GetErrorTitle(LocalError.ErrorType.MAINTENANCE), ConfirmWindow().titleLabel.text);
        // Kept so that a reloaded opening scene shows up as a different controller instance.
        OpeningSceneController first = OpeningController();

        GameRunner.Run(0.5f);
        ConfirmWindow().OnClickOkBtn();
        Assert.True(GameRunner.RunUntil(() => OpeningController() != null && OpeningController() != first));
        // Maintenance stops the boot before any master data is written.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "string.json")));
    }

    [Fact]
    public void AnUnchangedMasterZipIsNotDownloadedAgain()
    {
        Boot();
        string strings = Path.Combine(Application.persistentDataPath, "string.json");
        // If the zip were downloaded and unpacked again, this file would come back, so its absence
        // after the restart shows that the 304 answer skipped the download.
        File.Delete(strings);

        // The app starts again with the same data folder: the server answers 304 for the zip.
        GameRunner.Restart(Opening);
        Assert.True(GameRunner.RunUntil(GameRunner.StartEnabled, 20f));
        Assert.False(File.Exists(strings));
    }

    [Fact]
    public void NotEnoughStorageShowsItsDialog()
    {
        // An announced size far above any free space makes the storage check fail.
        server.State.AnnouncedFileSize = long.MaxValue / 4;
        GameRunner.Start(Opening, server.BaseUrl);
        Assert.True(GameRunner.RunUntil(() => ConfirmWindow() != null, 20f));
        Assert.Equal(LocalError.GetErrorTitle(LocalError.ErrorType.NOT_ENOUGH_STORAGE), ConfirmWindow().titleLabel.text);
        // The Start button stays disabled while the storage dialog is shown.
        Assert.False(GameRunner.StartEnabled());
    }

    [Fact]
    public void ABadVersionNameIsNotWrittenAnywhere()
    {
        // A version name that climbs out of the data folder must be refused as an IO error before
        // anything is unpacked.
        server.State.AnnouncedVersion = "../escape";
        GameRunner.Start(Opening, server.BaseUrl);
        Assert.True(GameRunner.RunUntil(() => ConfirmWindow() != null, 20f));
        Assert.Equal(LocalError.GetErrorMessage(LocalError.ErrorType.IO_ERROR), ConfirmWindow().messageLabel.text);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "string.json")));
    }

    [Fact]
    public void ADownloadErrorWithoutAStatusCodeIsUnknown()
    {
        // With the server stopped, the request fails without a response, so there is no status
        // line from which to read a code.
        server.Stop();
        WWW www = new WWW(server.BaseUrl + "master/1.zip", null, null);
        Assert.True(GameRunner.RunUntil(() => www.isDone));
        Assert.Equal((int)WWWHelper.StatusCode.UNKNOWN, WWWHelper.ExtractStatusCode(www));
    }

    [Fact]
    public void LeftIdleTheDemoPlaysThenReturnsToTheOpening()
    {
        Boot();
        // 15.5 seconds of idle game time is enough for the demo animation to replace the opening
        // scene.
        GameRunner.Run(15.5f);
        Assert.True(GameRunner.Shown("1301_0_OpeningAnimationScene"));
        Assert.False(GameRunner.Shown(Opening));

        // Up to 60 seconds of game time is allowed for the demo to end and the opening scene to
        // load again.
        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown(Opening), 60f));
        Assert.False(GameRunner.Shown("1301_0_OpeningAnimationScene"));
    }
}
