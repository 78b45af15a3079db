/*
 * Holds one item-select toggle's item id and count, and sets its sprite from the id at a fixed 128
 * by 128 size.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemToggleController : MonoBehaviour 
{
	public UISprite itemImage;
	/// <summary>
	/// Written by the item-select window, not here: first 0, then the user's count.
	/// </summary>
	public int num;
	public ItemId itemId;

	static readonly Dictionary<ItemId, string> kItemSpriteTable = new Dictionary<ItemId, string> {
		{ItemId.NO_ITEM, "select_item_no"},
		{ItemId.SHIELD, "select_item_protect"},
		{ItemId.SPEED, "select_item_speedup"},
		{ItemId.MAGNET, "select_item_magnet"},
		{ItemId.DOUBLE, "select_item_double"},
	};

	public void SetUp(ItemId _itemId)
	{
		itemId = _itemId;
		// An id missing from kItemSpriteTable makes this lookup throw KeyNotFoundException.
		itemImage.spriteName = kItemSpriteTable[itemId];
		// 最初にリサイズ必要に見えるんだけど…
		UIRect uiRect = itemImage.GetComponent<UIRect>();
		Vector3 pos = uiRect.transform.localPosition;
		// The saved local position is restored after SetRect, so only the size changes.
		uiRect.SetRect(0,0,128,128);
		uiRect.transform.localPosition = pos;
	}
}
