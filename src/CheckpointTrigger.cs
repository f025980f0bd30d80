/*
 * Saves and restores checkpoint progress through PlayerPrefs. On Awake, the checkpoint whose Id
 * matches the stored one restores the wool and coin counts, uses one potion and keeps its
 * CharacterSpawner enabled to place the player, provided a potion is left. All other checkpoints
 * disable their spawner. Touching a different checkpoint while alive stores its Id and the current
 * counts.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterSpawner))]
public class CheckpointTrigger : MonoBehaviour
{
	public static readonly string PrefsKeyCheckpoint = "Checkpoint";
	public static readonly string PrefsKeyWool = "Checkpoint-wool";
	public static readonly string PrefsKeyCoins = "Checkpoint-coins";
	public static readonly string PrefsKeyCoinsTotal = "Checkpoint-coinsTotal";

	public int Id = 1;

	/// <summary>
	/// Static, so the managers are looked up once, while m_woolMgr is null, and shared by every
	/// checkpoint.
	/// </summary>
	private static WoolManager m_woolMgr;
	private static CoinsManager m_coinMgr;


	void Awake()
	{
		if (m_woolMgr == null)
		{
			GameObject woolMgr = GameObject.Find("WoolManager");
			if (woolMgr == null)
			{
				Debug.LogError("WoolManager not found");
			}
			m_woolMgr = woolMgr.GetComponent<WoolManager>();

			GameObject coinsMgr = GameObject.Find("CoinsManager");
			if (coinsMgr == null)
			{
				Debug.LogError("CoinsManager not found");
			}
			m_coinMgr = coinsMgr.GetComponent<CoinsManager>();
		}

		// A missing key reads as 0, which matches no checkpoint unless one has Id 0.
		if (PlayerPrefs.GetInt(PrefsKeyCheckpoint, 0) != Id)
		{
			GetComponent<CharacterSpawner>().enabled = false;
			return;
		}

		// Restoring costs a potion. With none left, the spawner is disabled and the saved counts
		// are not loaded.
		if (ConsumablesCache.Pots <= 0)
		{
			GetComponent<CharacterSpawner>().enabled = false;
			return;
		}

		// wczytanie wyniku z checkpointu
		m_woolMgr.WoolCollected = PlayerPrefs.GetInt(PrefsKeyWool, 0);
		m_coinMgr.CoinsCollected = PlayerPrefs.GetInt(PrefsKeyCoins, 0);
		// The CoinsTotal setter stores this as a base, and coins spawned later are added on top of
		// it.
		m_coinMgr.CoinsTotal = PlayerPrefs.GetInt(PrefsKeyCoinsTotal, 0);

		AnalyticsWrapper.SendEvent("Stats", "PotionUsed", Application.loadedLevelName);

		ConsumablesCache.Pots--;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			// Re-entering the checkpoint that is already stored does not overwrite its counts.
			if (PlayerHealth.IsDead || (PlayerPrefs.GetInt(PrefsKeyCheckpoint, 0) == Id))
			{
				return;
			}

			SaveCheckpoint();
		}
	}

	void SaveCheckpoint()
	{
		PlayerPrefs.SetInt(PrefsKeyCheckpoint, Id);
		PlayerPrefs.SetInt(PrefsKeyWool, m_woolMgr.WoolCollected);
		PlayerPrefs.SetInt(PrefsKeyCoins, m_coinMgr.CoinsCollected);
		PlayerPrefs.SetInt(PrefsKeyCoinsTotal, m_coinMgr.CoinsTotal);

		Debug.Log(string.Format("Checkpoint set: {0} | wool: {1} | coins: {2}/{3}", Id, m_woolMgr.WoolCollected, m_coinMgr.CoinsCollected, m_coinMgr.CoinsTotal));
	}
}
