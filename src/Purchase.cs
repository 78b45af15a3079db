/// <summary>
/// Data record for one purchase: its id, the store's product id and the amount.
/// </summary>
public class Purchase {
	public string purchase_id;
	public string product_id;
	public int amount;

	public Purchase(string purchase_id, string product_id, int amount) {
		this.purchase_id = purchase_id;
		this.product_id = product_id;
		this.amount = amount;
	}
}
