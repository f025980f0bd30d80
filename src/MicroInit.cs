/*
 * Sets up in-app billing through GoogleIAB. It builds each MicroBuy's full product id from a
 * bundle namespace, initialises the plugin and hooks the billing events once per process. When
 * billing is reported as supported, it turns purchasing on, queries the inventory and consumes the
 * known products. A successful purchase becomes coins, potions or the HideAds flag through
 * ConsumablesCache, and is then consumed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MicroInit : MonoBehaviour
{
	public MicroBuy[] Items;
	public string IabPublicKey;
	public static bool HideAds;
	public static bool MicroOn=false;

	/// <summary>
	/// Prefix made of the RewardBundle string plus a dot; it is set once and shared by the static
	/// handlers.
	/// </summary>
	private static string bundleNamespace;

	/// <summary>
	/// Static, so only the first MicroInit to wake adds the event handlers; later instances and
	/// scene reloads add no duplicates.
	/// </summary>
	private static bool m_once=true;
	private static bool m_supported;

	private static Dictionary<string,int> bk;
	
	void Awake()
	{
		// Must run before the loop, which prepends bundleNamespace to each ItemId.
		GetBundle();
		foreach (MicroBuy item in Items)
			item.ItemFullId = bundleNamespace + item.ItemId;
		if (!GoogleIAB.inited)
		{
			GoogleIAB.init(IabPublicKey);	
		}

		if (m_once)
		{
			GoogleIABManager.billingSupportedEvent += BillingSupported;
			GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
			GoogleIABManager.purchaseSucceededEvent += PurchaseSuccess;
			GoogleIABManager.purchaseFailedEvent += PurchaseFail;
			GoogleIABManager.consumePurchaseSucceededEvent+=GoogleIABManager_consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent+=GoogleIABManager_consumePurchaseFailedEvent;
			m_once=false;
		}
	}

	void Start()
	{

	}

	public static void BillingSupported()
	{
		Debug.Log("dupa supported");
		GoogleIAB.enableLogging(true);
		m_supported = true;
		MicroOn=true;
		GoogleIAB.queryInventory(new string[]{bundleNamespace+"coins.900a",bundleNamespace+"coins.2700a",bundleNamespace+"coins.4500a",bundleNamespace+"coins.9000a",bundleNamespace+"ads"});

		GoogleIAB.consumeProduct(bundleNamespace+"coins.900a");
		GoogleIAB.consumeProduct(bundleNamespace+"coins.2700a");
		GoogleIAB.consumeProduct(bundleNamespace+"coins.4500a");
		GoogleIAB.consumeProduct(bundleNamespace+"coins.9000a");
		GoogleIAB.consumeProduct(bundleNamespace+"ads");
	}
	
	public static void BillingNotSupported( string msg )
	{
		Debug.LogError(msg);
		m_supported = false;
		MicroOn=false;
	}
	
	public static void PurchaseSuccess( GooglePurchase purchase )
	{
		// The goods are credited before the purchase is consumed.
		AddItem(purchase.productId);
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	
	public static void PurchaseFail (string productId)
	{
		Debug.LogError("Purchase Failed: "+productId);
	}

	public static void UpdateSuccess()
	{
	}

	void GoogleIABManager_consumePurchaseFailedEvent (string obj)
	{
		Debug.Log("DUPA consume failed: "+obj);
	}

	void GoogleIABManager_consumePurchaseSucceededEvent (GooglePurchase obj)
	{
		Debug.Log("DUPA consume succeeded "+obj.productId);
	}
	
	void GetBundle()
	{
		if (bundleNamespace == null)
		{
			// Needs a scene object named "_Analytics" that carries a RewardBundle; the appended
			// dot makes ids read as namespace.sku.
			bundleNamespace = GameObject.Find("_Analytics").GetComponent<RewardBundle>().Bundle +".";
		}
	}
	
	static private void AddItem(string sku)
	{
		// Strips the namespace to get the bare sku, and an unknown sku matches no case and grants
		// nothing. For example, namespace plus "coins.2700a" becomes "coins.2700a", which adds
		// 2700 coins and 2 potions.
		string item = sku.Replace(bundleNamespace,string.Empty);
		
		Debug.Log("DUPA Additem: "+item);
		
		switch (item)
		{
		case "coins.900":
			AddCoins(900);
			AddPots(1);
			break;
		case "coins.2700":
			AddCoins(2700);
			AddPots(2);
			break;
		case "coins.4500":
			AddCoins(4500);
			AddPots(3);
			break;
		case "coins.9000":
			AddCoins(9000);
			AddPots(4);
			break;
		case "ads":
			HideAds=true;
			break;
		case "coins.900a":
			AddCoins(900);
			AddPots(1);
			break;
		case "coins.2700a":
			AddCoins(2700);
			AddPots(2);
			break;
		case "coins.4500a":
			AddCoins(4500);
			AddPots(3);
			break;
		case "coins.9000a":
			AddCoins(9000);
			AddPots(4);
			break;
		case "adsa":
			HideAds=true;
			break;
		}
	}

	static private void AddCoins(int n)
	{
		// Goes through the ConsumablesCache setter, so the new total is saved and OnCoinsChanged
		// fires.
		ConsumablesCache.Coins += n;
	}
		                            
	static private void AddPots(int n)
	{
		ConsumablesCache.Pots += n;
	}
}
