// Stand-in for the Unibill billing package: the virtual-currency ledger works and is kept in PlayerPrefs; purchases
// answer unpaid (no billing service here): GetPurchaseCount is 0 and initiatePurchase ends in onPurchaseFailed,
// unless a test's own call (TestMarkBought) has marked the item bought. The inventory, with its currency mappings
// (what a completed purchase credits), is what tests register.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public enum UnibillState {
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}

public enum PurchaseType {
	Consumable,
	NonConsumable,
	Subscription
}

public class PurchasableItem {
	public string Id;
	public string name;
	public PurchaseType PurchaseType;
	public string localizedTitle;
	public string localizedDescription;
	public string localizedPriceString;

	public PurchasableItem(string id, PurchaseType purchaseType) {
		Id = id;
		name = id;
		PurchaseType = purchaseType;
		localizedTitle = id;
		localizedDescription = "";
		localizedPriceString = "";
	}
}

public static class Unibiller {
	// The biller's memory lasts as long as the device's data: a new data folder (Engine.Reset) is a new install.
	static string session;
	static List<PurchasableItem> inventory;
	static Dictionary<string, int> purchases;
	static HashSet<string> paid;
	static Dictionary<string, KeyValuePair<string, decimal>> credits;
	static Action<UnibillState> billerReady;
	static Action<bool> transactionsRestored;
	static Action<PurchasableItem> purchaseCancelled;
	static Action<PurchasableItem> purchaseFailed;
	static Action<PurchasableItem> purchaseComplete;

	static void Fresh() {
		if (session == Application.persistentDataPath) {
			return;
		}
		session = Application.persistentDataPath;
		inventory = new List<PurchasableItem>();
		purchases = new Dictionary<string, int>();
		paid = new HashSet<string>();
		credits = new Dictionary<string, KeyValuePair<string, decimal>>();
		billerReady = null;
		transactionsRestored = null;
		purchaseCancelled = null;
		purchaseFailed = null;
		purchaseComplete = null;
	}

	public static event Action<UnibillState> onBillerReady {
		add { Fresh(); billerReady += value; }
		remove { Fresh(); billerReady -= value; }
	}

	public static event Action<bool> onTransactionsRestored {
		add { Fresh(); transactionsRestored += value; }
		remove { Fresh(); transactionsRestored -= value; }
	}

	public static event Action<PurchasableItem> onPurchaseCancelled {
		add { Fresh(); purchaseCancelled += value; }
		remove { Fresh(); purchaseCancelled -= value; }
	}

	public static event Action<PurchasableItem> onPurchaseFailed {
		add { Fresh(); purchaseFailed += value; }
		remove { Fresh(); purchaseFailed -= value; }
	}

	public static event Action<PurchasableItem> onPurchaseComplete {
		add { Fresh(); purchaseComplete += value; }
		remove { Fresh(); purchaseComplete -= value; }
	}

	public static void Initialise() {
		Fresh();
		if (billerReady != null) {
			billerReady(UnibillState.SUCCESS);
		}
	}

	public static PurchasableItem[] AllPurchasableItems {
		get { Fresh(); return inventory.ToArray(); }
	}

	static PurchasableItem Find(string id) {
		foreach (PurchasableItem item in inventory) {
			if (item.Id == id) {
				return item;
			}
		}
		return null;
	}

	// Ends in onPurchaseComplete only for an item a test has marked bought, after crediting the currency that the
	// item maps to; otherwise no payment is made and the purchase fails.
	public static void initiatePurchase(string id) {
		Fresh();
		PurchasableItem item = Find(id) ?? new PurchasableItem(id, PurchaseType.Consumable);
		if (paid.Contains(id)) {
			purchases[id] = GetPurchaseCount(id) + 1;
			KeyValuePair<string, decimal> credit;
			if (credits.TryGetValue(id, out credit)) {
				CreditBalance(credit.Key, credit.Value);
			}
			if (purchaseComplete != null) {
				purchaseComplete(item);
			}
		} else if (purchaseFailed != null) {
			purchaseFailed(item);
		}
	}

	// No store account to restore from.
	public static void restoreTransactions() {
		Fresh();
		if (transactionsRestored != null) {
			transactionsRestored(false);
		}
	}

	public static int GetPurchaseCount(string id) {
		Fresh();
		int count;
		return purchases.TryGetValue(id, out count) ? count : 0;
	}

	public static int GetPurchaseCount(PurchasableItem item) {
		return GetPurchaseCount(item.Id);
	}

	static string BalanceKey(string currency) {
		return "Unibiller.balance." + currency;
	}

	public static decimal GetCurrencyBalance(string currency) {
		string saved = PlayerPrefs.GetString(BalanceKey(currency), "0");
		return decimal.Parse(saved, CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currency, decimal amount) {
		PlayerPrefs.SetString(BalanceKey(currency), (GetCurrencyBalance(currency) + amount).ToString(CultureInfo.InvariantCulture));
	}

	// Takes the amount only when the balance covers it.
	public static bool DebitBalance(string currency, decimal amount) {
		decimal balance = GetCurrencyBalance(currency);
		if (balance < amount) {
			return false;
		}
		PlayerPrefs.SetString(BalanceKey(currency), (balance - amount).ToString(CultureInfo.InvariantCulture));
		return true;
	}

	// Test hook: adds an item to the biller's inventory.
	public static void TestAddItem(PurchasableItem item) {
		Fresh();
		inventory.Add(item);
	}

	// Test hook: a completed purchase of the item credits amount of the currency (an inventory currency mapping).
	public static void TestMapCurrency(string id, string currency, decimal amount) {
		Fresh();
		credits[id] = new KeyValuePair<string, decimal>(currency, amount);
	}

	// Test hook, and the only way to pay: the item counts one purchase now, and initiatePurchase of it completes.
	public static void TestMarkBought(string id) {
		Fresh();
		paid.Add(id);
		purchases[id] = GetPurchaseCount(id) + 1;
	}
}
