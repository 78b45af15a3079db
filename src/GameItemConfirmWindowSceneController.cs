/*
 * Shows a confirmation popup for the item in GameSceneDataManager.selectedItem, sliding its
 * container up from y -1000 on Show and back down on Hide. Either button stores the choice in the
 * static IsClickUse, marks departurePopup as the item-confirm popup and asks the window manager to
 * close; OnHideComplete then reports the finished close. While the window is shown, the back key
 * acts as the close button.
 */
using UnityEngine;

public class GameItemConfirmWindowSceneController : AbstractWindowController
{
	/// <summary>
	/// Static, so the choice can still be read through IsClickUse after this window has closed.
	/// </summary>
	private static bool isClickUse;
	public static bool IsClickUse {
		get {
			return isClickUse;
		}
	}

	public UISprite itemImage;
	public UILabel itemNumLabel;
	public UILabel itemTitleLabel;
	public UILabel itemInfoLabel;
	public GameObject container;
	public GameObject useBtn;

	public void Awake()
	{
		container.transform.localPosition = new Vector3(0, -1000f, 0);
	}

	public override void Show()
	{
		SelectedItem selectedItem = GameSceneDataManager.Instance.selectedItem;
		if (selectedItem != null)
		{
			itemImage.spriteName = Item.GetSpriteName(selectedItem.itemId);
			itemNumLabel.text = selectedItem.num.ToString();

			Item item = MasterManager.Instance.itemMaster.GetItemById(selectedItem.itemId);
			// If the item id is not in the master, the title and description keep the text they
			// already had.
			if (item != null)
			{
				StringMaster stringMaster = MasterManager.Instance.stringMaster;
				itemTitleLabel.text = item.GetName(stringMaster);
				itemInfoLabel.text = item.GetDescription(stringMaster);
			}
			
		}

		// Reset to the off-screen start each time, so the slide always covers the full 1000 units
		// even if an earlier tween left the container elsewhere.
		container.transform.localPosition = new Vector3(0, -1000f, 0);
		iTween.MoveTo( container, iTween.Hash( "y", 0f, "time",0.32f, "islocal",true, 
			"oncompletetarget", gameObject, "oncomplete","OnShowComplete" ,"easetype", iTween.EaseType.easeOutQuart ));
		
		BackKeyManager.Push (() => {
			onClickCloseBtn();
		});
	}
	public void OnShowComplete() {
	}

	public override void Hide()
	{
		BackKeyManager.Pop ();

		iTween.MoveTo( container, iTween.Hash( "y", -1000f, "time",0.3f, "islocal",true, 
			"oncompletetarget", gameObject, "oncomplete","OnHideComplete", "easetype", iTween.EaseType.easeInQuart ));
	}

	public void OnHideComplete() {
		windowManager.OnCompleteCloseWindowScene ();
		
		windowManager = null;
		container = null;
	}

	public void onClickUseBtn ()
	{
		isClickUse = true;
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_ITEM_CONFIRM;
		if (windowManager != null){
			windowManager.CloseWindowScene ();
		}
	}

	public void onClickCloseBtn ()
	{
		isClickUse = false;
		GameSceneDataManager.Instance.departurePopup = DepatrurePopup.POPUP_ITEM_CONFIRM;
		if (windowManager != null){
			windowManager.CloseWindowScene ();
		}
	}


}
