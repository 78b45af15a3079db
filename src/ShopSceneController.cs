/// <summary>
/// The shop. The screen that pushes it chooses, through navigateTo, the window that it opens on.
/// </summary>
public class ShopSceneController {
	public enum NavigateTo {
		NONE,
		ITEM_SHOP
	}

	public static NavigateTo navigateTo;
}
