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
