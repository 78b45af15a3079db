/*
 * Runs the game-over result window. Show sets the reason text from the play data's game-over
 * reason and slides the panel up from initPosY; only when that slide ends does the Next button
 * appear and fade in. Pressing Next sends the score first, and the window closes once the server
 * answers OK; a failure re-enables the button. Hide slides the panel down and reports the close to
 * the window manager when its tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishGameOverWindowSceneController : AbstractWindowController {

	/// <summary>
	/// Maps each game-over reason to a string key; a reason with no entry makes the lookup in Show
	/// throw KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<PlayDataManager.GameOverReason, string> kGameOverReasonKeyTable = new Dictionary<
		PlayDataManager.GameOverReason, string> {
		{PlayDataManager.GameOverReason.ALL_DEAD, "TXT_F5_FALLEN"},
		{PlayDataManager.GameOverReason.TIME_UP, "TXT_F5_TIMEUP"},
		{PlayDataManager.GameOverReason.NOT_ENOUGH_ENERGY, "TXT_F5_NOT_ENOUGH_ENERGY"},
	};

	public GameObject container;
	public UILabel reasonLabel;
	public GameObject nextBtn;

	private float initPosY = -750f;

	private bool sendingRequest = false;
	private bool sendSucceeded = false;
	private bool onNextBtnClicked = false;

	void Awake() {
		// ポジション初期化
		container.gameObject.transform.localPosition = new Vector3( 0f, initPosY, 0f );
		nextBtn.SetActive( false );
		nextBtn.GetComponent<UIButton>().defaultColor = Color.clear;
		nextBtn.GetComponent<UIButton>().enabled = true;
	}

	public override void Show() {
		var stringMaster = MasterManager.Instance.stringMaster;
		reasonLabel.text = stringMaster.GetStringByStringKey( kGameOverReasonKeyTable[PlayDataManager.Instance.gameOverReason] );
		container.gameObject.transform.localPosition = new Vector3( 0f, initPosY, 0f );
		Go.to(container.gameObject.transform, 0.4f, new GoTweenConfig().localPosition(new Vector3( 0f, 0f, 0f )).setEaseType(GoEaseType.ExpoOut).onComplete(slideTween => {
			
			// ボタンのアニメーション必要
			nextBtn.SetActive( true );
			// fade in
			Go.to (nextBtn.GetComponent<UISprite>(), 0.1f, new GoTweenConfig ().colorProp ("color", Color.white).onComplete(fadeTween => {
				nextBtn.GetComponent<UIButton>().defaultColor = Color.white;
			}));
			nextBtn.GetComponent<UIButton>().enabled = true;
		}));
		// These lines run right after the slide starts and before its completion callback, so the
		// button stays hidden until the panel has arrived.
		nextBtn.SetActive( false );
		nextBtn.GetComponent<UIButton>().defaultColor = Color.clear;
		gameObject.SetActive( true );

		// Reset on each showing, so a reopened window sends its score again.
		sendingRequest = false;
		sendSucceeded = false;
		onNextBtnClicked = false;
	}

	public override void Hide() {
		Go.to(container.gameObject.transform, 0.4f, new GoTweenConfig().localPosition(new Vector3( 0f, initPosY, 0f )).setEaseType(GoEaseType.QuartIn).onComplete(slideTween => {
			gameObject.SetActive( false );
			nextBtn.SetActive( false );
			nextBtn.GetComponent<UIButton>().defaultColor = Color.clear;
		windowManager.OnCompleteCloseWindowScene();
		}));
	}

	// ------------------------------
	public void onClickNextBtn() {
		// A click before success starts the send and disables the button; on success the callback
		// calls this method again, and the close branch then runs.
		onNextBtnClicked = true;
		if (sendSucceeded == false) {
			if (sendingRequest == false) {
				SendScoreToServer ();
				
				// にげるもできない通信中は
				nextBtn.GetComponent<UIButton>().enabled = false;
			}
			return;
		}
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_GAME_FINISH_GAMEOVER;
		windowManager.CloseWindowScene();
	}

	private void SendScoreToServer()
	{
		if (sendingRequest == true || sendSucceeded == true) {
			return;
		}
		// Passes false where the clear window passes true, 0 and an empty list for the kakera
		// data, and 0 coins.
		var request = new SetGameScoreRequest(false, false, GameSceneDataManager.Instance.totalScore, 0, new List<int>(), 0, response => {
			sendingRequest = false;
			sendSucceeded = response.IsOk;
			if (sendSucceeded) {
				if (onNextBtnClicked) {
					onClickNextBtn ();
				}
			} else {
				// On failure the click is dropped and the button re-enabled for a retry.
				onNextBtnClicked = false;
				nextBtn.GetComponent<UIButton>().enabled = true;
			}
		});
		request.Load (true);
	}
}
