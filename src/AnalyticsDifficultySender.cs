/*
 * Reports the stored difficulty to analytics as "hard" or "casual", on click or when called with
 * another action such as "Loaded".
 */
using UnityEngine;

internal class AnalyticsDifficultySender : MonoBehaviour
{
	void OnClick()
	{
		SendCurrent("Changed");
	}

	public static void SendCurrent(string action)
	{
		bool hard = PlayerPrefs.GetInt(DifficultyChanger.PrefsKey, 0) == 1;
		AnalyticsWrapper.SendEvent("Stats", "Difficulty" + action, hard ? "hard" : "casual");
	}
}
