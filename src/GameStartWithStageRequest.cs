/*
 * Starts one stage of the current game. It posts the auth key, the game key, the chosen users with
 * their monsters and the items to use to api_game_start/stage/ plus the stage id. On success it
 * stores the next stage id from the reply in GameSceneDataManager.stageFloor.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStartWithStageRequest : AbstractRequest {

    private readonly int stageId;
    private readonly List<User> users;
    private readonly List<int> useItemIds;

    public GameStartWithStageRequest (int stageId, List<User> users, List<int> useItemIds, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.stageId = stageId;
        this.users = users;
        this.useItemIds = useItemIds;
    }


    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField("auth_key", dataManager.auth_key);
        form.AddField("game_key", dataManager.game.game_key);

        string user_monster_str = string.Empty;
        // Builds user_monster as userId_monsterId pairs joined by colons. User 10 with monster 2
        // and user 11 with monster 4 give 10_2:11_4.
        for (int i=0; i<users.Count; i++)
        {
            user_monster_str += users[i].user_id + "_" + users[i].monster_id;
            if ((i+1) < users.Count) {
                user_monster_str += ":";
            }
        }
        // An empty user list leaves the field out of the form rather than sending an empty string.
        if (user_monster_str.Length>0) {
            form.AddField("user_monster", user_monster_str);
        }

        string use_item_str = string.Empty;
        // Item ids are joined with colons the same way, so 1 and 5 give 1:5, and an empty list
        // omits use_item.
        for (int i=0; i<this.useItemIds.Count; i++)
        {
            use_item_str += this.useItemIds[i];
            if ((i+1) < this.useItemIds.Count) {
                use_item_str += ":";
            }
        }
        if (use_item_str.Length>0) {
            form.AddField("use_item", use_item_str);
        }

        // Stage 3 posts to the api URL plus api_game_start/stage/3/.
        return new WWW(DataManager.Instance.api_url + API_GAME_START_STAGE + this.stageId.ToString() + "/", form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk) {
            var json = response.json["data"];

            GameSceneDataManager.Instance.stageFloor = DataUtils.GetNextStageIdFromJSON(json);
        }

        CallOnRequestComplete (response);
    }
}
