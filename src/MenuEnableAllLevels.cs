/*
 * Marks chapters 1 to 5 as bought and all ten levels of each as completed, using the same
 * PlayerPrefs keys that ChapterEnabler reads.
 */
using UnityEngine;

public class MenuEnableAllLevels : MonoBehaviour {

	void OnClick() {
		for(int chapter = 1; chapter <= 5; chapter++) {
			PlayerPrefs.SetInt(Chapter.ChapterPrefix + chapter.ToString(), 1);
			for(int level = 1; level <= 10; level++) {
				PlayerPrefs.SetInt(LevelHelper.FormatLevelCompleted(chapter, level), 1);
			}
		}
	}
}
