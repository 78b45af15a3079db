using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks for the monsters that a new player may start with; no account is needed yet.
/// </summary>
public class GetStartMonsterRequest : AbstractRequest {

	public List<UserMonster> StartMonsters { get; private set; }

	public GetStartMonsterRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField(DataUtils.JSON_KEY_DEVICE_ID, DataManager.Instance.device_id);
		return new WWW(DataManager.Instance.api_url + API_GET_START_MONSTER, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			JsonNode monsters = response.json[DataUtils.JSON_KEY_DATA][DataUtils.JSON_KEY_MONSTER];
			StartMonsters = new List<UserMonster>();
			for (int i = 0; i < monsters.Count; i++) {
				StartMonsters.Add(DataUtils.GetUserMonsterFromJSON(monsters[i]));
			}
		}
		CallOnRequestComplete(response);
	}
}
