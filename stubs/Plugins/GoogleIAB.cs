// Stand-in for the Prime31 Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase):
// nothing is paid. Every answer comes on a later frame, from a hidden GoogleIABManager's Update: init answers
// billingSupportedEvent, purchaseProduct answers purchaseFailedEvent, consumeProduct of what is not owned
// answers consumePurchaseFailedEvent. Only a test's own GoogleIAB.TestPay makes it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>One call the game made (Requests) or one event the store sent (Answers).</summary>
	public sealed class Record
	{
		/// <summary>The GoogleIAB method called, or the GoogleIABManager event sent.</summary>
		public readonly string Name;
		/// <summary>Its arguments as text: the skus, the key or the flag; for an event its sku (none for billingSupportedEvent).</summary>
		public readonly string[] Args;
		/// <summary>Time.frameCount when it happened.</summary>
		public readonly int Frame;

		internal Record(string name, string[] args)
		{
			Name = name;
			Args = args;
			Frame = Time.frameCount;
		}

		public override string ToString()
		{
			return Name + "(" + string.Join(", ", Args) + ") @" + Frame;
		}
	}

	/// <summary>Test hook: every call the game made (init, enableLogging, queryInventory, purchaseProduct, consumeProduct).</summary>
	public static readonly List<Record> Requests = new List<Record>();

	/// <summary>Test hook: every event sent to the game, in the order and on the frame it was sent.</summary>
	public static readonly List<Record> Answers = new List<Record>();

	// Skus the test paid for and the game has not consumed yet.
	private static readonly HashSet<string> s_owned = new HashSet<string>();

	public static bool inited { get; private set; }

	public static void init(string publicKey)
	{
		Requests.Add(new Record("init", new string[] { publicKey }));
		inited = true;
		GoogleIABManager.Queue("billingSupportedEvent", null, null);
	}

	public static void enableLogging(bool shouldEnable)
	{
		Requests.Add(new Record("enableLogging", new string[] { shouldEnable.ToString() }));
	}

	/// <summary>Recorded only: the game listens to no inventory event.</summary>
	public static void queryInventory(string[] skus)
	{
		Requests.Add(new Record("queryInventory", skus == null ? new string[0] : (string[])skus.Clone()));
	}

	/// <summary>Nothing is paid: answers purchaseFailedEvent with the sku on a later frame.</summary>
	public static void purchaseProduct(string sku)
	{
		Requests.Add(new Record("purchaseProduct", new string[] { sku }));
		GoogleIABManager.Queue("purchaseFailedEvent", sku, null);
	}

	/// <summary>Answers consumePurchaseSucceededEvent for an owned sku (no longer owned then), otherwise consumePurchaseFailedEvent with the sku.</summary>
	public static void consumeProduct(string sku)
	{
		Requests.Add(new Record("consumeProduct", new string[] { sku }));
		if (sku != null && s_owned.Remove(sku))
		{
			GoogleIABManager.Queue("consumePurchaseSucceededEvent", sku, new GooglePurchase(sku));
		}
		else
		{
			GoogleIABManager.Queue("consumePurchaseFailedEvent", sku, null);
		}
	}

	/// <summary>
	/// Test hook: the store answers paid for this sku. A purchaseFailedEvent for it that is still waiting
	/// becomes a purchaseSucceededEvent; otherwise one is queued. Either way it comes on a later frame, and
	/// the sku is owned until consumed.
	/// </summary>
	public static void TestPay(string sku)
	{
		s_owned.Add(sku);
		if (!GoogleIABManager.ReplaceFailure(sku, new GooglePurchase(sku)))
		{
			GoogleIABManager.Queue("purchaseSucceededEvent", sku, new GooglePurchase(sku));
		}
	}

	/// <summary>Test hook: forgets calls, answers still waiting, owned skus and inited; the game's event subscribers stay.</summary>
	public static void TestReset()
	{
		Requests.Clear();
		Answers.Clear();
		s_owned.Clear();
		inited = false;
		GoogleIABManager.ClearQueue();
	}
}

public class GooglePurchase
{
	public string productId { get; private set; }

	internal GooglePurchase(string productId)
	{
		this.productId = productId;
	}
}

/// <summary>
/// Holds the events the game subscribes to. One is made on demand on a hidden object kept with
/// DontDestroyOnLoad; its Update sends the answers queued before this frame.
/// </summary>
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	/// <summary>Never sent: billing is always supported here.</summary>
#pragma warning disable CS0067 // the game subscribes; nothing here ever sends it
	public static event Action<string> billingNotSupportedEvent;
#pragma warning restore CS0067
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	private sealed class Pending
	{
		public string EventName;
		public string Sku;
		public GooglePurchase Purchase;
		public int Frame;
	}

	// Answers not sent yet; they go with this object if the host clears the scene.
	private readonly List<Pending> m_pending = new List<Pending>();
	private static GoogleIABManager s_instance;

	internal static void Queue(string eventName, string sku, GooglePurchase purchase)
	{
		if (s_instance == null)
		{
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			s_instance = go.AddComponent<GoogleIABManager>();
		}
		Pending pending = new Pending();
		pending.EventName = eventName;
		pending.Sku = sku;
		pending.Purchase = purchase;
		pending.Frame = Time.frameCount;
		s_instance.m_pending.Add(pending);
	}

	internal static bool ReplaceFailure(string sku, GooglePurchase purchase)
	{
		if (s_instance == null)
		{
			return false;
		}
		foreach (Pending pending in s_instance.m_pending)
		{
			if (pending.EventName == "purchaseFailedEvent" && pending.Sku == sku)
			{
				pending.EventName = "purchaseSucceededEvent";
				pending.Purchase = purchase;
				return true;
			}
		}
		return false;
	}

	internal static void ClearQueue()
	{
		if (s_instance != null)
		{
			s_instance.m_pending.Clear();
		}
	}

	void Update()
	{
		// Only answers queued on an earlier frame; each leaves the queue before it is sent, so a
		// handler that throws or queues more does not get it twice.
		while (m_pending.Count > 0 && m_pending[0].Frame < Time.frameCount)
		{
			Pending pending = m_pending[0];
			m_pending.RemoveAt(0);
			Send(pending);
		}
	}

	private static void Send(Pending pending)
	{
		GoogleIAB.Answers.Add(new GoogleIAB.Record(pending.EventName,
			pending.Sku == null ? new string[0] : new string[] { pending.Sku }));
		switch (pending.EventName)
		{
		case "billingSupportedEvent":
			if (billingSupportedEvent != null) billingSupportedEvent();
			break;
		case "purchaseSucceededEvent":
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(pending.Purchase);
			break;
		case "purchaseFailedEvent":
			if (purchaseFailedEvent != null) purchaseFailedEvent(pending.Sku);
			break;
		case "consumePurchaseSucceededEvent":
			if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(pending.Purchase);
			break;
		case "consumePurchaseFailedEvent":
			if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(pending.Sku);
			break;
		}
	}
}
