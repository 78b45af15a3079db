/*
 * Starts a game session by posting the auth key and two reload flags, then stores the parsed game
 * in DataManager. With updateMonsterOnly set, only the monster of the existing game is replaced,
 * so its game key and other fields stay as they were.
 */
using System;
using UnityEngine;

public class GameStartRequest : AbstractRequest {

	private bool userReload;
	private bool userAdReload;

	private bool updateMonsterOnly;

	public GameStartRequest(bool userReload, bool userAdReload, bool updateMonsterOnly, OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
		this.userReload = userReload;
		this.userAdReload = userAdReload;
		this.updateMonsterOnly = updateMonsterOnly;
	}

	public override WWW getWWW()
	{
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField ("auth_key", dataManager.auth_key);
		// The bools go out as 1 or 0 through Convert.ToInt32.
		form.AddField ("user_reload", Convert.ToInt32(this.userReload));
		form.AddField ("user_adreload", Convert.ToInt32(this.userAdReload));
        return new WWW(DataManager.Instance.api_url + API_GAME_START, form);
	}

	public override void OnResponse (Response response)
	{
        if (response.IsOk) {
            var dataManager = DataManager.Instance;
            var data = response.json["data"];
            var gameData = DataUtils.GetGameFromJSON (data);
            if (!this.updateMonsterOnly) {
                dataManager.game = gameData;
            } else {
                // This path needs dataManager.game to be set already, because only its monster
                // field is written.
                dataManager.game.monster = gameData.monster;
            }
        }
		CallOnRequestComplete (response);
	}
}
