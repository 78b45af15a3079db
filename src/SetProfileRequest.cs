using UnityEngine;

/// <summary>
/// Sends the player's profile. Birthday and photo are sent only when set.
/// </summary>
public class SetProfileRequest : AbstractRequest {
	public string nickName;
	public MonsterSpecies monsterId;
	public Sex sex;
	public int country;
	/// <summary>
	/// Digits only, e.g. "20150307"; null when not given.
	/// </summary>
	public string birthday;
	/// <summary>
	/// The photo as base64; null when not given.
	/// </summary>
	public string photo;

	public SetProfileRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField(DataUtils.JSON_KEY_AUTH_KEY, DataManager.Instance.auth_key);
		form.AddField(DataUtils.JSON_KEY_NICK_NAME, nickName);
		form.AddField(DataUtils.JSON_KEY_MONSTER_ID, (int)monsterId);
		form.AddField(DataUtils.JSON_KEY_SEX, (int)sex);
		form.AddField(DataUtils.JSON_KEY_COUNTRY, country);
		if (birthday != null) {
			form.AddField(DataUtils.JSON_KEY_BIRTHDAY, birthday);
		}
		if (photo != null) {
			form.AddField(DataUtils.JSON_KEY_PHOTO, photo);
		}
		return new WWW(DataManager.Instance.api_url + API_SET_PROFILE, form);
	}

	public override void OnResponse(Response response)
	{
		CallOnRequestComplete(response);
	}
}
