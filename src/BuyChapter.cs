/*
 * Handles a purchase click for the chapter stored in Chapter.chapterNo, hiding the buy panel
 * first. If coins cover the price in ChapterPrice.Prices and wool covers the fixed sheep cost, it
 * deducts both, marks the chapter bought in PlayerPrefs and refreshes the matching ChapterEnabler.
 * If either balance falls short, it opens the get-coins menu instead.
 */
using UnityEngine;

public class BuyChapter : MonoBehaviour {

    public ChapterEnabler Chapter2;
    public ChapterEnabler Chapter3;
    public ChapterEnabler Chapter4;
    public ChapterEnabler Chapter5;
	
	private int priceSheep = 300;

	void OnClick() {
		Chapter.PanelChapterBuy.SetActiveRecursively(false);
		
		if(ConsumablesCache.Coins >= ChapterPrice.Prices[Chapter.chapterNo] && ConsumablesCache.Wool >= priceSheep) {
			ConsumablesCache.Coins -= ChapterPrice.Prices[Chapter.chapterNo];
			ConsumablesCache.Wool -= priceSheep;
			PlayerPrefs.SetInt(Chapter.ChapterPrefix + Chapter.chapterNo.ToString(), 1);

			// A chapter number outside 2 to 5 is still saved as bought, but no enabler is
			// refreshed.
			switch(Chapter.chapterNo) {
			case 2: Chapter2.CheckBuyed(); break;
			case 3: Chapter3.CheckBuyed(); break;
			case 4: Chapter4.CheckBuyed(); break;
			case 5: Chapter5.CheckBuyed(); break;
			}
		}
		else {
			gameObject.GetComponent<MenuOpenGetCoins>().OpenGetCoins();		
		}
	}
}
