using System.Collections.Generic;

/// <summary>
/// The items of the master data.
/// </summary>
public class ItemMaster {
	private Dictionary<ItemId, Item> items = new Dictionary<ItemId, Item>();

	public ItemMaster(List<Item> items) {
		foreach (Item item in items) {
			this.items[item.item_id] = item;
		}
	}

	/// <summary>
	/// The ids of the items that the shop sells, in id order.
	/// </summary>
	public List<ItemId> GetShopItemIds() {
		List<ItemId> ids = new List<ItemId>();
		foreach (Item item in items.Values) {
			if (item.shop) {
				ids.Add(item.item_id);
			}
		}
		ids.Sort();
		return ids;
	}

	/// <summary>
	/// A copy of the master record, or null for an unknown id.
	/// </summary>
	public Item GetItemById(ItemId itemId) {
		Item item;
		if (!items.TryGetValue(itemId, out item)) {
			return null;
		}
		Item copy = new Item();
		copy.item_id = item.item_id;
		copy.item_type = item.item_type;
		copy.shop = item.shop;
		copy.jewel = item.jewel;
		copy.count = item.count;
		return copy;
	}
}
