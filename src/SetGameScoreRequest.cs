/*
 * Sends the result of one played game under the current game_key. On success it stores the
 * server's score data in DataManager and the gained monster id in GameSceneDataManager. The
 * completion callback runs after either outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SetGameScoreRequest : AbstractRequest {

	private bool clear;
	private bool isOpenBattleDetail;
	private int score;
	private int pieceFlg;
	private List<int> itemIds;
	private int coinCount;

	public SetGameScoreRequest(bool clear, bool isOpenBattleDetail, int score, int pieceFlg, List<int> itemIds, int coinCount, OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
		this.clear = clear;
		this.isOpenBattleDetail = isOpenBattleDetail;
		this.score = score;
		this.pieceFlg = pieceFlg;
		this.itemIds = itemIds;
		this.coinCount = coinCount;
	}

	public override WWW getWWW()
	{
		DataManager dataManager = DataManager.Instance;
		WWWForm form = new WWWForm();
		form.AddField("auth_key", dataManager.auth_key);
		form.AddField("game_key", dataManager.game.game_key);
		// Booleans are sent as 0 or 1, so a clear gives result=1.
		form.AddField("result", Convert.ToInt32(this.clear));
		form.AddField("open_battle_detail", Convert.ToInt32(this.isOpenBattleDetail));
		form.AddField("score", this.score);
		form.AddField("piece_flg", this.pieceFlg);
		// Item ids are joined with commas, so [3, 7] gives "3,7" and an empty list gives an empty
		// string.
		form.AddField("item", string.Join(",", this.itemIds.ConvertAll(id => id.ToString()).ToArray()));
		form.AddField("gained_coin", this.coinCount);
		return new WWW(dataManager.api_url + API_SET_GAME_SCORE, form);
	}

	public override void OnResponse (Response response)
	{
		// Both stores happen before the callback, so it can read them.
		if (response.IsOk) {
			var data = response.json["data"];
			DataManager.Instance.gameScore = DataUtils.GetGameScoreFromJSON(data);
			GameSceneDataManager.Instance.gainedMonsterId = DataUtils.GetGainedMonsterIdFromJSON(data);
		}
		CallOnRequestComplete (response);
	}
}
