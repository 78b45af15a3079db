/*
 * Lets the player pick an item before play. Show refreshes each toggle's item, name and count,
 * subscribes OnSelectToggle to every toggle and slides the panel up; Hide unsubscribes the toggles
 * and slides the panel down. A toggle turned on either clears the confirmed item for the no-item
 * choice, or stores the pick and opens a confirm window. If that window's Use is chosen,
 * CheckSelectedItemCanUse runs: a count of 0 opens the lack-item window, and any other count
 * confirms the item and closes. The four public lists are read by the same index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof(iTween))]
public class GameItemSelectWindowSceneController : AbstractWindowController
{
	public GameObject container;

	public List<ItemId> listItemIds;
	public List<GameObject> listToggles;
	public List<UILabel> listItemNameLabels;
	public List<UILabel> listItemPriceLabels;

	/// <summary>
	/// Gates OnSelectToggle: it is false for the first 0.2 seconds after Show, so toggle changes
	/// made while the window is being set up are ignored.
	/// </summary>
	private bool addEventFlg = true;
	
	public void Awake()
	{
		container.transform.localPosition = new Vector3( 0, -1000, -0 );
	}
	
	public override void Show()
	{
		// いろいろな更新
		gameObject.SetActive( true );
		checkItems();
		addEventFlg = false;
		StartCoroutine(addEvent());
		listToggles.ForEach (toggleGO => {
			var toggle = toggleGO.GetComponent<UIToggle>();
			// Added on every Show and removed in Hide.
			EventDelegate.Add(toggle.onChange,new EventDelegate.Callback(OnSelectToggle));
		});
		// モーフ演出
		container.transform.localPosition = new Vector3( 0, -1000, -0 );
		iTween.MoveTo(container, iTween.Hash( "y", 0
		                                     , "time", 0.32
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "oncomplete", "OnShowComplete"
		                                     , "easetype", iTween.EaseType.easeOutQuart));

		BackKeyManager.Push (() => {
			onClickCloseBtn();
		});
	}
	
	public override void Hide()
	{
		BackKeyManager.Pop ();
		// Cleared so that no selection is acted on while the panel slides away.
		addEventFlg = false;
		listToggles.ForEach (toggleGO => {
			var toggle = toggleGO.GetComponent<UIToggle>();
			EventDelegate.Remove(toggle.onChange,new EventDelegate.Callback(OnSelectToggle));
		});
		iTween.MoveTo(container, iTween.Hash( "y", -1000
		                                     , "time", 0.3
		                                     , "islocal", true
		                                     , "oncompletetarget", gameObject
		                                     , "oncomplete", "OnHideComplete"
		                                     , "easetype", iTween.EaseType.easeInQuart));
	}
	
	public void OnHideComplete()
	{
		gameObject.SetActive( false );
		windowManager.OnCompleteCloseWindowScene();
	}

	private bool CheckSelectedItemCanUse()
	{
		var selectedItem = GameSceneDataManager.Instance.selectedItem;
		// A count of 0 opens the lack-item window instead of confirming; if the player picks the
		// shop there, this window closes as well.
		if (selectedItem != null && selectedItem.num == 0) {
			// 選択されたアイテムを持っていない

			WindowManager.Create().OpenWindowScene("1604_9_LackItemBuyWindowScene", () =>
			{
				if(LackItemBuyWindowSceneController.goToShop){
					windowManager.CloseWindowScene();
				}
			});

			return false;
		}
		
		// confirmedItem is the value the clear result window reads in Awake to decide on doubling.
		GameSceneDataManager.Instance.confirmedItem = GameSceneDataManager.Instance.selectedItem;
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_ITEM_SELECT;
		windowManager.CloseWindowScene();
		return true;
	}

	// 選択画面を閉じるボタンを押したとき。
	public void onClickCloseBtn() {
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_ITEM_SELECT;
		windowManager.CloseWindowScene();
	}

	private IEnumerator addEvent(){
		yield return new WaitForSeconds(0.2f);
		addEventFlg = true;
	}

	private void OnSelectToggle(){
		if (!addEventFlg) {
			return;
		}

		// UIToggle.current is set only while NGUI is dispatching a change, so a null means the
		// call did not come from a toggle; a toggle turned off is no pick.
		var currentToggle = UIToggle.current;
		if (currentToggle == null || !currentToggle.value) {
			return;
		}

		// Choosing no item clears confirmedItem and closes at once, with no confirm window.
		if (currentToggle.gameObject.GetComponent<ItemToggleController>().itemId == ItemId.NO_ITEM) {
			GameSceneDataManager.Instance.confirmedItem = null;
			GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_ITEM_SELECT;
			windowManager.CloseWindowScene();
			return;
		}

		// A new SelectedItem carries the toggle's item and the count set by checkItems, which
		// CheckSelectedItemCanUse later tests for 0.
		var selectedItem = new SelectedItem ();
		selectedItem.itemId = currentToggle.gameObject.GetComponent<ItemToggleController>().itemId;
		selectedItem.num = currentToggle.gameObject.GetComponent<ItemToggleController>().num;
		GameSceneDataManager.Instance.selectedItem = selectedItem;

		// 確認ポップアップを開く。OKがクリックされたらCheckSelectedItemCanUseを呼んで以下の判断を行う
		// 選択アイテムが０個→在庫なしのポップアップ表示
		// 他→ポップアップを閉じて戻る
		
		WindowManager.Create().OpenWindowScene("1604_1_GameItemConfirmWindowScene", () =>
		{
			if(GameItemConfirmWindowSceneController.IsClickUse)
			{
				CheckSelectedItemCanUse();
			}
		});
	}

	// フェードインしないで更新
	private void checkItems()
	{
		// 所持数不明
		var stringMaster = MasterManager.Instance.stringMaster;
		// First resets every toggle to count 0, sets its price label to 0 and fills in its name;
		// an id with no master entry gets the no-item text.
		for ( var i = 0; i < listToggles.Count; i++ )
		{
			var toggleGO = listToggles[i];
			toggleGO.GetComponent<ItemToggleController>().num = 0;
			toggleGO.GetComponent<ItemToggleController>().SetUp(listItemIds[i]);
			if (listItemPriceLabels[i] != null) listItemPriceLabels[i].text = "0";
			Item itemMasterData = MasterManager.Instance.itemMaster.GetItemById(listItemIds[i]);
			if(itemMasterData != null){
				listItemNameLabels[i].text = itemMasterData.GetName(stringMaster);
			}else{
				// データなし
				listItemNameLabels[i].text = stringMaster.GetStringByStringKey("TXT_F4_NO_ITEM");
			}
		}


		// データなし
		if (DataManager.Instance.item.Count == 0)
		{
			// Starts at index 1, so the first toggle stays enabled when the user has no items at
			// all.
			for ( var i = 1; i < listToggles.Count; i++ )
			{
				var toggleGO = listToggles[i];
				
				CommonButton.SetEnable(toggleGO, false);
			}
		}
		for ( var i = 0; i < listToggles.Count; i++ )
		{
			if ( listItemIds[i] != ItemId.NO_ITEM )
			{
				var matchedItem = FindItem(DataManager.Instance.item, listItemIds[i]);
				// An id not found in the user's items is skipped, keeping count 0 and its enabled
				// state unchanged; a found item enables its toggle only for a count above 0.
				if (matchedItem == null) continue;
				var toggleGO = listToggles[i];
				
				CommonButton.SetEnable(toggleGO, matchedItem.count > 0);
				toggleGO.GetComponent<ItemToggleController>().num = matchedItem.count;
				if (listItemPriceLabels[i] != null) listItemPriceLabels[i].text = matchedItem.count.ToString();
			}
		}
	}


	/// <summary>
	/// Linear search that returns the first item with the given id, or null when none matches.
	/// </summary>
	private Item FindItem(List<Item> listItems, ItemId id)
	{
		foreach ( Item item in listItems )
		{
			if ( item.item_id == id )
			{
				return item;
			}
		}
		
		return null;
	}
}
