using UnityEngine;

/// <summary>
/// In-app billing for the coin shop: connects to the store, reads the four coin products and adds
/// the coins of a paid purchase.
/// </summary>
public class BillingManagerScript : MonoBehaviour {
	public static bool isInited;

	public static StoreProduct _tpt_coinItem01;
	public static StoreProduct _tpt_coinItem02;
	public static StoreProduct _tpt_coinItem03;
	public static StoreProduct _tpt_coinItem04;

	public static void init() {
		Store.Connect(OnConnected);
	}

	static void OnConnected() {
		_tpt_coinItem01 = Store.GetProduct("add_coin_10000");
		_tpt_coinItem02 = Store.GetProduct("add_coin_75000");
		_tpt_coinItem03 = Store.GetProduct("add_coin_200000");
		_tpt_coinItem04 = Store.GetProduct("add_coin_500000");
		isInited = true;
	}

	public static void purchase(string id) {
		Store.Purchase(id, OnPurchased);
	}

	static void OnPurchased(string id, bool paid) {
		if (!paid) {
			Debug.Log("Purchase of " + id + " was not paid.");
			return;
		}
		switch (id) {
		case "add_coin_10000":
			GamerAssetScript.AddCoins(10000);
			break;
		case "add_coin_75000":
			GamerAssetScript.AddCoins(75000);
			break;
		case "add_coin_200000":
			GamerAssetScript.AddCoins(200000);
			break;
		case "add_coin_500000":
			GamerAssetScript.AddCoins(500000);
			break;
		}
	}
}
