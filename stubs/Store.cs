// A plain stand-in for the phone's in-app billing store: it connects when asked, gives a price
// text for each product it lists, and answers every purchase unpaid. Only a test's own call to
// AnswerPaidForTest makes it answer paid.
using System;
using System.Collections.Generic;

public class StoreProduct {
	public string price;
}

public static class Store {
	static readonly Dictionary<string, string> prices = new Dictionary<string, string> {
		{ "add_coin_10000", "$0.99" },
		{ "add_coin_75000", "$4.99" },
		{ "add_coin_200000", "$9.99" },
		{ "add_coin_500000", "$19.99" },
	};
	static bool answerPaid;
	static bool isConnected;

	public static void Connect(Action onConnected) {
		isConnected = true;
		onConnected();
	}

	public static StoreProduct GetProduct(string id) {
		if (!isConnected || !prices.ContainsKey(id)) return null;
		StoreProduct p = new StoreProduct();
		p.price = prices[id];
		return p;
	}

	public static void Purchase(string id, Action<string, bool> onAnswer) {
		onAnswer(id, answerPaid);
	}

	public static void AnswerPaidForTest(bool paid) { answerPaid = paid; }
}
