/*
 * Tracks coins for the level and the HUD. Pickups add to CoinsCollected, and the label shows the
 * shop balance plus those pickups. SpawnItems throws coin, gem and crown prefabs out of a monster
 * and counts how many of each it spawned. CoinsTotal values all spawned items plus a total loaded
 * from a checkpoint.
 */
using UnityEngine;
using System;

public class CoinsManager : MonoBehaviour 
{
	public UILabel LabelCoins;

	/// <summary>
	/// Coin, gem, crown
	/// </summary>
	public GameObject[] PrefabItems = new GameObject[3];

	public AudioSource Sound;

	public Transform RotationCoin;
	public Transform RotationGem;
	public Transform RotationCrown;
	
	public float Speed = 1;

	/// <summary>
	/// Per type: the number spawned and the value of one item, indexed 0 coin, 1 gem, 2 crown, the
	/// same as PrefabItems.
	/// </summary>
	private int[] m_total = new int[3];
	private int[] m_value = new int[3];

	/// <summary>
	/// Punkty zebrane w aktualnym levelu.
	/// </summary>
	private int m_coinsInLevelCollected = 0;
	public int CoinsCollected
	{
		get 
		{
			return m_coinsInLevelCollected;
		}
		set
		{
			m_coinsInLevelCollected = value;
			PrintCoinsCollected();
		}
	}

    /// <summary>
    /// Ilosc zebranych coinsow z najblizszego checkpointu + obecna liczba coinsow.
    /// </summary>
	public int CoinsTotal
    {
		get 
		{
			int v = 0;
			for (int i = 0; i < 3; i++)
			{
				// For example, 5 coins worth 1 and 2 gems worth 10, with 3 loaded, gives 5 + 20 +
				// 3 = 28.
				v += m_total[i] * m_value[i];
			}
			return v + m_totalLoaded;
		}
		set
		{
			m_totalLoaded = value;
		}
    }

	/// <summary>
	/// jak w sklepie
	/// </summary>
	public int CoinsAll
	{
		get 
		{
			// The shop balance read in Awake plus this level's pickups. The cache itself is not
			// changed here.
			return m_coinsAll + m_coinsInLevelCollected;
		}
	}

	private int m_totalLoaded = 0;
	private int m_coinsAll = 0;

	void Awake()
	{
		if (LabelCoins == null)
		{
			Debug.LogError("LabelCoins is null");
		}
        m_coinsAll = ConsumablesCache.Coins;
		PrintCoinsCollected();

		for (int i = 0; i < 3; i++)
		{
			if (PrefabItems[i] == null)
			{
				Debug.LogError("null in PrefabsItems");
			}
		}
	}
	
	public void AddCoins(int value)
	{
		// Zero or negative values are ignored, and no sound plays.
		if (value <= 0)
		{
			return;
		}

		Sound.Play();

		m_coinsInLevelCollected += value;
		PrintCoinsCollected();
	}

	///<summary>
	/// Tworzy i wyrzuca określoną ilość obiektów - monety, gemy i korone. Następnie nadaje obiektom określoną siłę.
	///</summary>
    public void SpawnItems(int numCoins, int numGems, int numCrowns, Transform monster, float angleMod, float speedMultiplier)
	{
		GameObject item = null;
		int[] counts = new int[] { numCoins, numGems, numCrowns };
		// A rotation of angleMod degrees about the z axis tilts every throw direction.
		Quaternion q = Quaternion.AngleAxis(angleMod, Vector3.forward);

		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < counts[i]; j++)
			{
				item = (GameObject)Instantiate(PrefabItems[i]);
				item.transform.parent = transform;
				item.transform.position = monster.transform.position;

				// The direction is (1, 1.4 to 2.4, 0) normalised, pointing up and right before
				// rotation. The impulse strength is Speed × speedMultiplier × a random 0.6 to 1.4.
				Vector3 vfrc = new Vector3(1, 1.4f + UnityEngine.Random.Range(0, 1f), 0).normalized;
				item.GetComponentInChildren<Rigidbody>().AddForce(q * vfrc * (Speed * speedMultiplier * UnityEngine.Random.Range(0.6f, 1.4f)), ForceMode.Impulse);

				if (m_value[i] == 0) // dla jednego typu coina zapisaj wartosc
				{
					m_value[i] = item.GetComponentInChildren<CoinsPickup>().ValueInCoins;
				}
				m_total[i]++;
			}
		}
	}

    private void PrintCoinsCollected()
    {
		LabelCoins.text = StringHelper.FormatValue(CoinsAll);
    }
}
