using UnityEngine;
/// <summary>
/// 
/// サーバーから送られてくるマスタ圧縮ファイルのJson
/// 
/// </summary>
public class MasterZip
{
	/// <summary>レスポンスのバージョン</summary>
	public string version;

	/// <summary>マスターファイルの差分データがはいっているzipファイル 差分がない場合はnull</summary>
	public string zip_url;

	/// <summary>
	///マスターファイルの差分データがはいっているzipファイルのファイルサイズ
	/// ダウンロードするデータの指標
	///</summary>
	public long file_size;

	/// <summary>デバッグ印字用</summary>
	public override string ToString()
	{
		// zip_url is null when there is no diff, so the output then shows an empty slot after
		// zip_url=; file_size is printed as a raw byte count.
		return string.Format("[MasterZip version={0}, zip_url={1}, file_size={2}]", version, zip_url, file_size);
	}
}
