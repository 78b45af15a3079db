/// <summary>
/// The shop's item window. It opens with initialSelectedItemId selected.
/// </summary>
public class ItemShopWindowController {
	public static ItemId initialSelectedItemId;
}
