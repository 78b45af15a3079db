/*
 * Runs one play round: Show resets the counters and builds the background, and its callback starts
 * both camera controllers, creates the boss and a helper monster, and starts the spawner and
 * timer. The spawner passes each monster to RegisterMonster, and that list feeds the camera's
 * front monster, pause and resume, and the end checks. A round ends when every monster reaches the
 * goal (clear with enough energy balls, otherwise game over), when the list empties, or on time
 * up. Each end path shows cover and calls GameEnd on the camera, and Hide tears the round down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameComponentController : MonoBehaviour {

	const string KAKERA_SPRITE_NAME = "item_kakera";

	public GameObject BossPrefab;
	public GameObject MonsterViewPrefab;
	public GameObject cover;
	public UISprite itemSprite;
	public FadeController fader;
	public GameObject pauseBtn;
	public GameObject tk2dCamera;
	public BackGroundController bgController;
	public TimeCounterController timeCounterController;
	public MonsterSpawnerController spawnerController;
	public EnergyBallSprite[] listEnegyBallSprites;
	public List<UISprite> listDisplayKakeras;

	/// <summary>
	/// Monsters still in play, in whatever order the last GetFrontMonster sort or
	/// SortWeatherReadyMonster left them.
	/// </summary>
	private readonly List<GameObject> listMarchingMonsters = new List<GameObject>();
	private readonly List<GameObject> listReachedMonsters = new List<GameObject>();
	private GameObject gameClearTextGO;
	private GameObject gameOverTextGO;
	private GameObject bossGO;
	private GameObject helpMonsterGO;
	private int numGetCoins;
	private int numGetEnergyBalls;
	private int numGetKakeras;
	private int numReachedMonsters;
	PlayMakerFSM playMakerFsm;
	/// <summary>
	/// One bit per piece picked up this round, set by GetKakera and copied to GameSceneDataManager
	/// only on a clear.
	/// </summary>
	private int kakeraBitFlg;
	private AbstractGoTween tween;

	//イニシャライズ
	void Awake() {

		// Zero-length fade from clear to opaque black; Show's background callback reverses it over
		// 0.2.
		fader.fade( 0.0f, new Color(0.0f, 0.0f, 0.0f, 0.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f) );
		pauseBtn.SetActive(false);
		playMakerFsm = GetComponent<PlayMakerFSM>();

		//スポナーを画面外に移動しておく
		if( spawnerController != null ) {
			// Viewport (0,0) is the bottom-left corner of Camera.main, so the spawner sits at the
			// left edge of that view, at y 0.
			Vector2 viewportSize = Camera.main.ViewportToWorldPoint (new Vector2 (0, 0));
			Vector3 spawnerPos = spawnerController.gameObject.transform.position;
			spawnerPos.x = viewportSize.x;
			spawnerPos.y = 0;
			spawnerController.gameObject.transform.position = spawnerPos;
		}
	}

	void OnDisable() {
		if (tween != null) {
			tween.complete();
			tween.destroy();
			tween = null;
		}
		pauseBtn.SetActive (false);
	}

	//ゲームに使用する変数、フラグ、オブジェクトを初期化
	private void init() {

		listMarchingMonsters.Clear ();
		listReachedMonsters.Clear ();		
		numGetEnergyBalls = 0;
		numGetKakeras = 0;
		kakeraBitFlg = 0;
		numGetCoins = 0;
		numReachedMonsters = 0;
		PlayDataManager.Instance.numGetCoins = numGetCoins;
		PlayDataManager.Instance.numReachedMons = numReachedMonsters;

		foreach( EnergyBallSprite sprite in listEnegyBallSprites ) {
			sprite.Reset();
		}

		foreach( UISprite sprite in listDisplayKakeras ) {
			sprite.spriteName = "item_none";
		}
		int numKakera = DataUtils.GetItemCount( ItemId.PIECE_MONSTER );
		// Already-owned pieces are shown first: with 2 owned and 5 slots, slots 0 and 1 show the
		// piece sprite and the rest stay empty, and GetKakera continues from there.
		for( int i=0, limit=System.Math.Min(numKakera, listDisplayKakeras.Count); i<limit; i++) {
			listDisplayKakeras[i].spriteName = KAKERA_SPRITE_NAME;
		}

		cameraBlur (false);
	}

	//ゲーム画面が表示されたら、ゲーム内で使用する変数、フラグ、オブジェクトを初期化した後、背景を作成
	public void Show() {

		fader.fade( 0.0f, new Color(0.0f, 0.0f, 0.0f, 0.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f) );
		SoundDataManager.Instance.initSound ();
		GameSceneDataManager.Instance.totalScore = 0;
		GameSceneDataManager.Instance.numGetKakeras = 0;
		GameSceneDataManager.Instance.kakeraBitFlg = 0;
		init();

		GameSceneDataManager sceneDataMgr = GameSceneDataManager.Instance;
		if (sceneDataMgr.confirmedItem != null) {
			itemSprite.spriteName = Item.GetSpriteName (sceneDataMgr.confirmedItem.itemId);
		} else {
			itemSprite.spriteName = "select_item_no";
		}
		UIRect guiRect = itemSprite.GetComponent<UIRect> ();
		Vector3 orgLocalPos = guiRect.transform.localPosition;
		// NGUI's SetRect also sets the widget's position, so the local position is saved and
		// restored to change only the size.
		guiRect.SetRect (0, 0, 62, 62);
		guiRect.transform.localPosition = orgLocalPos;

		// 背景を作成後にコールバックでカメラ と 落下物を実行
		bgController.MakeBackGround(() => {
			fader.fade( 0.2f, new Color(0.0f, 0.0f, 0.0f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f) );
			this.tk2dCamera.GetComponent<GameCameraController>().StartCamera();
			this.tk2dCamera.GetComponent<GameCameraParallaxController>().StartCamera();

			// 敵の王様を生成＆移動
			bossGO = Instantiate (BossPrefab) as GameObject;
			bossGO.transform.parent = gameObject.transform;
			DataManager dataMgr = DataManager.Instance;
			Vector3 bossPos = bossGO.transform.position;
			// bossPos is never written back to the boss; it only places the helper monster 1.6
			// left of the boss, 1 lower in z, at y 0.
			bossPos.x -= 1.6f;
			bossPos.y = 0.0f;
			bossPos.z -= 1.0f;

			pauseBtn.SetActive(true);

			// 扱うモンスターを生成
			helpMonsterGO = Instantiate(MonsterViewPrefab, bossPos, Quaternion.identity) as GameObject;
			helpMonsterGO.transform.parent = gameObject.transform;
			MonsterViewController monstView = helpMonsterGO.GetComponent<MonsterViewController>();
			monstView.type = MonsterViewType.SSANIMATION;
			monstView.anchor = MonsterViewAnchor.UNDER;
			monstView.isFlipH = true;
			monstView.SetMonsterId(dataMgr.game.target_user.monster_id);
			monstView.SetScale(0.36f);

			spawnerController.BornStart();
			timeCounterController.StartTimer();
			SortWeatherReadyMonster();
			// Started by name, so the string must match the method; after its 0.5 s wait it covers
			// whatever monsters the list holds by then.
			StartCoroutine("startHumming");
		});
	}

	private IEnumerator startHumming() {

		yield return new WaitForSeconds(0.5f);
		foreach(GameObject go in listMarchingMonsters) {
			MonsterController monsCon = go.GetComponent<MonsterController>();
			monsCon.animController.StartHumming();
		}
	}

	public void Hide() {

		this.tk2dCamera.GetComponent<GameCameraController>().EndCamera();
		this.tk2dCamera.GetComponent<GameCameraParallaxController>().EndCamera();
		fader.fade( 0.0f, new Color(0.0f, 0.0f, 0.0f, 0.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f) );
		
		//生成したキング、マーチングモンスター、ボールを削除
		Destroy (bossGO);
		Destroy (helpMonsterGO);
		foreach (GameObject go in listMarchingMonsters) {
			Destroy (go);
		}
		listMarchingMonsters.Clear ();
		
		foreach (GameObject go in listReachedMonsters) {
			Destroy (go);
		}
		listReachedMonsters.Clear ();
		bgController.DeleteBackGround ();
	}

	//PAUSE実行時にすべてのモンスターにポーズをかけ、モンスター周囲の煌めきアニメーションを停止、timeのストップ
	public void PauseGame() {

		foreach (GameObject go in listMarchingMonsters) {
			MonsterController monsCon = go.GetComponent<MonsterController>();
			monsCon.PauseMove();
		}
		timeCounterController.Pause();
		this.tk2dCamera.GetComponent<GameCameraController>().Pause();
		SoundDataManager.Instance.muteAllSound( true );
	}

	//PAUSE解除時にすべてのモンスターにポーズを解除、モンスター周囲の煌めきアニメーションの再スタート
	public void ResumeGame() {

		foreach (GameObject go in listMarchingMonsters) {
			MonsterController monsCon = go.GetComponent<MonsterController>();
			monsCon.ResumeMove();
		}
		timeCounterController.Resume();
		this.tk2dCamera.GetComponent<GameCameraController>().Resume();
		SoundDataManager.Instance.muteAllSound( false );
	}

	//プレイヤーモンスターのゴール時のX座標を取得
	//ゲームクリア時のカメラを減速させるX座標の目安
	public float GetGoalPosX() {
		
		// The default is 3 left of the boss; once any monster has reached the goal, the latest
		// arrival minus 1 is used, so an arrival at 35 gives 34.
		float posX = bossGO.transform.position.x - 3; 
		if (listReachedMonsters.Count > 0) {
			posX = listReachedMonsters[listReachedMonsters.Count-1].transform.position.x - 1;
		}
		return posX;
	}

	//プレイヤーモンスターをゴールしたかどうか検出
	public void CheckReachedGoalMonsters(GameObject targetMonsGO) {

		numReachedMonsters++;
		listReachedMonsters.Add(targetMonsGO);
		MonsterController monsCon = targetMonsGO.GetComponent<MonsterController>();
		monsCon.animController.StopHumming ();	//ゴールしたら煌めきアニメーションを止める

		//マーチングしたモンスターのうち、ゴールしたモンスターが母数に達したら
		if (numReachedMonsters >= listMarchingMonsters.Count) {

			//E数が足りているならゲームクリア
			if (numGetEnergyBalls >= Const.MAX_ENERGY_BALL) {
				// Example: 3 reached, 4 coins and 20 left on the timer give 4500 + 1200 + 2000 =
				// 7700, or 15400 with the DOUBLE item.
				int scoreForReached = numReachedMonsters * 1500;
				int scoreForCoin = numGetCoins * 300;
				int scoreForTime = timeCounterController.time * 100;
				int score = scoreForReached + scoreForCoin + scoreForTime;

				SelectedItem selectedItem = GameSceneDataManager.Instance.confirmedItem;
				if( selectedItem != null && selectedItem.itemId == ItemId.DOUBLE ) {
					score *= 2;
				}

				GameSceneDataManager.Instance.totalScore = score;
				GameSceneDataManager.Instance.numGetKakeras = numGetKakeras;
				GameSceneDataManager.Instance.kakeraBitFlg = kakeraBitFlg;

				pauseBtn.SetActive(false);
				playMakerFsm.Fsm.Event("EVT_GAME_CLEAR");
				StartCoroutine( EraseEnergyBallSprites() );
						
			//E数が足りていないならゲームオーバー
			} else {

				GameSceneDataManager.Instance.totalScore = 0;
				GameSceneDataManager.Instance.numGetKakeras = 0;
				GameSceneDataManager.Instance.kakeraBitFlg = 0;
				PlayDataManager.Instance.gameOverReason = PlayDataManager.GameOverReason.NOT_ENOUGH_ENERGY;
				pauseBtn.SetActive(false);
				playMakerFsm.Fsm.Event("EVT_GAME_OVER");
			}

			// Both outcomes show cover and give the camera its final tween toward the front
			// monster.
			cover.SetActive(true);
			this.tk2dCamera.GetComponent<GameCameraController>().GameEnd();
		}
	}

	private IEnumerator EraseEnergyBallSprites() {
		yield return new WaitForSeconds(0.1f);
		// Fades run from the last sprite to the first, starting 0.1 s after the call and 0.2 s
		// apart, so three sprites start fading at 0.1, 0.3 and 0.5 s.
		for( int i = listEnegyBallSprites.Length-1; i>=0; i-- ) {
			EnergyBallSprite sprite = listEnegyBallSprites[i];
			sprite.FadeOut( 0.1f );
			yield return new WaitForSeconds(0.2f);
		}
	}

	//ゲーム開始後、timeが0になった時、時間切れのためゲームオーバー
	public void timeUpGame () {
		//Get Scoreの初期化
		GameSceneDataManager.Instance.totalScore = 0;
		GameSceneDataManager.Instance.numGetKakeras = 0;
		GameSceneDataManager.Instance.kakeraBitFlg = 0;

		//pauseボタン非アクティブ化
		pauseBtn.SetActive(false);

		//ゲームオーバー理由に時間切れを設定
		PlayDataManager.Instance.gameOverReason = PlayDataManager.GameOverReason.TIME_UP;

		cover.SetActive(true);
		this.tk2dCamera.GetComponent<GameCameraController>().GameEnd();
	}


	//カメラにブラー遷移をかける
	private void cameraBlur (bool isBlur) {
		this.tk2dCamera.GetComponent<BlurEffect>().enabled = isBlur;
	}

	//ゲーム終了時の各種計算終了時点で呼ばれるメソッド。必要な値を格納する。
	public void finishGame () {
		
		// Copies the round's totals to PlayDataManager and empties the reached list, so afterwards
		// GetGoalPosX falls back to the boss.
		PlayDataManager.Instance.lastTime = timeCounterController.time;
		PlayDataManager.Instance.numGetCoins = numGetCoins;
		PlayDataManager.Instance.numReachedMons = numReachedMonsters;
		listReachedMonsters.Clear ();
	}

	//モンスターが画面外にいったときにリストから一匹ずつ削除し、称号評価に伝える
	public void RemoveMonster (GameObject go) {
		// Removing an object that is not in the list changes nothing, but the empty check below
		// still runs.
		listMarchingMonsters.Remove (go);
		if (listMarchingMonsters.Count == 0) {
			//タイマーストップ
			timeCounterController.Pause ();

			//Get Scoreの初期化
			GameSceneDataManager.Instance.totalScore = 0;
			GameSceneDataManager.Instance.numGetKakeras = 0;
			GameSceneDataManager.Instance.kakeraBitFlg = 0;

			//pauseボタン非アクティブ化
			pauseBtn.SetActive(false);

			//fsmにALL DEAD通達
			PlayDataManager.Instance.gameOverReason = PlayDataManager.GameOverReason.ALL_DEAD;
			playMakerFsm.Fsm.Event("EVT_ALL_DEAD");
			cover.SetActive(true);
			this.tk2dCamera.GetComponent<GameCameraController>().GameEnd();
		}
	}

	//スポナーから出たモンスターがコントロールするリストに入ったとき
	public void RegisterMonster(GameObject go) {

		MonsterController monsCon = go.GetComponent<MonsterController>();
		monsCon.gameComponentController = this;
		listMarchingMonsters.Add(go);
	}

	//先頭を検出するメソッド
	public GameObject GetFrontMonster() {

		if (listMarchingMonsters.Count == 0) {
			return null;
		}
		// Sorts the shared list in place with the largest x first, so index 0 is the right-most
		// monster; each call reorders listMarchingMonsters for every other method that reads it.
		listMarchingMonsters.Sort(delegate(GameObject a, GameObject b) {
			return b.transform.position.x.CompareTo(a.transform.position.x);
		});
		return listMarchingMonsters[0];
	}

	//ゲーム開始後、キューブの前列に移動
	public void SortWeatherReadyMonster() {

		int marchingMonsterCount = listMarchingMonsters.Count;
		for (int i = 0; i < marchingMonsterCount; i++) {
			GameObject go = listMarchingMonsters[i];
			MonsterController monsCon = go.GetComponent<MonsterController>();
			if (monsCon.IsLeaderMonster && monsCon.animController.IsEffectReady) {
				// Removing at i and inserting at 0 shifts only the entries before i, so each entry
				// is still checked once; when several qualify, the last one found ends up first.
				listMarchingMonsters.RemoveRange(i, 1);
				listMarchingMonsters.Insert(0, go);
			}
		}
		
		for (int i=0; i<marchingMonsterCount; i++) {
			GameObject go = listMarchingMonsters[i];
			Vector3 pos = go.transform.position;
			// z rises by 0.1 per list position: three monsters get 2.0, 2.1 and 2.2, and the first
			// in the list has the lowest z.
			pos.z = 2.0f + i*0.1f;
			go.transform.position = pos;
		}
	}

	//コインを獲得したらコイン数をインクリメント
	public void GetCoin() {
		numGetCoins++;
	}

	public void GetKakera( int indexInList ) {
		// indexInList should stay in 0..31, because C# uses only the low five bits of an int shift
		// count and 32 would set bit 0 again.
		kakeraBitFlg = kakeraBitFlg | (1<<indexInList);
		int numMonsKakeraOld = DataUtils.GetItemCount(ItemId.PIECE_MONSTER);
		// The next slot comes after the pieces owned before the round plus those picked up so far:
		// 2 owned and 1 picked up lights slot 3, and slots past the list end are not shown.
		int index = numGetKakeras + numMonsKakeraOld;
		numGetKakeras++;
		if( index < listDisplayKakeras.Count ) {
			listDisplayKakeras[index].spriteName = KAKERA_SPRITE_NAME;
		}
	}

	//支配者を獲得したら支配者ゲージを加算
	public void GetEnergyBall() {

		// Calls past Const.MAX_ENERGY_BALL are ignored, and listEnegyBallSprites needs at least
		// that many entries.
		if( numGetEnergyBalls >= Const.MAX_ENERGY_BALL ) { return; }

		listEnegyBallSprites[numGetEnergyBalls++].Fill();
	}

	//モンスターキングをキックさせる
	public void BossKick() {

		// bossGO is set only in Show's background callback, so this needs that callback to have
		// run.
		BossController bossCon = bossGO.GetComponent<BossController>();
		bossCon.bossKick ();
	}

	//JISHINの時に、各レイヤーのCubeから石、亀を落下させる
	public void DropItemsJishin(Vector3 pos) {
		// This and the Drop and Attract methods below pass the position unchanged to bgController.
		bgController.DropItemsJishin (pos);
	}

	//KAZEの時に、各レイヤーのCubeからあわ、リボンを落下させる
	public void DropItemsKaze(Vector3 pos) {
		bgController.DropItemsKaze (pos);
	}


	//AMEの時に、各レイヤーのCubeからあわ、リボンを落下させる
	public void DropItemsAme(Vector3 pos) {
		bgController.DropItemsAme (pos);
	}
	
	//KAMINARIの時に、各レイヤーのCubeから雷CubeとCalimieを落下させる
	public void DropItemsKaminari(Vector3 pos) {
		bgController.DropItemsKaminari (pos);
	}

	//drops通過後、自身のtag：droppableCubが付与されているcube以外を吸い寄せる
	public void AttractDropItemsToTarget (Vector3 attractPos) {
		bgController.AttractDropItemsToTarget (attractPos);
	}




}
