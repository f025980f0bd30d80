/*
 * Opens the shared buy panel when a chapter button is released, if that chapter is not owned and
 * the previous chapter is. The first instance to run Awake stores its panel in the static
 * PanelChapterBuy, which BuyChapter and CloseChapterBuy also use. chapterNo records which chapter
 * the panel is for.
 */
using UnityEngine;

public class Chapter : MonoBehaviour {
    public int ChapterPrev;
    public GameObject PanelChapterBuyRef;
    public static GameObject PanelChapterBuy;

    public int chapterOnClick = 1;
    public static int chapterNo = 1;

    public static readonly string ChapterPrefix = "chapter";
    
    void Awake() {
        // Only the first Awake sets the static, and later instances keep that reference even if
        // their own differs.
        if(PanelChapterBuy == null) {
            if(PanelChapterBuyRef == null) {
                Debug.LogError("PanelChapterBuy not found");
            }
            PanelChapterBuy = PanelChapterBuyRef;
        }
    }

    void OnEnable() {
        if(PanelChapterBuy != null) {
            if(PanelChapterBuy.active) {
                PanelChapterBuy.SetActiveRecursively(false);
            }
        }
    }
	
	void OnPress (bool down) {
	    if(!down) {
			int chapter = PlayerPrefs.GetInt(ChapterPrefix + chapterOnClick.ToString(), 0);
			// A ChapterPrev of 1 counts as owned without a prefs lookup. For example, a
			// ChapterPrev of 3 requires the key "chapter3" to equal 1.
			int chapterBefore = ChapterPrev == 1 ? 1 : PlayerPrefs.GetInt(ChapterPrefix + ChapterPrev.ToString(), 0);
	        if(chapterBefore == 1 && chapter == 0) {
	            chapterNo = chapterOnClick;
	            PanelChapterBuy.SetActiveRecursively(true);
	        }
	    }
	}
}
