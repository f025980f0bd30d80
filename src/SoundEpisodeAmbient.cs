using UnityEngine;

public class SoundEpisodeAmbient : MonoBehaviour
{
	private const int Epizodes = 6;

	public GameObject Meadow;
	public GameObject City;
	public GameObject Cave;

	// Use this for initialization
	void Start ()
	{
		GameObject[] ambds = new GameObject[Epizodes];
		ambds[0] = null;
		ambds[1] = Meadow;
		ambds[2] = Meadow;
		ambds[3] = City;
		ambds[4] = Meadow;
		ambds[5] = Cave;

		int chapter = LevelHelper.GetChapter();

		for (int i=0; i < ambds.Length; i++)
		{
			if (ambds[i] != null && chapter != i)
			{
				ambds[i].active = false;
			}
		}

		ambds[chapter].active = true;
	}
}
