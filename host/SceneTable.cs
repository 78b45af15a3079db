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
        Engine.RegisterScene("1309_ChooseContinueScene", typeof(ChooseContinueController));
        Engine.RegisterScene("1501_1_NewsDetailWindowScene", typeof(NewsDetailWindowSceneController));
        Engine.RegisterScene("1501_2_LoginBonusWindowScene", typeof(LoginBonusWindowSceneController));
        Engine.RegisterScene("1501_7_SatogoGetWindowScene", typeof(SatogoGetWindowSceneController));
        Engine.RegisterScene("1601_1_SelectStageConfirmWindowScene", typeof(SelectStageConfirmWindowSceneController));
        Engine.RegisterScene("1601_2_2_LackPointBuyWindowScene", typeof(LackPointBuyWindowSceneController));
        Engine.RegisterScene("1602_2_1_1_ReloadConfirmWindowScene", typeof(ReloadConfirmWindowSceneController));
        Engine.RegisterScene("1602_2_1_2_ReloadIdontHaveWindowScene", typeof(ReloadIdontHaveWindowSceneController));
        Engine.RegisterScene("1602_2_1_3_ReloadCompletedWindowScene", typeof(ReloadCompletedWindowSceneController));
        Engine.RegisterScene("1604_1_GameItemConfirmWindowScene", typeof(GameItemConfirmWindowSceneController));
        Engine.RegisterScene("1604_9_LackItemBuyWindowScene", typeof(LackItemBuyWindowSceneController));
        Engine.RegisterScene("1604_GameItemSelectWindowScene", typeof(GameItemSelectWindowSceneController));
        Engine.RegisterScene("1605_0_1_GamePauseWindowScene", typeof(GamePauseWindowSceneController));
        Engine.RegisterScene("1605_0_2_GameGiveUpConfirmWindowScene", typeof(GameGiveUpConfirmWindowSceneController));
        Engine.RegisterScene("1605_0_4_FinishGameOverWindowScene", typeof(FinishGameOverWindowSceneController));
        Engine.RegisterScene("1605_1_5_ConfirmNextStageWindowScene", typeof(ConfirmNextStageWindowSceneController));
        // Screens whose scene the code never names.
        Engine.RegisterScene("LoadingIndicatorController", typeof(LoadingIndicatorController));
        Engine.RegisterScene("TestSceneController", typeof(TestSceneController));
    }
}
