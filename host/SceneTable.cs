/*
 * Fills the engine's tables before any scene loads: each scene name is mapped to the controller
 * type of its root, scene-data callbacks take a root object and build the children, arrays,
 * prefabs and event hooks its scripts read, and stage pieces are built as prefabs and mapped to
 * their Resources paths. Names are the keys, so several scenes can share one controller type. The
 * builders after Register make the collider boxes, the boss, the game camera and the marching
 * monster that several callbacks reuse, and each call builds a new object.
 */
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
        Engine.RegisterScene("1605_0_3_FinishGameClearWindowScene", typeof(FinishGameClearWindowSceneController));
        Engine.RegisterScene("1605_0_4_FinishGameOverWindowScene", typeof(FinishGameOverWindowSceneController));
        Engine.RegisterScene("1605_0_5_GetNewLeaderWindowScene", typeof(GetNewLeaderWindowSceneController));
        Engine.RegisterScene("1605_GameScene", typeof(GameSceneController));
        Engine.RegisterScene("1606_StagePreviewScene", typeof(StagePreviewSceneController));
        Engine.RegisterScene("1605_1_GameClearScene", typeof(GameClearSceneController));
        Engine.RegisterScene("1605_1_1_ResqueMapWindowScene", typeof(ResqueMapWindowController));
        Engine.RegisterScene("1605_1_2_GameClearResultWindowScene", typeof(GameClearResultWindowSceneController));
        // This and the next scene share one controller; only the name tells them apart.
        Engine.RegisterScene("1605_1_3_RecoverStaminaConfirmWindowScene", typeof(SimpleConfirmWindowController));
        Engine.RegisterScene("1605_1_4_StaminaRecoveredWindowScene", typeof(SimpleConfirmWindowController));
        Engine.RegisterScene("1605_1_5_ConfirmNextStageWindowScene", typeof(ConfirmNextStageWindowSceneController));
        Engine.RegisterScene("1605_2_GameContinueScene", typeof(GameContinueSceneController));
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
        Engine.RegisterScene("BoostClearWindowSceneController", typeof(BoostClearWindowSceneController));
        Engine.RegisterScene("BoostConfirmWindowSceneController", typeof(BoostConfirmWindowSceneController));
        Engine.RegisterScene("ItemShopWindowController", typeof(ItemShopWindowController));
        Engine.RegisterScene("MonsterTestSceneController", typeof(MonsterTestSceneController));
        Engine.RegisterScene("NewsDetailSceneController", typeof(NewsDetailSceneController));
        Engine.RegisterScene("TestSceneController", typeof(TestSceneController));

        // The art that the scene files hold and the scripts index, as blank placeholders.
        Engine.RegisterSceneData("0103_BGScene", root => root.GetComponent<BGSceneController>().eye_prefab = new[] {
            Engine.Prefab("eye_0", typeof(BGEye)).transform, Engine.Prefab("eye_1", typeof(BGEye)).transform });
        Engine.RegisterSceneData("LoadingIndicatorController", root =>
        {
            Transform ballCenter = root.GetComponent<LoadingIndicatorController>().ballCenter;
            // Eight balls, ball_0 to ball_7, under the controller's ballCenter.
            for (int i = 0; i < 8; i++) Engine.Child(ballCenter, "ball_" + i);
        });
        Engine.RegisterSceneData("1500_TopScene", root =>
        {
            TopSceneController top = root.GetComponent<TopSceneController>();
            // One button per name in Equipment.Type, so the array grows with the enum; button i is
            // named equipmentButton_i.
            top.equipmentButtons = new EquipmentButton[Enum.GetNames(typeof(Equipment.Type)).Length];
            for (int i = 0; i < top.equipmentButtons.Length; i++)
                top.equipmentButtons[i] = Engine.Child(root.transform, "equipmentButton_" + i, typeof(EquipmentButton)).GetComponent<EquipmentButton>();
        });
        Engine.RegisterSceneData("1502_EquipmentAcquireScene", root =>
        {
            EquipmentAcquireSceneController acquire = root.GetComponent<EquipmentAcquireSceneController>();
            // Three pages, page_1 to page_3, at indexes 0 to 2.
            acquire.pages = new[] { Engine.Child(root.transform, "page_1"), Engine.Child(root.transform, "page_2"), Engine.Child(root.transform, "page_3") };
        });
        Engine.RegisterSceneData("1701_FriendScene", root =>
        {
            FriendSceneController friends = root.GetComponent<FriendSceneController>();
            // The array order gives each tab its page: the cast makes rescueMapTab page 0,
            // friendListTab page 1 and so on, so this order must match TabButton.Page's values.
            TabButton[] tabs = { friends.rescueMapTab, friends.friendListTab, friends.requestUserListTab, friends.acceptUserListTab, friends.helpedUserListTab };
            for (int i = 0; i < tabs.Length; i++)
            {
                TabButton tab = tabs[i];
                tab.page = (TabButton.Page)i;
                tab.btn = tab.GetComponent<UIButton>();
                // The delegate captures tab, which is declared inside the loop, so each click
                // passes its own tab; capturing i would give every delegate the value 5 it holds
                // after the loop.
                tab.btn.onClick.Add(new EventDelegate(() => friends.OnClickTab(tab)));
            }
            GameObject cell = Engine.Prefab("FriendListCell", typeof(FriendListCell));
            // The cell prefab's photo gets a flagSprite child once, before the prefab becomes the
            // list's cellPrefab.
            Engine.Child(cell.GetComponent<FriendListCell>().photo.transform, "flagSprite", typeof(UISprite));
            friends.friendListController.cellPrefab = cell;
            // One sprite and one label per AreaID name; names count from 1, so index 0 holds
            // area_1 and areaLabel_1.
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
            // Children under objects the controller already references: the photo's flag and the
            // message button's label and icon.
            Engine.Child(profile.texture.transform, "flagSprite", typeof(UISprite));
            Engine.Child(profile.messageBtn.transform, "label", typeof(UILabel));
            Engine.Child(profile.messageBtn.transform, "icon", typeof(UISprite));
        });
        Engine.RegisterSceneData("1702_1_1_FriendFamiliarityWindowScene", root =>
        {
            FriendFamiliarityWindowSceneController familiarity = root.GetComponent<FriendFamiliarityWindowSceneController>();
            // Both photos get their own flagSprite child.
            Engine.Child(familiarity.myPhoto.transform, "flagSprite", typeof(UISprite));
            Engine.Child(familiarity.friendPhoto.transform, "flagSprite", typeof(UISprite));
        });
        Engine.RegisterSceneData("1702_9_FriendMessageWindowScene", root =>
        {
            GameObject cell = Engine.Prefab("MessageListCell", typeof(MessageListCell));
            // Index 0 is fukidashi_self and index 1 fukidashi_friend.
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
            // The map and its scene controller point at each other.
            map.sceneController = select;
            // Integer division: an EnableStage of 35 gives 3 holders for stages 1 to 30, and
            // stages past the last full ten get no slot. The master data is read when this lambda
            // is called, not when it is registered.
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
            // Seven tabs; monsCountLabels[i] is the count label in the badge of tab i, so both
            // arrays share indexes.
            window.tabButtons = new UIButton[7];
            window.monsCountLabels = new UILabel[window.tabButtons.Length];
            for (int i = 0; i < window.tabButtons.Length; i++)
            {
                UIButton tab = Engine.Child(root.transform, "monsTab_" + i, typeof(UIButton), typeof(UISprite)).GetComponent<UIButton>();
                // tab is declared inside the loop, so each delegate passes its own button.
                tab.onClick.Add(new EventDelegate(() => window.OnClickTabBtn(tab)));
                window.tabButtons[i] = tab;
                GameObject badge = Engine.Child(tab.transform, "badge");
                window.monsCountLabels[i] = Engine.Child(badge.transform, "count", typeof(UILabel)).GetComponent<UILabel>();
            }
            GameObject cell = Engine.Prefab("SelectFriendMonsterListCell", typeof(SelectFriendMonsterListCell));
            // As in the friend list, the cell prefab's photo gets a flagSprite before it becomes
            // cellPrefab.
            Engine.Child(cell.GetComponent<SelectFriendMonsterListCell>().photo.transform, "flagSprite", typeof(UISprite));
            window.selectMonsListController.cellPrefab = cell;
        });
        // The item window: a toggle for no item and for each item that a game can use.
        Engine.RegisterSceneData("1604_GameItemSelectWindowScene", root =>
        {
            GameItemSelectWindowSceneController window = root.GetComponent<GameItemSelectWindowSceneController>();
            // The four lists are appended to in step, so index k in each belongs to the k-th item
            // here, with NO_ITEM first, as long as they start out equally long.
            foreach (ItemId item in new[] { ItemId.NO_ITEM, ItemId.SHIELD, ItemId.SPEED, ItemId.MAGNET, ItemId.DOUBLE })
            {
                // Each toggle is named after its item, as item_SHIELD, and holds its own name and
                // price labels.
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
            // Back-reference from the list to the scene controller.
            news.listController.controller = news;
            news.listController.cellPrefab = Engine.Prefab("NewsListCell", typeof(NewsListCell));
        });
        Engine.RegisterSceneData("1301_SubmitUserScene", root =>
        {
            SubmitUserSceneController controller = root.GetComponent<SubmitUserSceneController>();
            UIInput nickname = controller.nicknameLabel.GetComponent<UIInput>();
            // On every change of the nickname text, OnNameChange gets the input's own object.
            nickname.onChange.Add(new EventDelegate(() => controller.OnNameChange(nickname.gameObject)));
        });
        // The game: its camera, boss and monster prefabs, energy ball and kakera slots, and the
        // objects that the scene file joins to more than one script.
        Engine.RegisterSceneData("1605_GameScene", root =>
        {
            GameSceneController scene = root.GetComponent<GameSceneController>();
            GameComponentController game = scene.gameComponentController;
            // Each replaced object is passed to Engine.Remove before its field gets the new one.
            Engine.Remove(game.tk2dCamera);
            game.tk2dCamera = GameCamera(root.transform, game);
            Engine.Remove(game.BossPrefab);
            game.BossPrefab = BossPrefab();
            MonsterSpawnerController spawner = game.spawnerController;
            spawner.gameComponentController = game;
            Engine.Remove(spawner.tk2dCamera);
            // Game and spawner share one camera object.
            spawner.tk2dCamera = game.tk2dCamera;
            Engine.Remove(spawner.MonsterPrefab);
            spawner.MonsterPrefab = MonsterPrefab();
            game.listEnegyBallSprites = new EnergyBallSprite[Const.MAX_ENERGY_BALL];
            // One sprite per possible energy ball, Const.MAX_ENERGY_BALL in all, named from
            // energyBall_0.
            for (int i = 0; i < Const.MAX_ENERGY_BALL; i++)
                game.listEnegyBallSprites[i] = Engine.Child(game.transform, "energyBall_" + i, typeof(EnergyBallSprite)).GetComponent<EnergyBallSprite>();
            // A slot for each of the pieces that make a leader.
            for (int i = 0; i < 5; i++)
                game.listDisplayKakeras.Add(Engine.Child(game.transform, "kakera_" + i, typeof(UISprite)).GetComponent<UISprite>());
            // The tutorial's own game component, camera controller and background controller are
            // removed, and it uses the game's, so both drive the same objects.
            GameTutorialController tutorial = scene.gameTutorialController;
            tutorial.gameSceneController = scene;
            Engine.Remove(tutorial.gameComponentController.gameObject);
            tutorial.gameComponentController = game;
            Engine.Remove(tutorial.gameCameraController.gameObject);
            // GameCamera added a GameCameraController to the new camera object, so it is read from
            // there.
            tutorial.gameCameraController = game.tk2dCamera.GetComponent<GameCameraController>();
            Engine.Remove(tutorial.backGroundController.gameObject);
            tutorial.backGroundController = game.bgController;
        });
        // The result's picture to share, and the photos' flags.
        Engine.RegisterSceneData("1605_1_2_GameClearResultWindowScene", root =>
            root.GetComponent<GameClearResultWindowSceneController>().renderTextureTarget = new RenderTexture { width = 640, height = 640 });
        Engine.RegisterSceneData("1605_2_GameContinueScene", root =>
            Engine.Child(root.GetComponent<GameContinueSceneController>().friendListCell.photo.transform, "flagSprite", typeof(UISprite)));
        Engine.RegisterSceneData("1606_StagePreviewScene", root =>
        {
            // The preview component is created here as a child of the root rather than read from a
            // field.
            StagePreviewComponentController preview = Engine.Child(root.transform, "StagePreviewComponent", typeof(StagePreviewComponentController)).GetComponent<StagePreviewComponentController>();
            Engine.Remove(preview.tk2dCam);
            // No game component: the preview camera's controller holds null.
            preview.tk2dCam = GameCamera(root.transform, null);
            Engine.Remove(preview.BossPrefab);
            preview.BossPrefab = BossPrefab();
        });
        Engine.RegisterSceneData("MonsterTestSceneController", root =>
        {
            MonsterTestComponentController test = root.GetComponent<MonsterTestSceneController>().component;
            Engine.Remove(test.tk2dCamera);
            test.tk2dCamera = GameCamera(root.transform, null);
            // The test's spawner runs without a game component; the one it held is removed and the
            // field set to null.
            Engine.Remove(test.spawnerController.gameComponentController.gameObject);
            test.spawnerController.gameComponentController = null;
            // Its monsters to try: a leader (a snail) and a frog, side by side.
            test.monsterSpecies = new[] { MonsterSpecies.SNAIL_M, MonsterSpecies.FROG_M };
            // monsters is sized from monsterSpecies, so the two arrays share indexes.
            test.monsters = new MonsterController[test.monsterSpecies.Length];
            GameObject monsterPrefab = MonsterPrefab();
            for (int i = 0; i < test.monsters.Length; i++)
            {
                // Both come from one prefab, spaced 2 units leftward: monster 0 at x 0, monster 1
                // at x -2, each parented to the test component.
                test.monsters[i] = ((GameObject)UnityEngine.Object.Instantiate(monsterPrefab, new Vector3(-2f * i, 0f, 0f), Quaternion.identity)).GetComponent<MonsterController>();
                test.monsters[i].transform.parent = test.transform;
            }
        });

        // The stage's pieces, as the prefabs under Resources hold them: a cell is a unit.
        Engine.RegisterResource("Prefabs/" + PrefType.BLOCK_BK.ToStringExt(), Piece("Block_bk", 1f, false, typeof(BoxCollider2D)));
        // Coin, energy ball and kakera are all half-unit triggers built through Item, differing
        // only in controller and StageItemType.
        Engine.RegisterResource("Prefabs/" + PrefType.TYPE_COIN.ToStringExt(), Item("CoinPrefab", typeof(StageItemController), StageItemType.ITEM_COIN));
        Engine.RegisterResource("Prefabs/" + PrefType.TYPE_ENERGYBALL.ToStringExt(), Item("EnergyBallPrefab", typeof(StageItemController), StageItemType.ITEM_ENRGYBALL));
        Engine.RegisterResource("Prefabs/" + PrefType.TYPE_KAKERA.ToStringExt(), Item("KakeraPrefab", typeof(KakeraController), StageItemType.ITEM_KAKERA));
        Engine.RegisterResource("Prefabs/" + PrefType.TYPE_JAKI.ToStringExt(), Piece("JakiPrefab", 0.8f, true, typeof(BoxCollider2D), typeof(AudioSource), typeof(JakiController)));
        // Unlike the scene-data lambdas, the rock and hole are built during this call.
        GameObject rock = Piece("RockPrefab", 1f, false, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(MeshRenderer), typeof(AudioSource), typeof(RockController));
        RockController rockController = rock.GetComponent<RockController>();
        // The bottom check area points back to its rock; the check points sit just outside the
        // one-unit box, which spans -0.5 to 0.5: bottomCheck 0.55 below centre, slopeCheck 0.55 to
        // the side and 0.45 down.
        rockController.bottomCheckArea.rockCotroller = rockController;
        rockController.bottomCheckArea.bottomCheck.localPosition = new Vector3(0f, -0.55f, 0f);
        rockController.slopeCheck.localPosition = new Vector3(0.55f, -0.45f, 0f);
        Engine.RegisterResource("Prefabs/" + PrefType.TYPE_ROCK.ToStringExt(), rock);
        GameObject hole = Piece("HOLE1", 1f, false, typeof(BoxCollider2D), typeof(HoleController));
        // HoleHit is a trigger child at y 0.5, the top edge of the one-unit hole box, tagged and
        // layered as HoleHit.
        GameObject holeHit = Engine.Child(hole.transform, "HoleHit", typeof(BoxCollider2D));
        holeHit.tag = "HoleHit";
        holeHit.layer = LayerMask.NameToLayer("HoleHit");
        holeHit.GetComponent<BoxCollider2D>().isTrigger = true;
        holeHit.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        Engine.RegisterResource("Prefabs/" + PrefType.HOLE1.ToStringExt(), hole);
        // Each call of this lambda builds a new cell prefab for the select-monster list.
        Engine.RegisterSceneData("1302_SelectMonsterWindowScene", root =>
            root.GetComponent<SelectMonsterWindowController>().listController.cellPrefab =
                Engine.Prefab("SelectMonsterListCell", typeof(SelectMonsterListCell)));
    }

    /// <summary>A piece's prefab: a square box of that size, solid or a trigger, and its components.</summary>
    static GameObject Piece(string name, float size, bool trigger, params Type[] components)
    {
        // Precondition: components must include BoxCollider2D, or box is null and setting its size
        // throws; every caller passes it.
        GameObject prefab = Engine.Prefab(name, components);
        BoxCollider2D box = prefab.GetComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return prefab;
    }

    /// <summary>An item's prefab: a half-cell trigger that a monster picks up.</summary>
    static GameObject Item(string name, Type controller, StageItemType type)
    {
        // Half a unit square and always a trigger; type is set through
        // GetComponent<StageItemController>, so the controller given must be found as one.
        GameObject prefab = Piece(name, 0.5f, true, typeof(BoxCollider2D), typeof(MeshRenderer), typeof(AudioSource), controller);
        prefab.GetComponent<StageItemController>().type = type;
        return prefab;
    }

    /// <summary>The boss stands at the goal: the monsters reach it 3 units before it.</summary>
    static GameObject BossPrefab()
    {
        GameObject prefab = Engine.Prefab("BossPrefab", typeof(AudioSource), typeof(BossController));
        // Each call makes a new boss prefab at x 67, so the game and the preview each get their
        // own.
        prefab.transform.localPosition = new Vector3(67f, 0f, 0f);
        return prefab;
    }

    /// <summary>The game's camera: tk2d's camera with the game's camera scripts, and the UI camera
    /// that turns touches into world points.</summary>
    static GameObject GameCamera(Transform parent, GameComponentController game)
    {
        // Builds two siblings under parent: tk2dCamera, with a Camera added before the tk2dCamera
        // component, and UICamera for the controller's uicam. Program.ScreenPoint converts through
        // the Camera on the object that carries tk2dCamera, which is the one added here. game may
        // be null, as for the preview and the monster test.
        GameObject go = Engine.Child(parent, "tk2dCamera");
        go.AddComponent<Camera>();
        tk2dCamera tk2d = go.AddComponent<tk2dCamera>();
        go.AddComponent<AudioSource>();
        go.AddComponent<BlurEffect>();
        GameCameraController camera = go.AddComponent<GameCameraController>();
        camera.tk2dCam = tk2d;
        camera.gameComponentController = game;
        camera.uicam = Engine.Child(parent, "UICamera", typeof(Camera)).GetComponent<Camera>();
        camera.targetZoomFactor = 1f;
        GameCameraParallaxController parallax = go.AddComponent<GameCameraParallaxController>();
        parallax.tk2dCam = tk2d;
        parallax.parallaxScale = 1f;
        parallax.parallaxReductionFactor = 0.5f;
        parallax.smoothing = 1f;
        return go;
    }

    /// <summary>A marching monster: its body and the box that a tap on it hits, its two state
    /// machines (march and reaction), and the points that it checks the stage at.</summary>
    static GameObject MonsterPrefab()
    {
        // Two PlayMakerFSM components, one for each state machine, with MonsterController added
        // last.
        GameObject prefab = Engine.Prefab("MonsterPrefab", typeof(BoxCollider2D), typeof(CharacterController2D), typeof(PlayMakerFSM), typeof(PlayMakerFSM), typeof(MonsterController));
        BoxCollider2D body = prefab.GetComponent<BoxCollider2D>();
        body.size = new Vector2(0.6f, 0.8f);
        // Body 0.6 wide and 0.8 tall, raised 0.4, so it spans y 0 to 0.8 and the prefab's origin
        // is at its bottom.
        body.offset = new Vector2(0f, 0.4f);
        // Each layer index sets one bit, and the OR keeps exactly the Floor, Hole and Rock bits.
        prefab.GetComponent<CharacterController2D>().platformMask = (1 << LayerMask.NameToLayer("Floor")) | (1 << LayerMask.NameToLayer("Hole")) | (1 << LayerMask.NameToLayer("Rock"));
        MonsterController monster = prefab.GetComponent<MonsterController>();
        monster.animController.monsterController = monster;
        Engine.Child(prefab.transform, "ShieldHolder", typeof(SsSprite), typeof(AudioSource));
        Engine.Child(prefab.transform, "EffectHolder", typeof(SsSprite));
        Engine.Remove(monster.tk2dCamera);
        // The prefab carries no camera reference.
        monster.tk2dCamera = null;
        Engine.Remove(monster.tapHitArea);
        // A fresh TapHitArea child replaces the removed one.
        monster.tapHitArea = Engine.Child(prefab.transform, "TapHitArea", typeof(BoxCollider2D));
        BoxCollider2D tapBox = monster.tapHitArea.GetComponent<BoxCollider2D>();
        tapBox.size = new Vector2(1.2f, 1.2f);
        // A 1.2 square raised 0.4 spans x -0.6 to 0.6 and y -0.2 to 1.0, wider and taller than the
        // body.
        tapBox.offset = new Vector2(0f, 0.4f);
        tapBox.isTrigger = true;
        // Check points are local offsets from the body's bottom: headCheck at 0.9 sits just above
        // the 0.8-tall body, fallCheck and slopeCheck at -0.2 are below it, and digCheck and
        // buryCheck share one point.
        monster.headCheck.localPosition = new Vector3(0f, 0.9f, 0f);
        monster.frontCheck1.localPosition = new Vector3(0.45f, 0.2f, 0f);
        monster.frontCheck2.localPosition = new Vector3(0.6f, 0.2f, 0f);
        monster.jumpCheck.localPosition = new Vector3(0.6f, 1.4f, 0f);
        monster.digCheck.localPosition = new Vector3(0.5f, -0.3f, 0f);
        monster.buryCheck.localPosition = new Vector3(0.5f, -0.3f, 0f);
        monster.jakiCheck1.localPosition = new Vector3(0.35f, 0.4f, 0f);
        monster.jakiCheck2.localPosition = new Vector3(0f, 0.4f, 0f);
        monster.fallCheck.localPosition = new Vector3(0f, -0.2f, 0f);
        monster.coinCheck1.localPosition = new Vector3(0.5f, 1.2f, 0f);
        monster.coinCheck2.localPosition = new Vector3(0.5f, 1.8f, 0f);
        monster.slopeCheck.localPosition = new Vector3(0.6f, -0.2f, 0f);
        return prefab;
    }
}
