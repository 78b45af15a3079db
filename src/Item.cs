using System.Collections.Generic;

/// <summary>
/// Data record for one item: its master fields (type, shop, price in jewels) and the count the
/// player owns.
/// </summary>
public class Item {
	public ItemId item_id;
	public int item_type;
	/// <summary>
	/// Sold in the shop.
	/// </summary>
	public bool shop;
	/// <summary>
	/// Price in jewels.
	/// </summary>
	public int jewel;
	public int count;

	/// <summary>
	/// Icons of the items that can be taken into a game, the same as the select window's.
	/// </summary>
	private static readonly Dictionary<ItemId, string> kSpriteNameTable = new Dictionary<ItemId, string> {
		{ItemId.NO_ITEM, "select_item_no"},
		{ItemId.SHIELD, "select_item_protect"},
		{ItemId.SPEED, "select_item_speedup"},
		{ItemId.MAGNET, "select_item_magnet"},
		{ItemId.DOUBLE, "select_item_double"},
	};

	/// <summary>
	/// アイテム名
	/// </summary>
	public string GetName(StringMaster stringMaster) {
		return GetItemName(item_id, stringMaster);
	}

	/// <summary>
	/// アイテムの説明
	/// </summary>
	public string GetDescription(StringMaster stringMaster) {
		return stringMaster.GetStringByStringKey(Const.STR_KEY_ITEM_DESCRIPTION_ + (int)item_id);
	}

	/// <summary>
	/// アイテム名 (the key is the prefix and the id's number, e.g. "item_name_6")
	/// </summary>
	public static string GetItemName(ItemId itemId, StringMaster stringMaster) {
		return stringMaster.GetStringByStringKey(Const.STR_KEY_ITEM_NAME_ + (int)itemId);
	}

	/// <summary>
	/// アイテムアイコンのスプライト名. An item with no icon of its own shows the no-item icon.
	/// </summary>
	public static string GetSpriteName(ItemId itemId) {
		string spriteName;
		if (kSpriteNameTable.TryGetValue(itemId, out spriteName)) {
			return spriteName;
		}
		return kSpriteNameTable[ItemId.NO_ITEM];
	}

	public override string ToString() {
		return string.Format("[Item item_id={0}, item_type={1}, shop={2}, jewel={3}, count={4}]", item_id, item_type, shop, jewel, count);
	}
}
