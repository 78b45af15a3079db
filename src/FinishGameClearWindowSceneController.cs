/*
 * Runs the stage-clear result window. Show fills the result labels, slides the panel up from
 * initPosY and sends EVT_SHOW_START to the PlayMaker state machine. Each startCount method sets a
 * point target from the play data and raises a flag, and Update eases the matching label toward
 * that target every frame. startCountTotal sums the three targets, so it has to run after the
 * other three. Pressing Next first sends the score: a failure re-enables the button, and a success
 * finishes the stored click by closing the window. Hide slides the panel down and reports to the
 * window manager only when that tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishGameClearWindowSceneController : AbstractWindowController {

	/// <summary>
	/// Show sends this machine EVT_SHOW_START after the window has been made active.
	/// </summary>
	public PlayMakerFSM playMakerFsm;
	public GameObject container;
	public UILabel timeTitleLabel;
	public UILabel coinTitleLabel;
	public UILabel monsTitleLabel;
	public UILabel itemTitleLabel;
	public UILabel timeCalcLabel;
	public UILabel coinCalcLabel;
	public UILabel monsCalcLabel;
	public UILabel itemCalcLabel;
	public UILabel timeNumLabel;
	public UILabel coinNumLabel;
	public UILabel monsNumLabel;
	public UILabel itemNumLabel;
	public UILabel timeValueLabel;
	public UILabel coinValueLabel;
	public UILabel monsValueLabel;
	public UILabel scoreValueLabel;
	public UISprite itemSprite;
	public MonsterViewController monsterView;
	
	public GameObject nextBtn;

	public AudioSource source;

	/// <summary>
	/// Each flag keeps its counter animating in Update. startGameClear clears all four, and each
	/// counter clears its own flag once it lands on its target.
	/// </summary>
	private bool isCountTime;
	private bool isCountCoin;
	private bool isCountMons;
	private bool isCountScore;
	
	/// <summary>
	/// Targets are points, not raw counts: the play figure times 100, 300 or 1500, the same
	/// multipliers that Show writes into the calc labels.
	/// </summary>
	private int targetNumTime;
	private int targetNumCoin;
	private int targetNumMons;
	private int targetScoreTotal;
	
	private float currentNumTime = 0f;
	private float currentNumCoin = 0f;
	private float currentNumMons = 0f;
	private float currentScoreTotal = 0f;
	
	/// <summary>
	/// Local Y of the container while it is off screen; Show tweens it from here to 0, and Hide
	/// tweens it back here.
	/// </summary>
	private float initPosY = -750f;
	
	/// <summary>
	/// Doubles only the shown total in Update; targetScoreTotal itself is never doubled.
	/// </summary>
	private bool isDouble = false;

	/// <summary>
	/// sendingRequest is true while a score request is in flight, and sendSucceeded becomes true
	/// once a request returns OK. onNextBtnClicked records a click made before success, so the
	/// callback can finish that click.
	/// </summary>
	private bool sendingRequest = false;
	private bool sendSucceeded = false;
	private bool onNextBtnClicked = false;

	void Awake() {
		// ポジション初期化
		container.gameObject.transform.localPosition = new Vector3( 0f, initPosY, 0f );
		nextBtn.SetActive( false );
		// The button starts invisible; showNextBtn fades its sprite in, and only after the fade
		// does the default colour become white.
		nextBtn.GetComponent<UIButton>().defaultColor = Color.clear;
		nextBtn.GetComponent<UIButton>().enabled = true;

		// アイテム == ２倍があるかチェックする
		var confirmedItem = GameSceneDataManager.Instance.confirmedItem;
		// Read only in Awake, so an item confirmed after this object wakes does not change the
		// doubling.
		isDouble = (confirmedItem != null && confirmedItem.itemId == ItemId.DOUBLE);
	}
	
	void Update() {
		if(isCountTime){
			// Moves a fifth of the remaining gap per frame: with a target of 500 the shown value
			// goes 0, 100, 180, 244 and so on.
			currentNumTime += ((float)targetNumTime - currentNumTime) * 0.2f;
			// This easing never quite reaches the target, so the value snaps once the gap is under
			// 1; a target of 0 snaps and stops on the first frame.
			if((float)targetNumTime - currentNumTime < 1){
				currentNumTime = (float)targetNumTime;
			}
			if((int)currentNumTime == targetNumTime){
				isCountTime = false;
			}
			timeValueLabel.text = ((int) currentNumTime).ToString();
		}
		
		if(isCountCoin){
			currentNumCoin += ((float)targetNumCoin - currentNumCoin) * 0.2f;
			if((float)targetNumCoin - currentNumCoin < 1){
				currentNumCoin = (float)targetNumCoin;
			}
			if((int)currentNumCoin == targetNumCoin){
				isCountCoin = false;
			}
			coinValueLabel.text = ((int) currentNumCoin).ToString();
		}
		
		if(isCountMons){
			currentNumMons += ((float)targetNumMons - currentNumMons) * 0.2f;
			if((float)targetNumMons - currentNumMons < 1){
				currentNumMons = (float)targetNumMons;
			}
			if((int)currentNumMons == targetNumMons){
				isCountMons = false;
			}
			monsValueLabel.text = ((int) currentNumMons).ToString();
		}
		
		if(isCountScore){
			currentScoreTotal += ((float)targetScoreTotal - currentScoreTotal) * 0.2f;
			if((float)targetScoreTotal - currentScoreTotal < 1){
				currentScoreTotal = (float)targetScoreTotal;
			}
			if((int)currentScoreTotal == targetScoreTotal){
				isCountScore = false;
			}

			// Only the shown value is doubled; for example, 7500 counted points read as 15000 with
			// the double item.
			var total = currentScoreTotal;
			if (isDouble)
				total *= 2f;
			scoreValueLabel.text = ((int) total).ToString();
		}
		
		//演出が全部終わったとき
		if(!isCountTime && !isCountCoin && !isCountMons && !isCountScore){
			// Runs every frame while no counter is active, including before any counter starts, so
			// the coin-count sound stops as soon as the last counter lands.
			SoundDataManager.Instance.StopCoinCount();
		}
	}

	public override void Show() {
		// データの再設定(報酬画像以外)
		var stringMaster = MasterManager.Instance.stringMaster;
		// Raw counts go in the num labels and per-unit points in the calc labels; the start
		// methods multiply by the same 100, 300 and 1500.
		timeNumLabel.text = PlayDataManager.Instance.lastTime.ToString();
		coinNumLabel.text = PlayDataManager.Instance.numGetCoins.ToString();
		monsNumLabel.text = PlayDataManager.Instance.numReachedMons.ToString();
		timeCalcLabel.text = "100";
		coinCalcLabel.text = "300";
		monsCalcLabel.text = "1500";

		if (isDouble)
		{
			itemNumLabel.gameObject.SetActive(true);
			itemNumLabel.text = "x 2";
			itemTitleLabel.text = Item.GetItemName(ItemId.DOUBLE, stringMaster);
			itemSprite.spriteName = "select_item_double";
		}else
		{
			itemNumLabel.gameObject.SetActive(false);
			itemTitleLabel.text = string.Empty;
			itemSprite.spriteName = "select_item_no";
		}
		itemSprite.gameObject.SetActive (true);
		UIRect uiRect = itemSprite.GetComponent<UIRect>();
		Vector3 pos = uiRect.transform.localPosition;
		// Putting the saved local position back after SetRect keeps the sprite in place, so only
		// the 62 by 62 size is applied.
		uiRect.SetRect(0,0,62,62);
		uiRect.transform.localPosition = pos;
		
		// モンスター表示
		var userData = DataManager.Instance.myUserData.user;
		monsterView.type = MonsterViewType.UISPRITE;
		monsterView.SetMonsterId( userData.monster_id );
		monsterView.SetUIDepth(440);
		monsterView.SetScale( 0.09f );
		
		// ポジション初期化
		container.gameObject.transform.localPosition = new Vector3( 0f, initPosY, 0f );
		// Slides the panel from initPosY to 0 over 0.4 seconds with an expo-out ease.
		Go.to(container.gameObject.transform, 0.4f, new GoTweenConfig().localPosition(new Vector3( 0f, 0f, 0f )).setEaseType(GoEaseType.ExpoOut));
		
		nextBtn.SetActive( false );
		nextBtn.GetComponent<UIButton>().defaultColor = Color.clear;

		gameObject.SetActive( true );
		playMakerFsm.Fsm.Event("EVT_SHOW_START");

		// Send state is reset on each showing, so a reopened window sends its score again.
		sendingRequest = false;
		sendSucceeded = false;
		onNextBtnClicked = false;
	}

	public override void Hide() {
		// The window is deactivated and the manager told only in onGoTweenComp, after the 0.4
		// second slide ends.
		Go.to(container.gameObject.transform, 0.4f, new GoTweenConfig().localPosition(new Vector3( 0f, initPosY, 0f )).setEaseType(GoEaseType.QuartIn).onComplete(onGoTweenComp));
	}

	void onGoTweenComp(AbstractGoTween gt)
	{
		gameObject.SetActive( false );
		nextBtn.SetActive( false );
		nextBtn.GetComponent<UIButton>().defaultColor = Color.clear;
		windowManager.OnCompleteCloseWindowScene();
	}

	// 遷移以外の動く要素を初期化
	public void startGameClear() {
		// Stops all four counters without touching the label text or the current values.
		isCountTime = false;
		isCountCoin = false;
		isCountMons = false;
		isCountScore = false;
	}
	
	public void startCountLasTime() {
		// For example, 30 seconds left gives a target of 3000.
		targetNumTime = PlayDataManager.Instance.lastTime * 100;
		currentNumTime = 0f;
		isCountTime = true;
		SoundDataManager.Instance.PlayCoinCount(source);
	}
	public void startCountCoin() {
		targetNumCoin = PlayDataManager.Instance.numGetCoins * 300;
		currentNumCoin = 0f;
		// With no coins the target is 0, so neither the counter nor its sound starts, and the coin
		// label keeps its previous text.
		if (targetNumCoin != currentNumCoin)
		{
			isCountCoin = true;
			SoundDataManager.Instance.PlayCoinCount(source);
		}
	}
	public void startCountMons() {
		targetNumMons = PlayDataManager.Instance.numReachedMons * 1500;
		currentNumMons = 0f;
		isCountMons = true;
		SoundDataManager.Instance.PlayCoinCount(source);
	}
	public void startCountTotal() {
		// targetNumTime, targetNumCoin, targetNumMons はセットされている
		//ここで画面の合計値をアニメーションする
		targetScoreTotal = targetNumTime + targetNumCoin + targetNumMons;
		currentScoreTotal = 0f;
		isCountScore = true;
		SoundDataManager.Instance.PlayCoinCount(source);
	}

	public void showNextBtn() {
		nextBtn.SetActive(true);
		// fade in
		Go.to (nextBtn.GetComponent<UISprite>(), 0.1f, new GoTweenConfig ().colorProp ("color", Color.white).onComplete(onAlphaInComp));
		nextBtn.GetComponent<UIButton> ().enabled = true;
	}

	void onAlphaInComp(AbstractGoTween gt)
	{
		nextBtn.GetComponent<UIButton>().defaultColor = Color.white;
	}

	// ------------------------------
	public void onClickNextBtn () {
		// The first click starts the send and disables the button. On success the request callback
		// calls this method again, and because sendSucceeded is then true the call falls through
		// to the close.
		onNextBtnClicked = true;
		if (sendSucceeded == false) {
			if (sendingRequest == false) {
				SendScoreToServer ();

				// にげるもできない通信中は
				nextBtn.GetComponent<UIButton>().enabled = false;
			}
			return;
		}

		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_GAME_FINISH_CLEAR;
		if(windowManager != null){
			windowManager.CloseWindowScene();
		}
		// Disabled so that a further click cannot request the close again.
		nextBtn.GetComponent<UIButton>().enabled = false;
	}
	
	private void SendScoreToServer()
	{
		// A call while a request is in flight or after a success does nothing, so at most one
		// score is accepted per showing.
		if (sendingRequest == true || sendSucceeded == true) {
			return;
		}
		sendingRequest = true;
		var listKakeraIds = new List<int>();
		var kakeraCount = GameSceneDataManager.Instance.numGetKakeras;
		for ( var i = 0; i < kakeraCount; i++ )
		{
			// One entry per collected kakera, each with the value 11; with no kakera the list is
			// empty.
			listKakeraIds.Add(11);
		}
		var request = new SetGameScoreRequest(true, false, GameSceneDataManager.Instance.totalScore, GameSceneDataManager.Instance.kakeraBitFlg, listKakeraIds, PlayDataManager.Instance.numGetCoins, response => {
			sendingRequest = false;
			// On failure the click is forgotten and the button re-enabled, so pressing Next
			// retries the send.
			sendSucceeded = response.IsOk;
			if (sendSucceeded) {
				if (onNextBtnClicked) {
					onClickNextBtn ();
				}
			} else {
				onNextBtnClicked = false;
				nextBtn.GetComponent<UIButton>().enabled = true;
			}
		});
		request.Load (true);
		// Called right after the request is started, without waiting for its result.
		LeaderBoardManager.SendLeaderBoard (GameSceneDataManager.Instance.selectedStageIndex);
	}
}
