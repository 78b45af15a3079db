/*
 * Walks sign-up on 1301_SubmitUserScene and account carry-over on 1308_SubmitContinueScene against
 * the server from ServerTest. Each test checks both the server's Account record and the client's
 * DataManager and PlayerPrefs. The private helpers only forward to GameRunner, passing this test's
 * server or its BaseUrl. Submit hands back the Account the server holds after the sign-up. Carried
 * builds a profiled account on another device, whose secret key the continue tests type in, either
 * dashed or wrong.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Sign-up (1301 with its monster window) and continue (1308), ending on 1500_TopScene.</summary>
public class SignUpTests : ServerTest
{
    const string SubmitUser = "1301_SubmitUserScene";
    const string SubmitContinue = "1308_SubmitContinueScene";
    static bool TopShown() { return GameRunner.Shown("1500_TopScene"); }

    static SubmitUserSceneController Form() { return GameObject.Find(SubmitUser).GetComponent<SubmitUserSceneController>(); }

    void BootToSignUp() { GameRunner.BootToSignUp(server.BaseUrl); }

    static void Pick(string form, string value) { GameRunner.Pick(form, value); }

    static void ChooseMonster(int cell) { GameRunner.ChooseMonster(cell); }

    Account Submit() { return GameRunner.SubmitSignUp(server); }

    [Fact]
    public void ANewPlayerSignsUpWithTheChosenMonster()
    {
        BootToSignUp();
        // Before sign-up the tutorial has only its NONE step done.
        Assert.True(TutorialManager.HaveStepDone(TutorialStep.NONE));
        GameObject.Find("nicknameLabel").GetComponent<UIInput>().value = "Alice";
        Pick("OnClickSexForm", "1");
        Pick("OnClickCountryForm", "9");
        Pick("OnClickBirthdayForm", "2000/01/02");
        GameRunner.Run(0.1f);
        // With nickname, sex, country and birthday filled but no monster chosen, the submit
        // button's collider stays disabled, so it cannot be tapped.
        Assert.False(Form().submitBtn.GetComponent<BoxCollider>().enabled);
        ChooseMonster(2);

        Account account = Submit();
        Assert.NotNull(account);
        Assert.True(account.HasProfile);
        Assert.Equal("Alice", account.NickName);
        Assert.Equal((int)Sex.MALE, account.Sex);
        // Traced through the form: sex "1" arrives as MALE, country "9" as 250, and birthday
        // "2000/01/02" as "20000102".
        Assert.Equal(250, account.Country);
        Assert.Equal("20000102", account.Birthday);
        Assert.Equal((int)MonsterSpecies.KAIJU_M, account.MonsterId);
        // The user id the server assigned is kept in PlayerPrefs on the device.
        Assert.Equal(account.UserId, PlayerPrefs.GetInt(AbstractRequest.PRF_KEY_PLAYER_USER_ID));
        Assert.Equal("Alice", DataManager.Instance.myUserData.user.nick_name);
        // log comes from ServerTest; a logged exception fails the test even when the sign-up
        // itself worked.
        Assert.DoesNotContain("[Exception]", log.ToString());
    }

    [Fact]
    public void ANameOfMoreThanTenCharactersIsCutAndTheSexDecidesTheMonster()
    {
        BootToSignUp();
        GameObject.Find("nicknameLabel").GetComponent<UIInput>().value = "Alexandrina123";
        // The label keeps only the first ten characters: "Alexandrina123" becomes "Alexandrin".
        Assert.Equal("Alexandrin", Form().nicknameLabel.text);
        Pick("OnClickCountryForm", "0");
        // Cell 2 is chosen before any sex is picked.
        ChooseMonster(2);
        // The monster is kept through a change of sex, swapped for the same family's other sex.
        Pick("OnClickSexForm", "1");

        Account account = Submit();
        Assert.Equal("Alexandrin", account.NickName);
        Assert.Equal((int)MonsterSpecies.KAIJU_M, account.MonsterId);
        // No birthday was picked, and the sign-up still goes through.
        Assert.Equal("", account.Birthday);
    }

    Account Carried()
    {
        // The account is tied to another device id; a good code must move it to this device.
        Account account = server.State.CreateAccount("old-device");
        account.MonsterId = (int)MonsterSpecies.WORM_M;
        account.NickName = "Bob";
        account.HasProfile = true;
        return account;
    }

    void SubmitCode(string code)
    {
        GameRunner.Start(SubmitContinue, server.BaseUrl);
        GameObject.Find("passwordLabel").GetComponent<UIInput>().value = code;
        GameRunner.Tap(SubmitContinue, "OnClickSubmitBtn");
    }

    [Fact]
    public void AGoodCodeCarriesTheAccountOverToThisDevice()
    {
        Account account = Carried();
        // The key is typed with a dash after its fourth character, so the check must accept that
        // grouping: a key "ABCDEFGH" is typed as "ABCD-EFGH".
        SubmitCode(account.SecretKey.Substring(0, 4) + "-" + account.SecretKey.Substring(4));

        Assert.True(GameRunner.RunUntil(TopShown));
        Assert.Equal(account.AuthKey, DataManager.Instance.auth_key);
        // The server's account now records this device's id.
        Assert.Equal(DataManager.Instance.device_id, account.DeviceId);
        Assert.Equal("Bob", DataManager.Instance.myUserData.user.nick_name);
        // The carried profile counts the whole Top tutorial category as done.
        Assert.True(TutorialManager.HaveCategoryDone(TutorialStep.TOP));
    }

    [Fact]
    public void AWrongCodeOpensTheErrorWindow()
    {
        Account account = Carried();
        SubmitCode("wrong");

        Assert.True(GameRunner.RunUntil(() => GameRunner.Shown("0102_ConfirmWindowScene")));
        // The expected message is read from the string master under ERROR_NO_USER's number, so the
        // test does not fix the text.
        string message = MasterManager.Instance.stringMaster.GetStringByStringKey("error" + (int)ErrorCode.ERROR_NO_USER + "_message");
        Assert.Equal(message, GameObject.Find("0102_ConfirmWindowScene").GetComponent<ConfirmWindowController>().messageLabel.text);
        // A second later the continue scene is still shown, no auth key was stored, and the
        // account remains on "old-device".
        GameRunner.Run(1f);
        Assert.True(GameRunner.Shown(SubmitContinue));
        Assert.Null(DataManager.Instance.auth_key);
        Assert.Equal("old-device", account.DeviceId);
    }
}
