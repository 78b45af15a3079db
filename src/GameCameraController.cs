/*
 * Moves a 2D camera that follows the right-most marching monster, lets the player drag it with a
 * fling and pinch or slide to zoom, and keeps it inside fixed bounds. StartCamera resets the
 * position, subscribes the gesture handlers and starts a BGM pack; EndCamera and GameEnd
 * unsubscribe them, and GameEnd then tweens the camera onto the front monster. Each frame Update
 * fetches the front monster from GameComponentController, chases it unless a finger is down,
 * applies the remaining fling speed and zoom, clamps the position and eases the AudioManager
 * object toward the camera. The drag handlers store the camera's offset from the monster in
 * camOffset, and the chase then keeps that offset.
 */
using UnityEngine;

public class GameCameraController : MonoBehaviour {

	//カメラ移動制限（ここをいじる）
	float limMaxY = 1.2f;
    private const int BGM_THRESHOLD1 = 14;
    private const int BGM_THRESHOLD2 = 20;

	public Camera uicam;
	public tk2dCamera tk2dCam;
	public GameComponentController gameComponentController;
	public CrossArrowSprite crossArrowSprite;
    public bool  isChaseTarget = false;

    // カメラがターゲットに近づいている（ズームアップしている）時のターゲットからの相対座標. マウス操作等でカメラを動かした時は 0 に戻る.
    public Vector3  camOffset;
    // 実際の, 現在のカメラの（ターゲットからの）相対座標.
    public Vector3  currentOffset;

    [Range2Attribute(0.6f,1f)]
    public float targetZoomFactor;

	private float currentZoomFactor;
	private Vector3 initialPosition;
	private GameObject camTarget;
	private float linerDrag = 5f;
	/// <summary>
	/// Never assigned in this class, so it stays 0 and positionLimit never lets x go below 0.
	/// </summary>
	private float limMaxX;
	private float limMinY = 5f;
	private float limMinX = 54f;
	private Vector3 pprevMousePos;
	private Vector3 prevMousePos;
	/// <summary>
	/// Fling speed in world units per second, set only by OnDragEnd and decayed by
	/// updateCameraPosition; the camera moves opposite to it, as it does during a drag.
	/// </summary>
	private Vector3 inertiaVel;
	private bool isFirst = false;
	private bool isPause = false;
	private bool isGameEnd = false;
	/// <summary>
	/// True between drag start and drag end; while it is set, Update skips chasing, the fling and
	/// zoom easing, but still clamps the position.
	/// </summary>
	private bool isTouchDown = false;
	private GameObject audioManager;
	private bool isAddedEvent = false;
	private bool dragEnabled = true;
	/// <summary>
	/// Counts touches between down and up events; reset when a round starts.
	/// </summary>
	private int fingerCount;

	void Awake(){
        currentOffset = new Vector3(0.0f, 0.0f, 0.0f);
		camOffset = new Vector3 (0f, 0f, 0f);
		currentZoomFactor = targetZoomFactor = tk2dCam.ZoomFactor;
		initialPosition = new Vector3 (0f, 3.79f, -20f);
		gameObject.transform.position = initialPosition;
		audioManager = GameObject.Find ("AudioManager");
	}

	public void SetDragEnabled(bool value) {
		dragEnabled = value;
	}

	public void StartCamera() {

		gameObject.transform.position = initialPosition;
		addEventListener ();
		fingerCount = 0;
		isFirst = true;
		isPause = false;
		isGameEnd = false;
        isChaseTarget = true;
        audioManager = GameObject.Find ("AudioManager");
		if (null != crossArrowSprite) {
			crossArrowSprite.StartBlink ();
		}

        int packIndex = 0;
        int nthFamiliarity = GameSceneDataManager.Instance.CalcTotalFamiliarity();
        // Example: familiarity 10 gives pack 0 when IsNightStage is true and pack 1 otherwise; 15
        // gives 2; 20 or more gives 3.
        if (nthFamiliarity < BGM_THRESHOLD1) {
            if (IsNightStage()) {
                packIndex = 0;
            } else {
                packIndex = 1;
            }
        } else if (nthFamiliarity < BGM_THRESHOLD2) {
            packIndex = 2;
        } else {
            packIndex = 3;
        }
        SoundDataManager.Instance.PlayMainBGM(gameObject.GetComponent<AudioSource>(), packIndex);
    }

    bool IsNightStage() {
        // selectedStageIndex is treated as 1-based and grouped in blocks of
        // Const.AREA_STAGE_COUNT, so indices 3*AREA_STAGE_COUNT+1 through 4*AREA_STAGE_COUNT give
        // 4.
        int stageID = ((GameSceneDataManager.Instance.selectedStageIndex - 1) / Const.AREA_STAGE_COUNT) + 1;
        return stageID == 4;
    }

	public void EndCamera() {

		gameObject.transform.position = initialPosition;
		removeEventListener ();
		isChaseTarget = false;
	}

	public void GameEnd() {

		// Setting isGameEnd stops Update from chasing, flinging and clamping, so the tween below
		// is the only thing moving the camera.
		isGameEnd = true;
		removeEventListener ();
		isChaseTarget = false;
		if( camTarget != null ) {
			// Tweens only x, from the current position to the front monster's x at this moment,
			// over 1.5 s; iTween calls UpdateCameraX by name on each step, so renaming that method
			// breaks the tween.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", transform.position.x,
				"to", camTarget.transform.position.x,
				"time", 1.5f,
				"onupdate", "UpdateCameraX",
				"onupdatetarget", gameObject,
				"easetype", iTween.EaseType.easeInOutQuart
			));
		}
	}

	private void UpdateCameraX( float val )
	{
		Vector3 pos = transform.position;
		pos.x = val;
		gameObject.transform.position = pos;
	}

	private void addEventListener() {
		if (!isAddedEvent) {
			IT_Gesture.onTouchDownE += OnTouchDown;
			IT_Gesture.onTouchUpE += OnTouchUp;
			IT_Gesture.onPinchE += OnPinch;
			IT_Gesture.onDraggingStartE += OnDragStart;
			IT_Gesture.onDraggingE += OnDragging;
			IT_Gesture.onDraggingEndE += OnDragEnd;
			isAddedEvent = true;
		}
	}
	
	private void removeEventListener() {
		if (isAddedEvent) {
			IT_Gesture.onTouchDownE -= OnTouchDown;
			IT_Gesture.onTouchUpE -= OnTouchUp;
			IT_Gesture.onPinchE -= OnPinch;
			IT_Gesture.onDraggingStartE -= OnDragStart;
			IT_Gesture.onDraggingE -= OnDragging;
			IT_Gesture.onDraggingEndE -= OnDragEnd;
			isAddedEvent = false;
		}
	}

	public void SetCameraZoom (GameObject vSlider) {
		float sliderVal = vSlider.GetComponent<UISlider> ().value;
		// Slider values 0..1 map linearly to zoom 0.2..1.2; for example, 0.5 gives 0.7.
		sliderVal = valueMapping (0.0f, 1.0f, 0.2f, 1.2f, sliderVal);  //(最小ズーム(カメラ上は単なるデフォルト), 最大ズーム, スクロールが一番上の時の値, スクロールが一番下の時の値, スクロール場所での値)
		// Mathf.Lerp clamps t to 0..1, and Time.time counts seconds since start, so after the
		// first second the result is simply sliderVal.
		currentZoomFactor = targetZoomFactor = Mathf.Lerp( currentZoomFactor, sliderVal, Time.time);
		tk2dCam.ZoomFactor = currentZoomFactor;
	}

	public float valueMapping( float OldMin, float OldMax, float NewMin, float NewMax, float OldValue ) {
		float OldRange = ( OldMax - OldMin );
		float NewRange = ( NewMax - NewMin );
		// (OldValue - OldMin) / OldRange is the fraction along the old range, applied to the new
		// one; if OldMin equals OldMax, the float division gives infinity or NaN.
		float NewValue = ( ( OldValue - OldMin ) * NewRange ) / OldRange + NewMin;
		return( NewValue );
	}

	public void Pause() {
		isPause = true;
	}

	public void Resume() {
		// OnDragEnd returns early while paused, so clearing isTouchDown here lets chasing and the
		// fling resume after a drag that ended during the pause.
		isTouchDown = false;
		isPause = false;
	}

	void Update() {

		if(gameComponentController != null) {
			camTarget = gameComponentController.GetFrontMonster();
		}
		if (!isGameEnd && !isPause) {
			if (isChaseTarget && camTarget != null ) {
                // カメラが一番近いモンスターからどれくらい離れているかを計算
                float camOffsetX = gameObject.transform.position.x - camTarget.transform.position.x;
                float camOffsetY = gameObject.transform.position.y - camTarget.transform.position.y;
                currentOffset.x = camOffsetX;
                currentOffset.y = camOffsetY;

                // 横調整（スライダー）で0にしたとき同じ場所で止まるようにする
                if (camOffset.x >= 1.0f && currentOffset.x <= 0.0f) {
                    camOffset.x = 0f;
                }
                if (currentOffset.x <= 0.0f) {
                    isFirst = false;
                }
            }
			if ( !isTouchDown ) {
				if(isFirst == false) {
					//物理法則無視で追随
					chaserDragginCamera ();
				}

				//カメラの位置を更新
				updateCameraPosition();
				updateCameraZoom ();
			}
			positionLimit();
		}

		if (audioManager != null) {
			float camX = gameObject.transform.position.x;
			float camY = gameObject.transform.position.y;
			Vector3 audioManagerPos = audioManager.transform.position;
			// Closes 4% of the remaining gap per frame, so a gap of 10 becomes 9.6; this runs even
			// while paused or after the game ends.
			audioManagerPos.x =  audioManagerPos.x + (camX - audioManagerPos.x) * 0.04f;
			audioManagerPos.y =  audioManagerPos.y + (camY - audioManagerPos.y) * 0.04f;
			audioManager.transform.position = audioManagerPos;
		}
	}

	private void chaserDragginCamera() {
        // A positive camOffset.x means the camera was dragged ahead of the monster, so the chase
        // stops and the monster walks up to the camera.
        if(camTarget != null && camOffset.x <= 0.0f ) {
			Vector3 camPos = gameObject.transform.position;
			Vector3 destPos = camTarget.gameObject.transform.position;

			//マーチングしているモンスターのx座標に常に追連する
			//指でのM操作によりカメラはx軸方向に任意の分移動する
			destPos.x = destPos.x + camOffset.x;
			// Closes 20% of the gap each frame: a camera at 10 with destination 20 moves to 12,
			// then to 13.6.
			camPos.x = camPos.x + (destPos.x - camPos.x) * 0.2f;
			gameObject.transform.position = camPos;
		}
	}

	//カメラに慣性をかけて動かすメソッド
	private void updateCameraPosition() {
		float deltaTime = Time.deltaTime;
		gameObject.transform.position = new Vector3 (
			gameObject.transform.position.x - inertiaVel.x * deltaTime,
			gameObject.transform.position.y - inertiaVel.y * deltaTime,
			-10f);
		// Speed drops by linerDrag per second and then by 12% per frame: 10 units/s at deltaTime
		// 0.016 becomes (10 - 0.08) * 0.88 = 8.73; a result of zero or less stops the camera.
		float vel = inertiaVel.magnitude - linerDrag * deltaTime;
		vel *= 0.88f;
		if (vel <= 0f) {
			inertiaVel = Vector3.zero;
		} else {
			inertiaVel = inertiaVel.normalized * vel;
		}
	}

	//カメラの最大、最小位置を制限
	private void positionLimit(){
		Vector3 camPos = gameObject.transform.position;
		if (camPos.x < limMaxX) {
			camPos.x = limMaxX;
		} else if (camPos.x > limMinX) {
			camPos.x = limMinX;
		}
		if (camPos.y < limMaxY) {
			camPos.y = limMaxY;
		} else if (camPos.y > limMinY) {
			camPos.y = limMinY;
		}
		gameObject.transform.position = camPos;
	}

	//カメラのズームをコントロール
	private void updateCameraZoom() {
		currentZoomFactor = Mathf.Lerp( currentZoomFactor, targetZoomFactor, Time.time);
		tk2dCam.ZoomFactor = currentZoomFactor;
	}

	//1つ目の指のドラッグスタート
	private void OnDragStart(DragInfo dInfo){
		if (isPause) { return; }
		if (!dragEnabled) {
			return;
		}
		isTouchDown = true;
		Vector3 mousePos = uicam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -10f));
		Vector3 newMousePos = new Vector3(mousePos.x, mousePos.y, mousePos.z);
		prevMousePos = newMousePos;
	}

	//1つ目の指のドラッグ時
	private void OnDragging(DragInfo dInfo) {
		if (isPause) { return; }
		if (!dragEnabled) {
			return;
		}
		Vector3 mousePos = uicam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -10f));
		Vector3 newMousePos = new Vector3(mousePos.x, mousePos.y, mousePos.z);
		Vector3 dragVel = newMousePos - prevMousePos;
		dragVel *= 2.4f;
		Vector3 camPos = gameObject.transform.position;
		camPos -= dragVel;
		gameObject.transform.position = camPos;
		pprevMousePos = prevMousePos;
		prevMousePos = newMousePos;
		// Storing the new offset makes chaserDragginCamera follow the monster at the dragged
		// distance, or stop while the camera is ahead.
		calcCameraOffset();
	}

	//1つ目の指のドラッグ終了、
	private void OnDragEnd(DragInfo dInfo) {
		if (isPause) { return; }
		isTouchDown = false;
		if (!dragEnabled) {
			return;
		}
		if ( fingerCount > 1 ) { return; }

		Vector3 mousePos = uicam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -10f));
		Vector3 newMousePos = new Vector3(mousePos.x, mousePos.y, mousePos.z);
		Vector3 dragVel = newMousePos - prevMousePos;
		float deltaTime = Time.deltaTime;
		// Example: a last step of 0.3 units at deltaTime 0.02 gives 15 units/s; a last step of 0.1
		// or less uses the two-step delta from pprevMousePos instead, so a finger that stops just
		// before release still flings.
		if (dragVel.magnitude <= 0.1f) {
			inertiaVel = (newMousePos - pprevMousePos) / deltaTime;
		} else {
			inertiaVel = (newMousePos - prevMousePos) / deltaTime;
		}
		calcCameraOffset();
		if (null != crossArrowSprite) {
			crossArrowSprite.gameObject.SetActive( false );
		}
	}

	private void calcCameraOffset () {
		if (camTarget != null) {
			float camOffsetX = gameObject.transform.position.x - camTarget.transform.position.x;
			float camOffsetY = gameObject.transform.position.y - camTarget.transform.position.y;
			camOffset.x = camOffsetX;
			camOffset.y = camOffsetY;
		}
	}

	//指を置いたとき
	private void OnTouchDown(Touch touch){
		fingerCount ++;
	}

	//指を離したとき
	private void OnTouchUp(Touch touch){
		fingerCount --;
	}

	//ダブルタップ、ムニューンのときズームをコントロール
	private void OnPinch(PinchInfo pinfo) {

        // A pinch magnitude of 100 lowers the target by 0.1, and the clamp matches the 0.6..1
        // range declared on the field.
        targetZoomFactor -= pinfo.magnitude * 0.001f;
		targetZoomFactor = Mathf.Clamp (targetZoomFactor, 0.6f, 1f);
	}

}
