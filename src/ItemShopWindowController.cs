using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's item window: the items that the shop sells, one shown at a time with its price and
/// the count owned, starting on initialSelectedItemId. Buy spends jewels through BuyShopRequest.
/// </summary>
public class ItemShopWindowController : AbstractWindowController {
	public static ItemId initialSelectedItemId;

	public GameObject container;
	public UILabel itemNameLabel;
	public UILabel itemPriceLabel;
	public UILabel itemCountLabel;

	private List<ItemId> itemIds;
	private int selectedIndex;

	public override void Show() {
		gameObject.SetActive(true);
		itemIds = MasterManager.Instance.itemMaster.GetShopItemIds();
		selectedIndex = System.Math.Max(0, itemIds.IndexOf(initialSelectedItemId));
		UpdateItem();
		BackKeyManager.Push(() => {
			OnClickCloseBtn();
		});
	}

	public override void Hide() {
		BackKeyManager.Pop();
		windowManager.OnCompleteCloseWindowScene();
		windowManager = null;
	}

	public void OnClickCloseBtn() {
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

	public void OnClickNextBtn() {
		selectedIndex = (selectedIndex + 1) % itemIds.Count;
		UpdateItem();
	}

	public void OnClickPrevBtn() {
		selectedIndex = (selectedIndex + itemIds.Count - 1) % itemIds.Count;
		UpdateItem();
	}

	/// <summary>
	/// Buys one of the item shown; too few jewels answer with the server's error window.
	/// </summary>
	public void OnClickBuyBtn() {
		var request = new BuyShopRequest(itemIds[selectedIndex], response => {
			if (response.IsOk) {
				UpdateItem();
			}
		});
		request.Load(true);
	}

	private void UpdateItem() {
		var stringMaster = MasterManager.Instance.stringMaster;
		var itemId = itemIds[selectedIndex];
		itemNameLabel.text = Item.GetItemName(itemId, stringMaster);
		itemPriceLabel.text = string.Format(stringMaster.GetStringByStringKey("TXT_E_NUMBER"), MasterManager.Instance.itemMaster.GetItemById(itemId).jewel);
		itemCountLabel.text = DataUtils.GetItemCount(itemId).ToString();
	}
}
