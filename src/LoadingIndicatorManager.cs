/*
 * Opens and closes the shared loading indicator scene through SceneManager. Open locks the manager
 * while the scene loads, then stores the SceneInfo and shows the controller. Close hides the
 * controller and then, through Clean, unlocks, detaches the controller and destroys the manager
 * object. When Close runs before the load callback has stored the scene info or its controller,
 * TryHide retries every 0.1 s until it can hide.
 */
using UnityEngine;
using System.Collections;

public class LoadingIndicatorManager : WindowManager {
	
	// インジケーター画像が見えている間に制御が戻って強制的にシーンが閉じることがあり、リソース解放が
	// 出来なくなることがあるので呼び出し局所をロックしておくためのデリゲート登録用クラス
	public delegate void OnOpened(LoadingIndicatorController controller);
	
	// ローディングウィンドウが画面に見えている間に制御を返して
	// ローディングシーンを強制的に殺すケースがあるのであらかじめシーンを読んで開けるのを待つ
	SceneInfo _targetSceneInfo;
	public LoadingIndicatorController Controller {
		get {
			// Usable only between Open's load callback and Clean; outside that window
			// _targetSceneInfo is null.
			return (LoadingIndicatorController)_targetSceneInfo.controller;
		}
	}
	
	// ウィンドウの生成
	public static LoadingIndicatorManager Create() {
		GameObject manager_obj = new GameObject("LoadingIndicatorManager");
		return manager_obj.AddComponent<LoadingIndicatorManager>();
	}

	// ローディングダイアログを開く
	public void Open() {
		if(locked == false) {
			locked = true;
		    SceneManager.Instance.LoadCommonScene(CommonSceneType.LOADING_INDICATOR, delegate(SceneInfo sceneInfo) {
				_targetSceneInfo = sceneInfo;

				LoadingIndicatorController controller = (LoadingIndicatorController)sceneInfo.controller;

				controller.windowManager = this;
				controller.Show();
				locked = false;
			});
		}
		else {
			Debug.Log("[ATTENTION] LoadingIndicatorManager is locked !!");
		}
	}
	
	// ダイアログを閉じる
	public void Close() {
		if (this._targetSceneInfo == null) {
			Debug.LogWarning("LoadingIndicatorManager#Close, _targetSceneInfo==null");
			StartCoroutine(TryHide());
			return;
		}
		if (this._targetSceneInfo.controller != null) {
			_targetSceneInfo.controller.Hide();
			Clean();
		} else {
			Debug.LogError("LoadingIndicatorManager#Close, _targetSceneInfo.controller==null");
			StartCoroutine(TryHide());
		}
	}
	
	IEnumerator TryHide() {
		// Loops with no limit until the scene info and its controller both exist.
		while(true) {
			if (this._targetSceneInfo != null && this._targetSceneInfo.controller != null ) {
				_targetSceneInfo.controller.Hide();
				Clean();
				break;
			}
			
			yield return new WaitForSeconds(0.1f);
			Debug.LogWarning("LoadingIndicatorManager#TryHide, _targetSceneInfo.controller==null");
		}
	}
	
	void Clean() {
		locked = false;
		
		// Reads the controller before clearing _targetSceneInfo, so Clean needs it still set; a
		// second Clean would find it null.
		LoadingIndicatorController controller = (LoadingIndicatorController)_targetSceneInfo.controller;
		controller.windowManager = null;
		_targetSceneInfo = null;

		// 自ゲームオブジェクト消去
		Destroy(this.gameObject);
	}
	
	// ウィンドウ閉じアニメーションの終了時に
	public void OnCompleteCloseWindowScene() {
		Clean();
	}
}
