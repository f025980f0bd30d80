/*
 * Keeps only the current chapter's ambient object active. Slot i of the table belongs to chapter
 * i, Meadow fills several slots and slot 0 is empty.
 */
using UnityEngine;

public class SoundEpisodeAmbient : MonoBehaviour
{
	private const int Episodes = 6;

	public GameObject Meadow;
	public GameObject City;
	public GameObject Cave;

	// Use this for initialization
	void Start ()
	{
		// Because one object fills several slots, the loop may switch off the current chapter's
		// object too, and the last line turns it back on. For chapter 2, slot 1 disables Meadow,
		// and then ambients[2], which is also Meadow, re-enables it.
		GameObject[] ambients = new GameObject[Episodes];
		ambients[0] = null;
		ambients[1] = Meadow;
		ambients[2] = Meadow;
		ambients[3] = City;
		ambients[4] = Meadow;
		ambients[5] = Cave;

		int chapter = LevelHelper.GetChapter();

		for (int i=0; i < ambients.Length; i++)
		{
			if (ambients[i] != null && chapter != i)
			{
				ambients[i].active = false;
			}
		}

		ambients[chapter].active = true;
	}
}
