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
        Engine.RegisterScene("1500_TopScene", typeof(TopSceneController));
        Engine.RegisterScene("1501_NewsScene", typeof(NewsSceneController));
        Engine.RegisterScene("1501_1_NewsDetailWindowScene", typeof(NewsDetailWindowSceneController));
        Engine.RegisterScene("1501_2_LoginBonusWindowScene", typeof(LoginBonusWindowSceneController));
        Engine.RegisterScene("1501_7_SatogoGetWindowScene", typeof(SatogoGetWindowSceneController));
        Engine.RegisterScene("1502_EquipmentAcquireScene", typeof(EquipmentAcquireSceneController));
        Engine.RegisterScene("1601_1_SelectStageConfirmWindowScene", typeof(SelectStageConfirmWindowSceneController));
        Engine.RegisterScene("1601_2_1_LackPointUseWindowScene", typeof(LackPointUseWindowSceneController));
        Engine.RegisterScene("1601_SelectStageScene", typeof(SelectStageSceneController));
        Engine.RegisterScene("1601_2_2_LackPointBuyWindowScene", typeof(LackPointBuyWindowSceneController));
        Engine.RegisterScene("1602_2_1_1_ReloadConfirmWindowScene", typeof(ReloadConfirmWindowSceneController));
        Engine.RegisterScene("1602_2_1_2_ReloadIdontHaveWindowScene", typeof(ReloadIdontHaveWindowSceneController));
        Engine.RegisterScene("1602_2_1_3_ReloadCompletedWindowScene", typeof(ReloadCompletedWindowSceneController));
        Engine.RegisterScene("1602_2_1_RescueMonsterWindowScene", typeof(RescueMonsterSceneController));
        Engine.RegisterScene("1602_StageInfoScene", typeof(StageInfoSceneController));
        Engine.RegisterScene("1603_SelectFriendMonsterWindowScene", typeof(SelectFriendMonsterWindowSceneController));
        Engine.RegisterScene("1604_1_GameItemConfirmWindowScene", typeof(GameItemConfirmWindowSceneController));
        Engine.RegisterScene("1604_9_LackItemBuyWindowScene", typeof(LackItemBuyWindowSceneController));
        Engine.RegisterScene("1604_GameItemSelectWindowScene", typeof(GameItemSelectWindowSceneController));
        Engine.RegisterScene("1605_0_1_GamePauseWindowScene", typeof(GamePauseWindowSceneController));
        Engine.RegisterScene("1605_0_2_GameGiveUpConfirmWindowScene", typeof(GameGiveUpConfirmWindowSceneController));
        Engine.RegisterScene("1605_0_4_FinishGameOverWindowScene", typeof(FinishGameOverWindowSceneController));
        Engine.RegisterScene("1605_0_5_GetNewLeaderWindowScene", typeof(GetNewLeaderWindowSceneController));
        Engine.RegisterScene("1605_1_5_ConfirmNextStageWindowScene", typeof(ConfirmNextStageWindowSceneController));
        Engine.RegisterScene("1701_FriendScene", typeof(FriendSceneController));
        Engine.RegisterScene("1702_1_FriendProfileWindowScene", typeof(FriendProfileWindowSceneController));
        Engine.RegisterScene("1702_1_1_FriendFamiliarityWindowScene", typeof(FriendFamiliarityWindowSceneController));
        Engine.RegisterScene("1702_1_2_ChooseReportReasonWindowScene", typeof(ChooseReportReasonWindowController));
        Engine.RegisterScene("1702_9_FriendMessageWindowScene", typeof(FriendMessageWindowSceneController));
        Engine.RegisterScene("1703_3_FriendSearchWindowScene", typeof(FriendSearchWindowController));
        Engine.RegisterScene("1801_ShopScene", typeof(ShopSceneController));
        Engine.RegisterScene("2001_SettingScene", typeof(SettingSceneController));
        Engine.RegisterScene("2001_1_CouponInputScene", typeof(CouponInputSceneController));
        Engine.RegisterScene("2001_2_ShowPasswordWindowScene", typeof(ShowPasswordController));
        Engine.RegisterScene("2001_3_WebViewWindowScene", typeof(WebViewWindowSceneController));
        // Screens whose scene the code never names.
        Engine.RegisterScene("LoadingIndicatorController", typeof(LoadingIndicatorController));
        Engine.RegisterScene("ItemShopWindowController", typeof(ItemShopWindowController));
        Engine.RegisterScene("NewsDetailSceneController", typeof(NewsDetailSceneController));
        Engine.RegisterScene("TestSceneController", typeof(TestSceneController));

        // The art that the scene files hold and the scripts index, as blank placeholders.
        Engine.RegisterSceneData("0103_BGScene", root => root.GetComponent<BGSceneController>().eye_prefab = new[] {
            Engine.Prefab("eye_0", typeof(BGEye)).transform, Engine.Prefab("eye_1", typeof(BGEye)).transform });
        Engine.RegisterSceneData("LoadingIndicatorController", root =>
        {
            Transform ballCenter = root.GetComponent<LoadingIndicatorController>().ballCenter;
            for (int i = 0; i < 8; i++) Engine.Child(ballCenter, "ball_" + i);
        });
        Engine.RegisterSceneData("1500_TopScene", root =>
        {
            TopSceneController top = root.GetComponent<TopSceneController>();
            top.equipmentButtons = new EquipmentButton[Enum.GetNames(typeof(Equipment.Type)).Length];
            for (int i = 0; i < top.equipmentButtons.Length; i++)
                top.equipmentButtons[i] = Engine.Child(root.transform, "equipmentButton_" + i, typeof(EquipmentButton)).GetComponent<EquipmentButton>();
        });
        Engine.RegisterSceneData("1502_EquipmentAcquireScene", root =>
        {
            EquipmentAcquireSceneController acquire = root.GetComponent<EquipmentAcquireSceneController>();
            acquire.pages = new[] { Engine.Child(root.transform, "page_1"), Engine.Child(root.transform, "page_2"), Engine.Child(root.transform, "page_3") };
        });
        Engine.RegisterSceneData("1701_FriendScene", root =>
        {
            FriendSceneController friends = root.GetComponent<FriendSceneController>();
            TabButton[] tabs = { friends.rescueMapTab, friends.friendListTab, friends.requestUserListTab, friends.acceptUserListTab, friends.helpedUserListTab };
            for (int i = 0; i < tabs.Length; i++)
            {
                TabButton tab = tabs[i];
                tab.page = (TabButton.Page)i;
                tab.btn = tab.GetComponent<UIButton>();
                tab.btn.onClick.Add(new EventDelegate(() => friends.OnClickTab(tab)));
            }
            GameObject cell = Engine.Prefab("FriendListCell", typeof(FriendListCell));
            Engine.Child(cell.GetComponent<FriendListCell>().photo.transform, "flagSprite", typeof(UISprite));
            friends.friendListController.cellPrefab = cell;
            friends.rescueGraph.sprites = new UISprite[Enum.GetNames(typeof(AreaID)).Length];
            friends.rescueGraph.labels = new UILabel[friends.rescueGraph.sprites.Length];
            for (int i = 0; i < friends.rescueGraph.sprites.Length; i++)
            {
                friends.rescueGraph.sprites[i] = Engine.Child(friends.rescueGraph.transform, "area_" + (i + 1), typeof(UISprite)).GetComponent<UISprite>();
                friends.rescueGraph.labels[i] = Engine.Child(friends.rescueGraph.transform, "areaLabel_" + (i + 1), typeof(UILabel)).GetComponent<UILabel>();
            }
        });
        Engine.RegisterSceneData("1702_1_FriendProfileWindowScene", root =>
        {
            FriendProfileWindowSceneController profile = root.GetComponent<FriendProfileWindowSceneController>();
            Engine.Child(profile.texture.transform, "flagSprite", typeof(UISprite));
            Engine.Child(profile.messageBtn.transform, "label", typeof(UILabel));
            Engine.Child(profile.messageBtn.transform, "icon", typeof(UISprite));
        });
        Engine.RegisterSceneData("1702_1_1_FriendFamiliarityWindowScene", root =>
        {
            FriendFamiliarityWindowSceneController familiarity = root.GetComponent<FriendFamiliarityWindowSceneController>();
            Engine.Child(familiarity.myPhoto.transform, "flagSprite", typeof(UISprite));
            Engine.Child(familiarity.friendPhoto.transform, "flagSprite", typeof(UISprite));
        });
        Engine.RegisterSceneData("1702_9_FriendMessageWindowScene", root =>
        {
            GameObject cell = Engine.Prefab("MessageListCell", typeof(MessageListCell));
            cell.GetComponent<MessageListCell>().fukidashis = new[] {
                Engine.Child(cell.transform, "fukidashi_self", typeof(MessageFukidashiController)).GetComponent<MessageFukidashiController>(),
                Engine.Child(cell.transform, "fukidashi_friend", typeof(MessageFukidashiController)).GetComponent<MessageFukidashiController>() };
            root.GetComponent<FriendMessageWindowSceneController>().listController.cellPrefab = cell;
        });
        // The stage map: a holder for each ten stages up to the master's last, with its ten slots.
        Engine.RegisterSceneData("1601_SelectStageScene", root =>
        {
            SelectStageSceneController select = root.GetComponent<SelectStageSceneController>();
            StageSelectorComponentController map = select.stageSelectorComponentController;
            map.sceneController = select;
            map.listHolders = new StageSelectorHolderController[DataManager.Instance.masterData.EnableStage / 10];
            for (int i = 0; i < map.listHolders.Length; i++)
            {
                map.listHolders[i] = Engine.Child(map.transform, "holder_" + i, typeof(StageSelectorHolderController)).GetComponent<StageSelectorHolderController>();
                map.listHolders[i].listSelectorTransforms = new Transform[10];
                for (int j = 0; j < 10; j++)
                    map.listHolders[i].listSelectorTransforms[j] = Engine.Child(map.listHolders[i].transform, "stage_" + (i * 10 + j + 1)).transform;
            }
        });
        Engine.RegisterSceneData("1603_SelectFriendMonsterWindowScene", root =>
        {
            SelectFriendMonsterWindowSceneController window = root.GetComponent<SelectFriendMonsterWindowSceneController>();
            window.tabButtons = new UIButton[7];
            window.monsCountLabels = new UILabel[window.tabButtons.Length];
            for (int i = 0; i < window.tabButtons.Length; i++)
            {
                UIButton tab = Engine.Child(root.transform, "monsTab_" + i, typeof(UIButton), typeof(UISprite)).GetComponent<UIButton>();
                tab.onClick.Add(new EventDelegate(() => window.OnClickTabBtn(tab)));
                window.tabButtons[i] = tab;
                GameObject badge = Engine.Child(tab.transform, "badge");
                window.monsCountLabels[i] = Engine.Child(badge.transform, "count", typeof(UILabel)).GetComponent<UILabel>();
            }
            GameObject cell = Engine.Prefab("SelectFriendMonsterListCell", typeof(SelectFriendMonsterListCell));
            Engine.Child(cell.GetComponent<SelectFriendMonsterListCell>().photo.transform, "flagSprite", typeof(UISprite));
            window.selectMonsListController.cellPrefab = cell;
        });
        // The item window: a toggle for no item and for each item that a game can use.
        Engine.RegisterSceneData("1604_GameItemSelectWindowScene", root =>
        {
            GameItemSelectWindowSceneController window = root.GetComponent<GameItemSelectWindowSceneController>();
            foreach (ItemId item in new[] { ItemId.NO_ITEM, ItemId.SHIELD, ItemId.SPEED, ItemId.MAGNET, ItemId.DOUBLE })
            {
                GameObject toggle = Engine.Child(window.container.transform, "item_" + item, typeof(UIToggle), typeof(ItemToggleController));
                window.listItemIds.Add(item);
                window.listToggles.Add(toggle);
                window.listItemNameLabels.Add(Engine.Child(toggle.transform, "name", typeof(UILabel)).GetComponent<UILabel>());
                window.listItemPriceLabels.Add(Engine.Child(toggle.transform, "price", typeof(UILabel)).GetComponent<UILabel>());
            }
        });
        Engine.RegisterSceneData("1501_NewsScene", root =>
        {
            NewsSceneController news = root.GetComponent<NewsSceneController>();
            news.listController.controller = news;
            news.listController.cellPrefab = Engine.Prefab("NewsListCell", typeof(NewsListCell));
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
