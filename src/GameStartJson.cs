/*
 * Posts the auth key and current game key to api_game_start/json/ plus the stage id. On success it
 * stores the returned next stage id in GameSceneDataManager.stageFloor.
 */
using UnityEngine;

public class GameStartJson : AbstractRequest {

    private readonly int stageId;

    public GameStartJson (int stageId, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.stageId = stageId;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField("auth_key", dataManager.auth_key);
        // DataManager.game must already be set, for example by GameStartRequest, because its
        // game_key is read here.
        form.AddField("game_key", dataManager.game.game_key);
        string url = DataManager.Instance.api_url + API_GAME_START_JSON;
        // Stage 3 gives the api URL plus api_game_start/json/3/.
        return new WWW(url + stageId.ToString() + "/", form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk) {
            var json = response.json["data"];

            var floor = DataUtils.GetNextStageIdFromJSON(json);
            GameSceneDataManager.Instance.stageFloor = floor;
        }
        CallOnRequestComplete (response);
    }
}
