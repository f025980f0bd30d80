/*
 * Tracks the wool pickups in the level and how many were collected, showing the count on
 * LabelWool. At start it counts the active WoolPickups under "AllWool". WoolPickup calls AddWool
 * on each pickup, which plays Sound and refreshes the label.
 */
using UnityEngine;

[AddComponentMenu("qualaza/WoolManager")]
public class WoolManager : MonoBehaviour
{
	public UILabel LabelWool;
	public AudioSource Sound;

	private int m_woolInLevel;
	private int m_woolInLevelCollected;
	private int m_woolTotal;
	public int WoolInLevel
	{
		get {return m_woolInLevel;}
	}
	
	public int WoolCollected 
	{	
		get 
		{
			// Clamped, so the reported and shown count never exceeds the level total.
			if (m_woolInLevelCollected > m_woolInLevel)
			{
				return m_woolInLevel;
			}

			return m_woolInLevelCollected;
		}
		
		set
		{
			m_woolInLevelCollected = value;
			PrintWoolCollected();
		}
	}

	void Start ()
	{
		if (LabelWool == null)
		{
			Debug.LogError("LabelWool is null");
		}

		CountWool();
	}
	
	public void AddWool()
	{
		Sound.Play();
		m_woolInLevelCollected++;
		PrintWoolCollected();
	}

	private void PrintWoolCollected()
	{
		LabelWool.text = WoolCollected.ToString();
	}

	private void CountWool()
	{
		GameObject go = GameObject.Find("AllWool");
		if (go == null)
		{
			Debug.LogError("AllWool not found");
		}

		GameObject player = GameObject.Find("CapsulePlayer");

		// Passing false skips inactive pickups, so WoolInLevel counts only those active at start.
		WoolPickup[] pickups = go.GetComponentsInChildren<WoolPickup>(false);
		m_woolInLevel = pickups.Length;
		PrintWoolCollected();

		foreach (WoolPickup wool in pickups)
		{
			if (wool.gameObject.active)
			{
				// Pickups at or left of the player's start are hidden but still counted in
				// WoolInLevel. The rest are switched off and on, which runs their components'
				// OnDisable and OnEnable.
				if (wool.transform.position.x<= player.transform.position.x)
				{
					wool.gameObject.active = false;
				}
				else
				{
					wool.gameObject.active = false;
					wool.gameObject.active = true;
				}
			}
		}
	}
}
