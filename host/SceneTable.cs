using System;
using UnityEngine;

/// <summary>
/// The scene data that the host stands in for: each scene name that the code uses, with the classes
/// of its root object. A screen whose scene the code never names is listed under its class name.
/// </summary>
public static class SceneTable
{
    public static void Register()
    {
        Engine.RegisterScene("0002_Test2Scene", typeof(Test2SceneController));
        Engine.RegisterScene("0003_TestWindowScene", typeof(TestWindowSceneController));
        // The dev scene that 0002_Test2Scene pushes: the same controller, whose back button pops.
        Engine.RegisterScene("0004_Test4Scene", typeof(Test2SceneController));
        Engine.RegisterScene("0102_ConfirmWindowScene", typeof(ConfirmWindowController));
        Engine.RegisterScene("0103_BGScene", typeof(BGSceneController));
        Engine.RegisterScene("0106_ConfirmQuitWindowScene", typeof(ConfirmQuitWindowSceneController));
        Engine.RegisterScene("1201_OpeningScene", typeof(OpeningSceneController));
        Engine.RegisterScene("1301_0_OpeningAnimationScene", typeof(OpeningAnimationSceneController));
        Engine.RegisterScene("1301_SubmitUserScene", typeof(SubmitUserSceneController));
        Engine.RegisterScene("1302_SelectMonsterWindowScene", typeof(SelectMonsterWindowController));
        Engine.RegisterScene("1308_SubmitContinueScene", typeof(SubmitContinueSceneController));
        Engine.RegisterScene("1309_ChooseContinueScene", typeof(ChooseContinueController));
        Engine.RegisterScene("1501_1_NewsDetailWindowScene", typeof(NewsDetailWindowSceneController));
        Engine.RegisterScene("1501_2_LoginBonusWindowScene", typeof(LoginBonusWindowSceneController));
        Engine.RegisterScene("1501_7_SatogoGetWindowScene", typeof(SatogoGetWindowSceneController));
        Engine.RegisterScene("1601_1_SelectStageConfirmWindowScene", typeof(SelectStageConfirmWindowSceneController));
        Engine.RegisterScene("1601_2_2_LackPointBuyWindowScene", typeof(LackPointBuyWindowSceneController));
        Engine.RegisterScene("1602_2_1_1_ReloadConfirmWindowScene", typeof(ReloadConfirmWindowSceneController));
        Engine.RegisterScene("1602_2_1_2_ReloadIdontHaveWindowScene", typeof(ReloadIdontHaveWindowSceneController));
        Engine.RegisterScene("1602_2_1_3_ReloadCompletedWindowScene", typeof(ReloadCompletedWindowSceneController));
        Engine.RegisterScene("1603_SelectFriendMonsterWindowScene", typeof(SelectFriendMonsterWindowSceneController));
        Engine.RegisterScene("1604_1_GameItemConfirmWindowScene", typeof(GameItemConfirmWindowSceneController));
        Engine.RegisterScene("1604_9_LackItemBuyWindowScene", typeof(LackItemBuyWindowSceneController));
        Engine.RegisterScene("1604_GameItemSelectWindowScene", typeof(GameItemSelectWindowSceneController));
        Engine.RegisterScene("1605_0_1_GamePauseWindowScene", typeof(GamePauseWindowSceneController));
        Engine.RegisterScene("1605_0_2_GameGiveUpConfirmWindowScene", typeof(GameGiveUpConfirmWindowSceneController));
        Engine.RegisterScene("1605_0_4_FinishGameOverWindowScene", typeof(FinishGameOverWindowSceneController));
        Engine.RegisterScene("1605_1_5_ConfirmNextStageWindowScene", typeof(ConfirmNextStageWindowSceneController));
        // Screens whose scene the code never names.
        Engine.RegisterScene("LoadingIndicatorController", typeof(LoadingIndicatorController));
        Engine.RegisterScene("ShowPasswordController", typeof(ShowPasswordController));
        Engine.RegisterScene("TestSceneController", typeof(TestSceneController));

        // The art that the scene files hold and the scripts index, as blank placeholders.
        Engine.RegisterSceneData("0103_BGScene", root => root.GetComponent<BGSceneController>().eye_prefab = new[] {
            Engine.Prefab("eye_0", typeof(BGEye)).transform, Engine.Prefab("eye_1", typeof(BGEye)).transform });
        Engine.RegisterSceneData("LoadingIndicatorController", root =>
        {
            Transform ballCenter = root.GetComponent<LoadingIndicatorController>().ballCenter;
            for (int i = 0; i < 8; i++) new GameObject("ball_" + i).transform.parent = ballCenter;
        });
        Engine.RegisterSceneData("1301_SubmitUserScene", root =>
        {
            SubmitUserSceneController controller = root.GetComponent<SubmitUserSceneController>();
            UIInput nickname = controller.nicknameLabel.GetComponent<UIInput>();
            nickname.onChange.Add(new EventDelegate(() => controller.OnNameChange(nickname.gameObject)));
        });
        Engine.RegisterSceneData("1302_SelectMonsterWindowScene", root =>
            root.GetComponent<SelectMonsterWindowController>().listController.cellPrefab =
                Engine.Prefab("SelectMonsterListCell", typeof(SelectMonsterListCell)));
    }
}
