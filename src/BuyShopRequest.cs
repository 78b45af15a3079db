/*
 * Buys one shop item by id. On success the item list parsed from the reply's data replaces
 * DataManager.item as a whole before the caller is notified.
 */
using UnityEngine;

public class BuyShopRequest : AbstractRequest {

    private ItemId item_id;

    public BuyShopRequest(ItemId item_id, OnRequestComplete onRequestComplete) : base(onRequestComplete)
    {
        this.item_id = item_id;
    }

    public override WWW getWWW()
    {
        DataManager dataManager = DataManager.Instance;
        WWWForm form = new WWWForm();
        form.AddField ("auth_key", dataManager.auth_key);
        // ItemId is sent as its integer value.
        form.AddField ("item_id", (int)item_id);
        return new WWW(DataManager.Instance.api_url + API_SHOP_BUY, form);
    }

    public override void OnResponse (Response response)
    {
        if (response.IsOk) {
            var data = response.json["data"];
            DataManager.Instance.item = DataUtils.GetItemsFromJSON (data);
        }
        CallOnRequestComplete (response);
    }
}
