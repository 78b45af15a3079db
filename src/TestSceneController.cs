/*
 * Debug scene controller whose buttons exercise scene pushes, window opening, the confirm dialog,
 * three game server requests and asset bundle loading, logging each outcome. Show and Hide toggle
 * the object's active state. Each request is built with a callback that checks response.IsOk and
 * logs either data or the error code, then it is sent with Load(true). The asset bundle loader
 * created by one button is kept in a field so that another button can destroy it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestSceneController : AbstractController
{
	/// <summary>
	/// Set by the load button and cleared by the destroy button; it is null before the first load.
	/// </summary>
	private AssetBundleLoader assetBundleLoader;

		// コントローラを表示
		public override void Show()
		{
			Debug.Log ("Show");
			gameObject.SetActive(true);
		}
		
		// コントローラを非表示
		public override void Hide()
		{
			Debug.Log ("Hide");
			gameObject.SetActive (false);
		}

		public void OnClickLoadTest2SceneBtn()
		{
			GameObject transitionObj = new GameObject("Transition");
			NoEffectTransition transition = transitionObj.AddComponent<NoEffectTransition>();
			transition.Init(0.5f, 0.5f);
			SceneManager.Instance.PushSceneController("0002_Test2Scene", transition, null);
		}

		public void OnClickLoadSelectMonsterWindowSceneBtn()
		{
			WindowManager.Create().OpenWindowScene("1302_SelectMonsterWindowScene", null);
		}

		public void OnClickLoadFriendSceneBtn()
		{
			GameObject transitionObj = new GameObject("Transition");
			NoEffectTransition transition = transitionObj.AddComponent<NoEffectTransition>();
			transition.Init(0.5f, 0.5f);
			SceneManager.Instance.PushSceneController("1701_FriendScene", transition, null);
		}

		public void OnClickLoadConfirmWindowSceneBtn()
		{
			ConfirmWindowManager confirmWindow = ConfirmWindowManager.Create();
			confirmWindow.SetOptions("確認ウィンドウタイトル","確認ウィンドウの説明文1\n確認ウィンドウの説明文2", true);
			// The callback receives whether the user confirmed, and here it is only logged.
			confirmWindow.Open(delegate(bool ok) {
				Debug.Log ("TestScene#OnConfirmed, ok=" + ok);
			});
		}
		
		public void OnClickGameStartBtn()
		{
			GameStartRequest request = new GameStartRequest(false, false, false, delegate(AbstractRequest.Response response)
			{
				if (response.IsOk)
				{
					// On success the game key and target user are read back from
					// DataManager.Instance rather than from the response object.
					DataManager dataManager = DataManager.Instance;
					Debug.Log("GameStartRequest is success!!");
					Debug.Log(dataManager.game.game_key);
					Debug.Log(dataManager.game.target_user.user_id);
				}
				else
				{
					Debug.Log("[ERROR] errorCode is " + response.errorCode);
				}
			});
			request.Load(true);
		}
		
		public void OnClickGameStartWithStageBtn()
		{
			// A single fixed opponent with user_id 63 and species KAIJU_M is sent, with a first
			// argument of 1 and an empty int list.
			User user = new User();
			user.user_id = 63;
			user.monster_id = MonsterSpecies.KAIJU_M;
			
			List<User> opponentUser = new List<User>();
			opponentUser.Add(user);
			
			GameStartWithStageRequest request = new GameStartWithStageRequest(1, opponentUser, new List<int>(), delegate(AbstractRequest.Response response)
			                                                                  {
				if (response.IsOk)
				{
					Debug.Log("GameStartWithStageRequest is success!!");
				}
				else
				{
					Debug.Log("[ERROR] errorCode is " + response.errorCode);
				}
			});
			request.Load(true);
		}
		
		public void OnClickSetGameScoreBtn()
		{
			// Fixed sample values: cleared, no battle detail, 100 points, a series count of zero,
			// item ids 1 to 3 and a trailing argument of 0.
			bool clear = true;
			bool isOpenBattleDetail = false;
			int scorePoint = 100;
			int maxSeriesCount = 0;
			
			List<int> items = new List<int>();
			items.Add(1);
			items.Add(2);
			items.Add(3);
			
			SetGameScoreRequest request = new SetGameScoreRequest(clear,isOpenBattleDetail,scorePoint,maxSeriesCount,items,0, delegate(AbstractRequest.Response response)
			                                                      {
				if (response.IsOk)
				{
					Debug.Log("SetGameScoreRequest is success!!");
				}
				else
				{
					Debug.Log("[ERROR] errorCode is " + response.errorCode);
				}
			});
			request.Load(true);
		}		

		public void OnClickLoadAssetBundlesBtn()
		{
			List<AssetBundleInfo> infos = new List<AssetBundleInfo>();
			infos.Add(new AssetBundleInfo{ fileName = "monster1"});
			infos.Add(new AssetBundleInfo{ fileName = "stage1_a"});
			
			assetBundleLoader = AssetBundleLoader.Create();
			// The completion delegate ignores its arguments and logs the file names from the
			// captured infos list.
			assetBundleLoader.LoadAssetBundle(infos, delegate {
					foreach (var info in infos) {
						Debug.Log (info.fileName);
					}
			});
		}

		public void OnClickDestroyAssetBundlesBtn()
		{
				Destroy (assetBundleLoader);
				// Clearing the field after Destroy means the next press of the load button creates
				// a new loader.
				assetBundleLoader = null;
		}
		
}
