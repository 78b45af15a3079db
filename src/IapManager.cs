using UnityEngine;

/// <summary>
/// In-app purchases through the store plug-in (MMPurchaseManager).
/// </summary>
public class IapManager {
	private const string PREF_KEY_EVER_PURCHASED = "PREF_KEY_EVER_PURCHASED";

	private static IapManager instance;

	public static IapManager Instance {
		get {
			if(instance == null) {
				instance = new IapManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Whether this player has ever bought from the store.
	/// </summary>
	public bool EverPurchased {
		get { return PlayerPrefs.GetInt(PREF_KEY_EVER_PURCHASED, 0) != 0; }
	}

	/// <summary>
	/// Asks the store to sell the product; it answers the object of that name by message
	/// (onMMPurchaseSucceed or onMMPurchaseFailed).
	/// </summary>
	public void Purchase(string productId, string callbackObjectName) {
		MMPurchaseManager.purchaseWithProductID(productId, callbackObjectName);
	}

	/// <summary>
	/// Readies the store with the key that its purchase signatures are checked against.
	/// </summary>
	public void SetUp() {
		MMPurchaseManager.registorAndroidPublicKey(EnvironmentConstant.BASE64_ENCODED_PUBLIC_KEY);
	}
}
