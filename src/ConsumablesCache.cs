/*
 * Keeps wool, coins and checkpoint potions as lazily loaded static counters backed by PlayerPrefs,
 * and raises a change event whenever a value is loaded, written or reset. Label components
 * subscribe to these events and read the properties back. Purchase and reward code writes through
 * the setters, which save at once.
 */
using UnityEngine;

public class ConsumablesCache : MonoBehaviour
{
	private static readonly string WoolPrefsKey ="TotalWool";
	private static readonly string CoinsPrefsKey ="TotalGold";
	private static readonly string PotsPrefsKey ="Checkpoint-potions";
	
	public static System.Action OnWoolChanged;
	public static System.Action OnCoinsChanged;
	public static System.Action OnPotsChanged;

	/// <summary>
	/// -1 means the value is not loaded yet; the first read fills it from PlayerPrefs, with 0 as
	/// the default.
	/// </summary>
	private static int m_wool=-1;
	private static int m_coins=-1;
	private static int m_pots=-1;
	
	void Awake()
	{
		// Drops handlers left over from an earlier scene before this scene's labels subscribe in
		// their Start.
		OnCoinsChanged = null;
		OnWoolChanged = null;
		OnPotsChanged = null;

		ForceRefresh();
	}

	public static void ForceRefresh()
	{
		// After this reset, any handler that reads a property makes it reload from PlayerPrefs.
		m_wool=-1;
		m_coins=-1;
		m_pots=-1;

		if(OnWoolChanged!=null)
			OnWoolChanged();
		if(OnCoinsChanged!=null)
			OnCoinsChanged();
		if(OnPotsChanged!=null)
			OnPotsChanged();
	}
	
	public static int Wool
	{
		get 
		{
			if (m_wool == -1)
			{
				m_wool = PlayerPrefs.GetInt(WoolPrefsKey, 0);
				if (OnWoolChanged != null)
					OnWoolChanged();
			}
			return m_wool;
		}
		set
		{
			// Comparing with the getter forces a load first, so an unchanged value neither saves
			// nor notifies. For example, Coins += 900 with 100 stored sets 1000, saves it and
			// raises OnCoinsChanged.
			if (value != Wool)
			{
				m_wool = value;
				PlayerPrefs.SetInt(WoolPrefsKey, m_wool);
				if (OnWoolChanged != null)
					OnWoolChanged();
			}
		}
	}

	public static int Coins
	{
		get 
		{
			if (m_coins == -1)
			{
				m_coins = PlayerPrefs.GetInt(CoinsPrefsKey, 0);
				if (OnCoinsChanged != null)
					OnCoinsChanged();
			}
			return m_coins;
		}
		set
		{
			if (value != Coins)
			{
				m_coins = value;
				PlayerPrefs.SetInt(CoinsPrefsKey, m_coins);
				if (OnCoinsChanged != null)
					OnCoinsChanged();
			}
		}
	}

	public static int Pots
	{
		get 
		{
			if (m_pots == -1)
			{
				m_pots = PlayerPrefs.GetInt(PotsPrefsKey, 0);
				if (OnPotsChanged != null)
					OnPotsChanged();
			}
			return m_pots;
		}
		set
		{
			if (value != Pots)
			{
				m_pots = value;
				PlayerPrefs.SetInt(PotsPrefsKey, m_pots);
				if (OnPotsChanged != null)
					OnPotsChanged();
			}
		}
	}
}
