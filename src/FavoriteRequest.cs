/*
 * Sets or clears the favorite mark on one user's monster by posting the user id, monster species
 * and flag. The reply goes to the caller with no local state change.
 */
using UnityEngine;

public class FavoriteRequest : AbstractRequest {

    private int userId;
    private MonsterSpecies monsterId;
    private bool favorite;

    public FavoriteRequest(int userId, MonsterSpecies monsterId, bool favorite, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.userId = userId;
        this.monsterId = monsterId;
        this.favorite = favorite;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField("auth_key", dataManager.auth_key);
        form.AddField("user_id", this.userId);
        form.AddField("monster_id", (int)this.monsterId);
        // The flag travels as 1 for favorite and 0 otherwise, and monster_id is sent as the
        // species' integer value.
        form.AddField("favorite", this.favorite ? 1 : 0);
        return new WWW(DataManager.Instance.api_url + API_FAVORITE_ADD, form);
    }

    public override void OnResponse (Response response)
    {
        CallOnRequestComplete (response);
    }
}
