using UnityEngine;

/// <summary>
/// The shop. The screen that pushes it chooses, through navigateTo, the window that it opens on.
/// Jewels are bought in the store (IapManager); items with jewels in the item shop window. Back
/// pops to the screen that pushed the shop.
/// </summary>
public class ShopSceneController : AbstractController {
	public enum NavigateTo {
		NONE,
		ITEM_SHOP
	}

	public static NavigateTo navigateTo;

	public UILabel jewelCountLabel;

	public override void Show() {
		gameObject.SetActive(true);
		UpdateJewelCount();
		BackKeyManager.Push(() => {
			OnClickBackBtn();
		});
		if (navigateTo == NavigateTo.ITEM_SHOP) {
			navigateTo = NavigateTo.NONE;
			OnClickItemShopBtn();
		}
	}

	public override void Hide() {
		BackKeyManager.Pop();
		gameObject.SetActive(false);
	}

	public void OnClickBackBtn() {
		SceneManager.Instance.PopSceneController(NoEffectTransition.Create(0.1f, 0.1f), null);
	}

	public void OnClickItemShopBtn() {
		WindowManager.Create().OpenWindowScene("ItemShopWindowController", () => {
			UpdateJewelCount();
		});
	}

	/// <summary>
	/// Buys the first jewel pack of the server's list in the store; the store answers by message.
	/// </summary>
	public void OnClickBuyJewelBtn() {
		var request = new ShopRequest(response => {
			if (response.IsOk && ((ShopRequest)response.request).purchases.Count > 0) {
				IapManager.Instance.Purchase(((ShopRequest)response.request).purchases[0].product_id, name);
			}
		});
		request.Load(true);
	}

	/// <summary>
	/// The store's answer for a purchase that was not paid.
	/// </summary>
	public void onMMPurchaseFailed(string productIDAndStatusCode) {
		var stringMaster = MasterManager.Instance.stringMaster;
		var confirmWindow = ConfirmWindowManager.Create();
		confirmWindow.SetOptions(stringMaster.GetStringByStringKey("TXT_PURCHASE_FAILED_TITLE"), stringMaster.GetStringByStringKey("TXT_PURCHASE_FAILED"), false);
		confirmWindow.Open(null);
	}

	private void UpdateJewelCount() {
		var stringMaster = MasterManager.Instance.stringMaster;
		jewelCountLabel.text = string.Format(stringMaster.GetStringByStringKey("TXT_E_NUMBER"), DataUtils.GetItemCount(ItemId.JEWEL));
	}
}
