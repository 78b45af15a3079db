using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds the stage: its background art from the stage's asset bundle, then each piece of the
/// stage's data file from the prefabs that ObjectControl loads. The file has one row a piece: its
/// PrefType name, column and row; a cell is one unit of the world, and the piece takes its layer,
/// tag and depth from ObjectControl.
/// </summary>
public class BackGroundController : MonoBehaviour {

	const float CELL_SIZE = 1.0f;
	const int NUM_DROP_ITEMS = 3;

	static readonly string[] BG_NAMES = { "BgPattern", "BgLayer1", "BgLayer2", "BgLayer3", "BgLayer4", "BgLayer5", "BgLayer6" };

	public UnimeController.OnDead onUnimeDead;

	private readonly List<GameObject> listBackgrounds = new List<GameObject>();
	private readonly List<KeyValuePair<PrefType, GameObject>> listPieces = new List<KeyValuePair<PrefType, GameObject>>();
	private readonly List<StageItemController> listDropItems = new List<StageItemController>();
	private BackGroundAssetBundleLoader bgLoader;

	public void MakeBackGround(Action onFinished) {
		GameSceneDataManager sceneDataMgr = GameSceneDataManager.Instance;
		bgLoader = BackGroundAssetBundleLoader.Create();
		bgLoader.LoadBundle(sceneDataMgr.selectedStageIndex, (AssetBundle bundle) => {
			foreach (string bgName in BG_NAMES) {
				GameObject bg = Instantiate(bundle.Load(bgName, typeof(GameObject))) as GameObject;
				bg.name = bgName;
				bg.transform.parent = transform;
				listBackgrounds.Add(bg);
			}
			StartCoroutine(LoadStageData("stage_" + sceneDataMgr.stageFloor + ".csv", onFinished));
		});
	}

	private IEnumerator LoadStageData(string fileName, Action onFinished) {
		WWW www = new WWW(AbstractRequest.GetStageDataUrl(fileName));
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError("BackGroundController: " + fileName + ": " + www.error);
			yield break;
		}

		int numKakeras = 0;
		foreach (string line in www.text.Split('\n')) {
			string[] cols = line.Trim().Split(',');
			if (cols.Length < 3 || cols[0].StartsWith("#")) {
				continue;
			}
			PrefType prefType = (PrefType)Enum.Parse(typeof(PrefType), cols[0]);
			GameObject piece = MakePiece(prefType, new Vector3(int.Parse(cols[1]) * CELL_SIZE, int.Parse(cols[2]) * CELL_SIZE, 0f));
			if (prefType == PrefType.TYPE_KAKERA) {
				piece.GetComponent<KakeraController>().indexInList = numKakeras++;
			}
			else if (prefType == PrefType.TYPE_UNIME) {
				piece.GetComponent<UnimeController>().onDead += OnUnimeDead;
			}
		}
		onFinished();
	}

	private GameObject MakePiece(PrefType prefType, Vector3 pos) {
		string path = prefType.ToStringExt();
		ObjectData objectData = ObjectControl.myDic[path];
		pos.z = objectData.PosZ;
		GameObject piece = Instantiate(ObjectControl.GetLoadedPrefab(path), pos, Quaternion.identity) as GameObject;
		piece.layer = objectData.LayerName;
		piece.tag = objectData.TagName;
		piece.transform.parent = transform;
		listPieces.Add(new KeyValuePair<PrefType, GameObject>(prefType, piece));
		return piece;
	}

	private void OnUnimeDead(UnimeController unime) {
		if (onUnimeDead != null) {
			onUnimeDead(unime);
		}
	}

	public void DeleteBackGround() {
		foreach (GameObject bg in listBackgrounds) {
			Destroy(bg);
		}
		listBackgrounds.Clear();
		foreach (KeyValuePair<PrefType, GameObject> piece in listPieces) {
			Destroy(piece.Value);
		}
		listPieces.Clear();
		listDropItems.Clear();
		if (bgLoader != null) {
			bgLoader.DestroyAssetBundle();
			bgLoader = null;
		}
	}

	/// <summary>
	/// The piece of that type nearest the start that is still on the stage; null when none is.
	/// </summary>
	public GameObject GetLeftMostGameObject(PrefType prefType) {
		GameObject leftMost = null;
		foreach (KeyValuePair<PrefType, GameObject> piece in listPieces) {
			if (piece.Key == prefType && piece.Value != null
				&& (leftMost == null || piece.Value.transform.position.x < leftMost.transform.position.x)) {
				leftMost = piece.Value;
			}
		}
		return leftMost;
	}

	// 天気で倒したユニメから落ちるコイン
	public void DropItemsJishin(Vector3 pos) {
		DropItems(pos);
	}

	public void DropItemsKaze(Vector3 pos) {
		DropItems(pos);
	}

	public void DropItemsAme(Vector3 pos) {
		DropItems(pos);
	}

	public void DropItemsKaminari(Vector3 pos) {
		DropItems(pos);
	}

	/// <summary>
	/// Coins fall from the unime's place, spread a cell apart, and cannot be taken while they fall.
	/// </summary>
	private void DropItems(Vector3 pos) {
		for (int i = 0; i < NUM_DROP_ITEMS; i++) {
			GameObject coin = MakePiece(PrefType.TYPE_COIN, new Vector3(pos.x + (i - 1) * CELL_SIZE, pos.y, 0f));
			StageItemController item = coin.GetComponent<StageItemController>();
			item.DropStart();
			listDropItems.Add(item);
			iTween.MoveTo(coin, iTween.Hash("y", 0f, "time", 1.0f));
		}
	}

	/// <summary>
	/// Pulls the dropped items that are still on the stage to the point (the MAGNET item).
	/// </summary>
	public void AttractDropItemsToTarget(Vector3 attractPos) {
		foreach (StageItemController item in listDropItems) {
			if (item != null && !item.IsGotten) {
				iTween.MoveTo(item.gameObject, iTween.Hash("x", attractPos.x, "y", attractPos.y, "time", 0.5f));
			}
		}
	}
}
