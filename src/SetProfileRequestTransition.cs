/*
 * Scene transition that registers the player before the switch completes. It logs in first when no
 * auth key exists, then sends the profile, then fetches user data. It reports the outcome through
 * the callback given to Show, and any failure stops the chain and reports false.
 */
#region

using UnityEngine;

#endregion

/// <summary>
/// SetProfileRequest を送信するための遷移クラスです。
/// </summary>
public class SetProfileRequestTransition : SceneTransitioner
{
	public string nick_name;
	public Sex sex;
	public int country;
	public string birthday;
	public string photo;
	public MonsterSpecies monster_id;

	private OnShowTransitionComplete onShowTransitionComplete;

	/// <summary>
	/// Start show.
	/// </summary>
	public override void Show(OnShowTransitionComplete onShowTransitionComplete)
	{
		this.onShowTransitionComplete = onShowTransitionComplete;

		if (DataManager.Instance.auth_key == null)
		{
			this.SendLogin();
		}
		else
		{
			this.SendProfile();
		}
	}

	/// <summary>
	/// 新規ユーザのログインを行う
	/// </summary>
	private void SendLogin()
	{
		LoginRequest request = new LoginRequest(response => {
				if (response.IsOk == false)
				{
					this.onShowTransitionComplete(false);
					return;
				}

				// The device registration is sent without waiting for its result before the
				// profile request.
				RequestHelper.SendPushSetDeviceRequest(NCMBExtention.deviceToken(), null);
				this.SendProfile();
			});
		request.Load(true);
	}
	
	/// <summary>
	/// プロフィール送信を行う
	/// </summary>
	private void SendProfile()
	{
		SetProfileRequest request = new SetProfileRequest(response => {
				if (response.IsOk == false)
				{
					// A rejected profile deletes the stored auth key preference and saves the
					// preferences before reporting failure.
					this.RemoveAuthKey();
					this.onShowTransitionComplete(false);
					return;
				}

				this.SendGetUserData();
			});
		request.nickName = this.nick_name;
		request.monsterId = this.monster_id;
		request.sex = this.sex;
		request.country = this.country;
		request.birthday = this.birthday;
		// photo must not be null. SubmitUserSceneController passes an empty string when no image
		// was picked, and then no photo is sent.
		if (this.photo.Length > 0)
		{
			request.photo = this.photo;
		}
		request.Load (true);
	}
	
	/// <summary>
	/// プレイデータを取得
	/// </summary>
	private void SendGetUserData()
	{
		GetUserDataRequest request = new GetUserDataRequest(response => {
				// The overall result is whether the user data fetch succeeded.
				this.onShowTransitionComplete(response.IsOk);
			});
		request.Load(true);
	}

	/// <summary>
	/// auth_keyを空にする
	/// </summary>
	private void RemoveAuthKey()
	{
		PlayerPrefs.DeleteKey ("PREF_KEY_AUTH_KEY");
		PlayerPrefs.Save ();
	}
}
