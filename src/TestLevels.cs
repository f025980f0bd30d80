/*
 * Loads the listed scenes one after another, each for Timer seconds, starting at index StartLevel,
 * and logs an error and stops after the last. The object survives scene loads, so its index
 * carries across scenes.
 */
using UnityEngine;

public class TestLevels : MonoBehaviour
{
	public float Timer;
	public string[] m_levels = new string[]{
		"MainMenu",
		"Mapa_002",
		"Mapa_003",
		"Mapa_004",
		"Mapa_005",
		"Mapa_006",
		"Mapa_007",
		"Mapa_008",
		"Mapa_009",
		"Mapa_010",
		"Mapa_011",

		"Mapa_2-1",
		"Mapa_2-2",
		"Mapa_2-3",
		"Mapa_2-4",
		"Mapa_2-5",
		"Mapa_2-6",
		"Mapa_2-7",
		"Mapa_2-8",
		"Mapa_2-9",
		"Mapa_2-10",

		"Mapa_3-1",
		"Mapa_3-2",
		"Mapa_3-3",
		"Mapa_3-4",
		"Mapa_3-5",
		"Mapa_3-6",
		"Mapa_3-7",
		"Mapa_3-8",
		"Mapa_3-9",
		"Mapa_3-10",

		"Mapa_5-1",
		"Mapa_5-2",
		"Mapa_5-3",
		"Mapa_5-4",
		"Mapa_5-5",
		"Mapa_5-6",
		"Mapa_5-7",
		"Mapa_5-8",
		"Mapa_5-9",
		"Mapa_5-10",


		"Mapa_4-1",
		"Mapa_4-2",
		"Mapa_4-3",
		"Mapa_4-4",
		"Mapa_4-5",
		"Mapa_4-6",
		"Mapa_4-7",
		"Mapa_4-8",
		"Mapa_4-9",
		"Mapa_4-10"};

	public int StartLevel;

	private int m_currentLevel;

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		// NextLevel pre-increments, so starting one below makes StartLevel the first scene loaded;
		// StartLevel 0 loads "MainMenu".
		m_currentLevel = StartLevel-1;

		NextLevel();
	}

	// Update is called once per frame
	void Update ()
	{
		// Checked before the timer, so the last scene stays loaded and the component disables
		// itself.
		if (m_currentLevel == m_levels.Length-1)
		{
			Debug.LogError("Test ended");
			enabled = false;
			return;
		}

		if (Time.timeSinceLevelLoad >= Timer)
		{
			NextLevel();
		}
	
	}

	private void NextLevel()
	{
		// Reset before each load because timeSinceLevelLoad, which drives the switch, advances
		// with the time scale.
		Time.timeScale=1;
		Debug.Log(m_levels[++m_currentLevel]);
		Application.LoadLevel(m_levels[m_currentLevel]);
	}
}
