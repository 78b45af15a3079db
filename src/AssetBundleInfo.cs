using UnityEngine;

/// <summary>
/// アセットバンドルの情報を管理するクラス
/// </summary>
public class AssetBundleInfo {
	
	/// <summary>
	/// アセットバンドルファイル名
	/// </summary>
	public string fileName;
	
	/// <summary>
	/// アセットバンドル
	/// </summary>
	public AssetBundle assetBundle;
}
