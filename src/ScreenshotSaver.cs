/*
 * Saves a screenshot on click when the prefs flag under FpsEnabler.PrefsKey is 1, and otherwise
 * Awake deactivates the object. SaveScreenshot can also be called statically, and first
 * deactivates an optional object.
 */
using UnityEngine;
using System;

class ScreenshotSaver : MonoBehaviour {
	public GameObject CloseBeforeScreen;
	public FpsScript FPS;
	
	void Awake() {
		bool visible = PlayerPrefs.GetInt(FpsEnabler.PrefsKey, 0) == 1;
		gameObject.active = visible;
	}
	
	void OnClick() {
		SaveScreenshot(CloseBeforeScreen, FPS);
	}
	
	public static void SaveScreenshot(GameObject closeBefore = null, FpsScript fps = null) {
		if(closeBefore != null) {
			closeBefore.SetActiveRecursively(false);
		}
		var now = DateTime.Now;
		// With an FpsScript, the name is chapter-level plus positions to two decimals, for example
		// "2-5 x1.5 y3". Without one, it is the loaded scene name.
		string name = fps == null ? Application.loadedLevelName :
			string.Format("{0}-{1} x{2:0.##} y{3:0.##}", 
						  LevelHelper.GetChapter(), LevelHelper.GetLevel(), fps.PosX, fps.PosY);
		// The file name begins with the local time as zero-padded year.month.day
		// hour.minute.second.
		string filename = string.Format("{0}.{1:00}.{2:00} {3:00}.{4:00}.{5:00} {6}.png", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, name);
		Debug.Log(filename);
		// A size multiplier of 1 captures at the screen's own resolution.
		Application.CaptureScreenshot(filename, 1);
	}
}
