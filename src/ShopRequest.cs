/*
 * Asks the server for the shop's purchase list, using the player's auth key. On success it keeps
 * the parsed list for the completion callback to read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The jewel packs that the store sells for this game.
/// </summary>
public class ShopRequest : AbstractRequest {

	/// <summary>
	/// Stays null when the answer is not OK.
	/// </summary>
	public List<Purchase> purchases;

	public ShopRequest(OnRequestComplete onRequestComplete) : base(onRequestComplete)
	{
	}

	public override WWW getWWW()
	{
		WWWForm form = new WWWForm();
		form.AddField("auth_key", DataManager.Instance.auth_key);
		return new WWW(DataManager.Instance.api_url + API_SHOP, form);
	}

	public override void OnResponse(Response response)
	{
		if (response.IsOk) {
			purchases = DataUtils.GetPurchasesFromJSON(response.json["data"]);
		}
		CallOnRequestComplete(response);
	}
}
