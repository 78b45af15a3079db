using UnityEngine;

/// <summary>
/// The tutorial's hints, one member a screen. A hint shows only while its TutorialStep is not done,
/// and the step is saved once the hint has been seen.
/// </summary>
public class TutorialImpl {

	/// <summary>
	/// Sign-up: how to fill in the form. It comes before the home screen, in category 0, the
	/// category of TutorialStep.NONE.
	/// </summary>
	public static void ShowInitialUserRegistration() {
		ShowMessage(TutorialStep.NONE, "TXT_TUTORIAL_USER_REGISTRATION", null);
	}

	/// <summary>
	/// Top: the arrow on the game button, the first time.
	/// </summary>
	public static void ShowTopScene(UISprite gameBtn) {
		ShowArrow(TutorialStep.TOP, gameBtn);
	}

	/// <summary>
	/// Stage select: the arrow on stage 1, the first time. The caller removes it when it leaves.
	/// </summary>
	public static GameObject ShowMapScene(UISprite stage1Button) {
		return ShowArrow(TutorialStep.SELECT_STAGE, stage1Button);
	}

	/// <summary>
	/// The rescued monster window: the arrow on the monster that helps, the first time.
	/// </summary>
	public static void ShowHelpMonster(UISprite helpMonster) {
		ShowArrow(TutorialStep.BEFORE_DEPARTURE, helpMonster);
	}

	/// <summary>
	/// Stage info: the arrow on the preview button, the first time; whether it was shown.
	/// </summary>
	public static bool ShowSuggestPreview(UISprite previewBtn) {
		return ShowArrow(TutorialStep.BEFORE_DEPARTURE_1, previewBtn) != null;
	}

	/// <summary>
	/// Back from the first preview: the arrow on the start button; onFinished follows at once.
	/// </summary>
	public static void ShowStartFirstGame(UISprite gameStartBtn, System.Action onFinished) {
		ShowArrow(TutorialStep.BEFORE_DEPARTURE_2, gameStartBtn);
		onFinished();
	}

	/// <summary>
	/// Stage info: the arrow on the friend monster choice, the first time; whether it was shown.
	/// </summary>
	public static bool GoWithHelpedMonster(UISprite selectMons) {
		return ShowArrow(TutorialStep.GO_WITH_HELPED_MONSTER, selectMons) != null;
	}

	/// <summary>
	/// Stage info: the order in which the monsters go, an arrow on it and its message, once; then
	/// onFinished.
	/// </summary>
	public static void ExplainOrder(UISprite monsOrderRoot, System.Action onFinished) {
		if (TutorialManager.HaveStepDone(TutorialStep.GO_WITH_HELPED_MONSTER_1)) {
			return;
		}
		var arrow = CreateArrow(monsOrderRoot);
		ShowMessage(TutorialStep.GO_WITH_HELPED_MONSTER_1, "TXT_TUTORIAL_EXPLAIN_ORDER", () => {
			GameObject.Destroy(arrow);
			onFinished();
		});
	}

	/// <summary>
	/// The message on why the order matters, once; then onFinished.
	/// </summary>
	public static void ExplainOrderImportant(System.Action onFinished) {
		ShowMessage(TutorialStep.GO_WITH_HELPED_MONSTER_2, "TXT_TUTORIAL_EXPLAIN_ORDER_IMPORTANT", onFinished);
	}

	/// <summary>
	/// The arrow on the start button after the order's explanation, the first time.
	/// </summary>
	public static void ShowStartSecondGame(UISprite gameStartBtn) {
		ShowArrow(TutorialStep.GO_WITH_HELPED_MONSTER_3, gameStartBtn);
	}

	/// <summary>
	/// After the first clear: how the rescued monster's country shows on the world map, once.
	/// </summary>
	public static void ShowStageClearWorldMap() {
		ShowMessage(TutorialStep.STAGE_CLEAR_WORLD_MAP, "TXT_TUTORIAL_STAGE_CLEAR_WORLD_MAP", null);
	}

	/// <summary>
	/// The first clear's result: the arrow on the friend request to the rescued player.
	/// </summary>
	public static void ShowStageClearFriendRequest(UISprite friendBtn) {
		ShowArrow(TutorialStep.STAGE_CLEAR_FRIEND_REQUEST, friendBtn);
	}

	/// <summary>
	/// The first clear's result, after the friend request: the arrow on the next stage.
	/// </summary>
	public static void ShowStageClearNextStage(UISprite nextStageBtn) {
		ShowArrow(TutorialStep.STAGE_CLEAR_NEXT_STAGE, nextStageBtn);
	}

	/// <summary>
	/// The first stage, once the monsters have left the start: how they march; then onFinished.
	/// The game's own tutorial saves its steps, so the game's messages show whenever it asks.
	/// </summary>
	public static void ShowGameNavi1(System.Action onFinished) {
		ShowGameMessage("TXT_TUTORIAL_GAME_NAVI_1", onFinished);
	}

	/// <summary>
	/// The first stage: the energy balls, as the first comes into view; then onFinished.
	/// </summary>
	public static void ShowGameNaviEnergyBall(GameObject energyBall, System.Action onFinished) {
		ShowGameMessage("TXT_TUTORIAL_GAME_ENERGY_BALL", onFinished);
	}

	/// <summary>
	/// The first stage: the coins, as the first comes into view; then onFinished.
	/// </summary>
	public static void ShowGameNaviCoin(GameObject coin, System.Action onFinished) {
		ShowGameMessage("TXT_TUTORIAL_GAME_COIN", onFinished);
	}

	/// <summary>
	/// The first stage: the jaki, as the first comes into view; then onFinished.
	/// </summary>
	public static void ShowGameNaviJaki(GameObject jaki, System.Action onFinished) {
		ShowGameMessage("TXT_TUTORIAL_GAME_JAKI", onFinished);
	}

	/// <summary>
	/// Stage 31: the monster piece, as it comes into view; then onFinished.
	/// </summary>
	public static void ShowGameNaviMonsPiece(GameObject monsPiece, System.Action onFinished) {
		ShowGameMessage("TXT_TUTORIAL_GAME_MONS_PIECE", onFinished);
	}

	/// <summary>
	/// Stage 32: the unime and the leader's weather, as it comes into view; then onFinished.
	/// </summary>
	public static void ShowGameNaviUnime(GameObject unime, System.Action onFinished) {
		ShowGameMessage("TXT_TUTORIAL_GAME_UNIME", onFinished);
	}

	/// <summary>
	/// Stage 32: what a felled unime leaves; then onFinished.
	/// </summary>
	public static void ShowGameNaviUnimeDead(System.Action onFinished) {
		ShowGameMessage("TXT_TUTORIAL_GAME_UNIME_DEAD", onFinished);
	}

	/// <summary>
	/// Whether the stage being played is the one of that index.
	/// </summary>
	public static bool IsStage(int stageIndex) {
		return GameSceneDataManager.Instance.selectedStageIndex == stageIndex;
	}

	/// <summary>
	/// A blinking arrow on the sprite while the step is not done; the step is then saved. Null
	/// when the step was done before.
	/// </summary>
	private static GameObject ShowArrow(TutorialStep step, UISprite sprite) {
		if (TutorialManager.HaveStepDone(step)) {
			return null;
		}
		var arrow = CreateArrow(sprite);
		TutorialManager.SaveStepDone(step);
		return arrow;
	}

	/// <summary>
	/// A blinking arrow drawn just above the sprite.
	/// </summary>
	private static GameObject CreateArrow(UISprite sprite) {
		var arrow = new GameObject("TutorialArrow");
		arrow.transform.parent = sprite.transform;
		arrow.transform.localPosition = new Vector3(0f, sprite.height, 0f);
		arrow.transform.localScale = Vector3.one;
		var arrowSprite = arrow.AddComponent<UISprite>();
		arrowSprite.atlas = sprite.atlas;
		arrowSprite.spriteName = "tutorial_arrow";
		arrowSprite.depth = sprite.depth + 1;
		arrow.AddComponent<TutorialArrowController>();
		return arrow;
	}

	/// <summary>
	/// The message in a window while the step is not done; once closed, the step is saved and
	/// onFinished (if any) follows.
	/// </summary>
	private static void ShowMessage(TutorialStep step, string stringKey, System.Action onFinished) {
		if (TutorialManager.HaveStepDone(step)) {
			return;
		}
		var message = MasterManager.Instance.stringMaster.GetStringByStringKey(stringKey);
		ConfirmWindowManager.ShowMessageDialog(message, () => {
			TutorialManager.SaveStepDone(step);
			if (onFinished != null) {
				onFinished();
			}
		});
	}

	/// <summary>
	/// The message in a window; once closed, onFinished follows.
	/// </summary>
	private static void ShowGameMessage(string stringKey, System.Action onFinished) {
		var message = MasterManager.Instance.stringMaster.GetStringByStringKey(stringKey);
		ConfirmWindowManager.ShowMessageDialog(message, onFinished);
	}
}
