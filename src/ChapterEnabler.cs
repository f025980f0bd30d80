/*
 * Shows one of three state objects for a chapter. It shows off when the chapter is not bought,
 * done when all ten levels are completed, and on otherwise. It enables the chapter's MenuOpenOther
 * only when the chapter is available, and it runs on enable and after a purchase.
 */
using UnityEngine;

public class ChapterEnabler : MonoBehaviour {
	
	public GameObject on;
	public GameObject off;
	public GameObject chapterFSM;
	public GameObject done;
	public int chapterNo = 1;
	
	void OnEnable() {
		CheckBuyed();
	}
	
	public void CheckBuyed() {
		if(off != null) {
			off.SetActiveRecursively(false);
		}
		on.SetActiveRecursively(false);
		done.SetActiveRecursively(false);
		
		// Chapter 1 is always available, while other chapters need the prefix-plus-number key
		// equal to 1.
		bool isAvailable = chapterNo == 1 || 
						   PlayerPrefs.GetInt(Chapter.ChapterPrefix + chapterNo.ToString(), 0) == 1;
		if(isAvailable) {
			int completedLevels = 0;
			for(int level = 1; level <= 10; level++) {
				if(PlayerPrefs.GetInt(LevelHelper.FormatLevelCompleted(chapterNo, level), 0) == 1) {
					completedLevels++;
				}
			}
			
			// Levels 1 through 10 are counted, so with 9 completed it shows on, not done.
			if(completedLevels == 10) {
				done.SetActiveRecursively(true);
			} else {
				on.SetActiveRecursively(true);
			}
		} else {
			off.SetActiveRecursively(true);
		}
		
		chapterFSM.GetComponent<MenuOpenOther>().enabled = isAvailable;
	}
}
