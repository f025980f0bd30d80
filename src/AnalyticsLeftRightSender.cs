using UnityEngine;

internal class AnalyticsLeftRightSender : MonoBehaviour
{
	void OnClick()
	{
		SendCurrent("Changed");
	}

	/// <summary>
	/// Reports the stored button side; a missing key reads as 1 and is sent as right.
	/// </summary>
	public static void SendCurrent(string action)
	{
		bool right = PlayerPrefs.GetInt(JumpActionOnRight.PrefsKey, 1) == 1;
		AnalyticsWrapper.SendEvent("Stats", "LeftRight" + action, right ? "right" : "left");
	}
}
