/*
 * Exercises the pause screen, tutorial popups, the shop, chapter and level choice, and menu
 * navigation. Each scene is built in code by Level, Shop, Menus and Levels, which keep the made
 * objects in fields for the asserts. The constructor resets static flags that would otherwise
 * carry over between tests, including a private static on TA_GetCoinsDisabler cleared by
 * reflection. Tests drive the host with taps, key presses, frames and seconds, then check active
 * states, time scale, saved prefs and the static coin, pot and wool caches. Lit and Shown read
 * which state children of a button are active.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Cat = ItemManager.Categories;
using It = ItemManager.Items;

/// <summary>J12 pause, J13 tutorial popups, J15 shop, J16 chapters, J17 level choice, J18 menu navigation.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Filled by the scene builders; each test reads only the fields its builder set.
	/// </summary>
	GameObject pause, jump, paused, back;
	GameObject shop, buy, panelBuy, yes, next, prev, shoesTab, miscTab, getCoins, coinsBack;
	GameObject main, play, chapters, background, buyPanel, buyChapter, levels;
	GameObject[] chapterButtons = new GameObject[4];
	GameObject[] levelButtons = new GameObject[10];
	ItemManager items;

	public MenuTests()
	{
		// Statics are reset for each test: menu back is on, no chapter is selected and the hero is
		// alive.
		MenuHwBack.On = true;
		MenuTarczeLevelEnabler.SelectedChapter = -1;
		PlayerHealth.IsDead = false;
		// Clears the private static m_exists, so a TA_GetCoinsDisabler from an earlier test does
		// not count.
		typeof(TA_GetCoinsDisabler).GetField("m_exists", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static GameObject Popup(string name, GameObject parent)
	{
		// A panel with alpha and scale tweens and a PopupFader, the set of parts that pause and
		// tutorial popups fade with.
		return Make(name, parent, typeof(UIPanel), typeof(TweenPanelAlpha), typeof(TweenScale), typeof(PopupFader));
	}

	// A level's HUD: pause button, HUD with the jump button's collider, "Panel Paused" hidden on start.
	void Level()
	{
		Make("anim_01", Make("CapsulePlayer"), typeof(Animation));
		pause = Make("Button Pause", null, typeof(ButtonPauseClick));
		GameObject hud = Make("HUD");
		OnPauseHudHide hide = hud.AddComponent<OnPauseHudHide>();
		hide.Pots = Make("Pots", hud);
		hide.Coins = Make("Coins", hud);
		hide.Wool = Make("Wool", hud);
		// The jump button has a collider so a press can reach it.
		jump = Make("Button Jump", hud, typeof(SphereCollider), typeof(ButtonJumpPress));
		// As ActionButtonEnableClickOnStart does on Start.
		pause.GetComponent<ButtonPauseClick>().On = true;
		jump.GetComponent<ButtonJumpPress>().On = true;
		paused = Popup("Panel Paused", null);
		// The paused panel hides itself on start, so the level begins unpaused.
		paused.AddComponent<HideOnStart>();
		back = Make("Button Back", paused, typeof(MenuToOpenOnLoadSetter));
		BackButton b = back.AddComponent<BackButton>();
		b.Fader = paused.GetComponent<PopupFader>();
		b.LevelToLoad = "MainMenu";
		// The back button's fader is the paused panel's, and it loads MainMenu.
		b.Clickable = true;
	}

	// The get-coins screen, hidden on start; its back button returns to the screen that opened it.
	void GetCoins(GameObject home)
	{
		getCoins = Make("GetCoins", null, typeof(HideOnStart));
		MenuOpenOther b = Add<MenuOpenOther>("Back", getCoins);
		// GetCoinsBack marks this as the get-coins back button, which returns to the screen that
		// opened get-coins.
		b.GetCoinsBack = true;
		b.ToOpen = home;
		coinsBack = b.gameObject;
	}

	void Shop()
	{
		GameObject home = Make("Main");
		shop = Make("Shop");
		// Hardware back in the shop reopens the main screen.
		shop.AddComponent<MenuHwBack>().ToOpen = home;
		GameObject panel = Make("Panel", Make("Anchor ikonki", shop));
		items = panel.AddComponent<ItemManager>();
		items.ItemPrice = Add<UILabel>("Price", panel);
		items.Hair = Make("hair", shop);
		items.Owned = Make("Owned", panel);
		buy = Make("Buy", panel, typeof(UIButton), typeof(BuyPanel));
		items.ButBuyParent = buy.GetComponent<UIButton>();
		items.ButBuy = Make("Label Buy", buy);
		items.ButSelect = Make("Label Select", buy);
		items.ArrowPrev = prev = Make("Prev", panel, typeof(PrevItem));
		items.ArrowNext = next = Make("Next", panel, typeof(NextItem));
		shoesTab = Make("Shoes", shop, typeof(SelectCategory));
		miscTab = Make("Misc", shop, typeof(SelectCategory));
		// Only the misc tab sets its category; the shoes tab keeps the default.
		miscTab.GetComponent<SelectCategory>().Category = Cat.MISC;
		panelBuy = Make("PanelBuy", shop);
		buy.GetComponent<BuyPanel>().PanelRef = panelBuy;
		yes = Make("Yes", panelBuy, typeof(BuyItem), typeof(CloseBuy));
		Make("No", panelBuy, typeof(CloseBuy));
		GetCoins(home);
		// The panel's MenuOpenGetCoins is what the shop uses to send a player without enough coins
		// to the get-coins screen.
		items.GetMoreCoinsRoot = panel.AddComponent<MenuOpenGetCoins>();
		items.GetMoreCoinsRoot.GetMoreCoins = getCoins;
	}

	// The main menu scene: Main (shown), Chapters and Levels (saved inactive), the get-coins screen.
	void Menus()
	{
		main = Make("Main", null, typeof(MenuToOpenOnLoadGo));
		play = Make("Play", main, typeof(MenuOpenOther));
		chapters = Make("Chapters", null, typeof(MenuHwBack), typeof(SyncEnabled));
		play.GetComponent<MenuOpenOther>().ToOpen = chapters;
		chapters.GetComponent<MenuHwBack>().ToOpen = main;
		chapters.GetComponent<SyncEnabled>().ToSync = background = Make("Background");
		buyPanel = Make("PanelChapterBuy", chapters, typeof(CloseChapterBuy));
		Make("Price", buyPanel, typeof(UILabel), typeof(ChapterPrice));
		buyChapter = Make("Buy", buyPanel, typeof(BuyChapter), typeof(MenuOpenGetCoins));
		Levels();
		for (int n = 1; n <= 3; n++)
		{
			// Chapter buttons use slots 1 to 3 of the array, and slot 0 stays empty.
			GameObject c = chapterButtons[n] = Make("Chapter" + n, chapters, typeof(MenuTarczeChapterSetter), typeof(Chapter), typeof(MenuOpenOther));
			c.GetComponent<MenuTarczeChapterSetter>().ChapterNum = n;
			Chapter ch = c.GetComponent<Chapter>();
			ch.chapterOnClick = n;
			// Each chapter's previous chapter is n - 1, the one whose ownership decides whether
			// this one can be bought.
			ch.ChapterPrev = n - 1;
			ch.PanelChapterBuyRef = buyPanel;
			c.GetComponent<MenuOpenOther>().ToOpen = levels;
			GameObject on = Make("on", c), off = Make("off", c), done = Make("done", c);
			// The enabler stands after the states, so a recursive activation has shown them before it picks one.
			ChapterEnabler en = Add<ChapterEnabler>("State", c);
			en.chapterNo = n;
			en.chapterFSM = c;
			en.on = on;
			en.off = off;
			en.done = done;
		}
		BuyChapter bc = buyChapter.GetComponent<BuyChapter>();
		// BuyChapter unlocks chapters 2 and 3 through their enablers.
		bc.Chapter2 = chapterButtons[2].GetComponentInChildren<ChapterEnabler>();
		bc.Chapter3 = chapterButtons[3].GetComponentInChildren<ChapterEnabler>();
		GetCoins(main);
		buyChapter.GetComponent<MenuOpenGetCoins>().GetMoreCoins = getCoins;
		// Chapters, Levels and the background are saved inactive, as the menu scene holds them.
		chapters.SetActiveRecursively(false);
		levels.SetActiveRecursively(false);
		background.active = false;
	}

	void Levels()
	{
		levels = Make("Levels", null, typeof(MenuTarczeLevelEnabler), typeof(MenuHwBack));
		levels.GetComponent<MenuHwBack>().ToOpen = chapters;
		MenuTarczeLevelEnabler t = levels.GetComponent<MenuTarczeLevelEnabler>();
		t.LevelButtonsParent = Add<UIAnchor>("Buttons", levels);
		t.PanelLoading = Make("Loading", levels);
		t.HelpsRoot = Make("HelpsMenu", levels);
		t.HowToPlay = Add<PopupCloser>("HowToPlay", t.HelpsRoot);
		for (int i = 1; i <= 5; i++)
		{
			GameObject ep = Make("Ep" + i, t.HelpsRoot);
			// Each help episode's CrossPrefabRef points to itself and is set on the enabler
			// through fields HelpsEp1 to HelpsEp5, looked up by name.
			ep.AddComponent<CrossPrefabRef>().StoredRef = ep;
			typeof(MenuTarczeLevelEnabler).GetField("HelpsEp" + i).SetValue(t, ep);
		}
		for (int i = 0; i < 10; i++)
		{
			// Ten level buttons with zero-based LevelNum, set on the enabler through fields eXp0
			// to eXp9, looked up by name.
			levelButtons[i] = Make("Level" + (i + 1), t.LevelButtonsParent.gameObject, typeof(LevelEnabler), typeof(GoToLevel));
			LevelEnabler e = levelButtons[i].GetComponent<LevelEnabler>();
			e.LevelNum = i;
			e.on = Add<HideOnEnable>("on", levelButtons[i]);
			e.off = Add<HideOnEnable>("off", levelButtons[i]);
			typeof(MenuTarczeLevelEnabler).GetField("eXp" + i).SetValue(t, e);
		}
	}

	static bool Lit(GameObject button, string child) { return button.transform.Find(child).gameObject.active; }

	/// <summary>
	/// Joins the names of active state children in the order on, off, done. So it gives "" when
	/// none is shown and "on,done" if two are.
	/// </summary>
	static string Shown(GameObject button) { return string.Join(",", new[] { "on", "off", "done" }.Where(s => Lit(button, s))); }

	[Fact]
	public void PauseTapOrEscapeOpensPausedPanelHidesHudAndBackLeavesOnceStill()
	{
		Host.AddScene("MainMenu", () => { });
		Load("Mapa_002", Level);
		Assert.False(paused.active);

		// Holding jump keeps JumpKeyDown set until the pause releases it.
		Host.Press(jump, true);
		Assert.True(PlayerJumping.JumpKeyDown);
		Host.Tap(pause);
		Host.Frame();
		// Pausing stops time, shows the panel and hides the HUD with its jump button.
		Assert.True(paused.active && back.active && Time.timeScale == 0f);
		Assert.False(jump.active || PlayerJumping.JumpKeyDown);

		// A back tap right after opening is ignored; only after 0.3 s does a second one load the
		// menu, with time running again.
		Host.Tap(back);
		Host.Frame();
		Assert.Equal("Mapa_002", Application.loadedLevelName);
		Host.Seconds(0.3f);
		Host.Tap(back);
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		Host.LoadScene("Mapa_002");
		Host.Frame();
		// In a fresh level, Escape pauses as the button does.
		Host.PressKey(KeyCode.Escape);
		Assert.True(paused.active && Time.timeScale == 0f);
		AssertNoExceptions();
	}

	[Fact]
	public void HelpTriggerPausesAndFadesItsPanelInCloserResumesAndItShowsOnce()
	{
		GameObject hero = null, panel = null, close = null, helps = null;
		Load("Mapa_002", () =>
		{
			hero = Make("CapsulePlayer", null, typeof(Rigidbody), typeof(CapsuleCollider));
			hero.tag = "Player";
			hero.rigidbody.useGravity = false;
			// Moving at 5 units a second without gravity, the hero reaches the trigger at x 2
			// within the first 0.3 s.
			hero.rigidbody.velocity = new Vector3(5f, 0f, 0f);
			GameObject trigger = Make("HelpJump", null, typeof(BoxCollider), typeof(PopupHelpTrigger));
			trigger.collider.isTrigger = true;
			trigger.transform.position = new Vector3(2f, 0f, 0f);
			helps = Make("Helps", null, typeof(MenuHowtoplayClose));
			helps.GetComponent<MenuHowtoplayClose>().Buttony = Make("Buttony");
			panel = Popup("PanelJump", helps);
			panel.AddComponent<PopupHelpSeenSaver>();
			close = Make("Close", panel, typeof(PopupCloser));
			panel.SetActiveRecursively(false);
			trigger.GetComponent<PopupHelpTrigger>().TutorPanel = panel.GetComponent<UIPanel>();
		});
		Host.Seconds(0.3f);
		Assert.True(Time.timeScale == 0f && panel.active && close.active && helps.active);
		// Seeing the panel is saved under "Tutor-" plus the panel's name.
		Assert.Equal(1, PlayerPrefs.GetInt("Tutor-PanelJump"));
		UIPanelAlpha alpha = panel.GetComponent<UIPanelAlpha>();
		// Alpha is part-way although time is stopped, so the fade runs regardless of time scale.
		Assert.InRange(alpha.alpha, 0.01f, 0.99f);
		Host.Seconds(0.3f);
		Assert.Equal(1f, alpha.alpha);

		// Closing resumes time at once, then fades out and hides the panel and the Helps root.
		Host.Tap(close);
		Assert.Equal(1f, Time.timeScale);
		Host.Seconds(0.4f);
		Assert.False(panel.active || helps.active);
		Assert.Equal(0f, alpha.alpha);

		// Passing the trigger again does not reopen the panel, since it is saved as seen.
		hero.transform.position = Vector3.zero;
		Host.Seconds(0.4f);
		Assert.True(Time.timeScale == 1f && !panel.active);
		AssertNoExceptions();
	}

	[Fact]
	public void ShopBrowsesBuysItemsAndPotionsTogglesMagnetAndSendsThePoorForCoins()
	{
		// The arrows never land on the magnet's slot; the shop reopens where it was left.
		PlayerPrefs.SetInt(ItemManager.CurrentCategoryKey, (int)Cat.MISC);
		PlayerPrefs.SetInt(ItemManager.CurrentItemKey, (int)It.MISC_2_MAGNET_SHEEP);
		// 7200 coins: the 3'200 magnet leaves 4000.
		ConsumablesCache.Coins = 7200;
		Load("MainMenu", Shop);
		Assert.Equal("3'200", items.ItemPrice.text);
		Host.Tap(buy);
		Assert.True(panelBuy.active);
		Host.Tap(yes);
		Assert.False(panelBuy.active);
		Assert.Equal(4000, ConsumablesCache.Coins);
		Assert.Equal(It.MISC_2_MAGNET_SHEEP, ItemManager.GetItemSelected(Cat.MISC));
		Assert.True(items.Owned.active && items.ButSelect.active && !items.ButBuy.active);
		// Tapping Buy on the owned, selected item deselects it, and a second tap selects it again.
		Host.Tap(buy);
		Assert.NotEqual(It.MISC_2_MAGNET_SHEEP, ItemManager.GetItemSelected(Cat.MISC));
		Host.Tap(buy);
		Assert.Equal(It.MISC_2_MAGNET_SHEEP, ItemManager.GetItemSelected(Cat.MISC));

		Host.Tap(shoesTab);
		// Shoes open at slot 0 priced 500 with no previous arrow; the next one costs 3'500.
		Assert.Equal("500", items.ItemPrice.text);
		Assert.False(prev.active);
		Host.Tap(next);
		Assert.Equal("3'500", items.ItemPrice.text);
		Host.Tap(prev);
		Host.Tap(buy);
		Host.Tap(yes);
		// Buying the 500 shoes takes 4000 to 3500.
		Assert.Equal(3500, ConsumablesCache.Coins);
		Assert.Equal(It.SHOES_0_LEATHER, ItemManager.GetItemSelected(Cat.SHOES));

		Host.Tap(miscTab);
		Assert.Equal("200", items.ItemPrice.text);
		// Two misc buys, 200 and then 800, bring 3500 to 2500 and leave 6 potions.
		Host.Tap(buy);
		Host.Tap(yes);
		Host.Tap(next);
		Host.Tap(buy);
		Host.Tap(yes);
		Assert.Equal(new[] { 6, 2500 }, new[] { ConsumablesCache.Pots, ConsumablesCache.Coins });
		// The next arrow is hidden because the following slot is the magnet's.
		Assert.False(next.active);

		// The 3'500 shoes cost more than the 2500 held, so confirming sends the player to get
		// coins and charges nothing.
		Host.Tap(shoesTab);
		Host.Tap(next);
		Host.Tap(buy);
		Host.Tap(yes);
		Assert.True(getCoins.active && !shop.active && ConsumablesCache.Coins == 2500);
		AssertNoExceptions();
	}

	[Fact]
	public void LockedChapterAfterAnOwnedOneIsBoughtForItsPriceAndWool()
	{
		ConsumablesCache.Coins = 5000;
		ConsumablesCache.Wool = 400;
		for (int l = 1; l <= 10; l++)
			PlayerPrefs.SetInt(LevelHelper.FormatLevelCompleted(1, l), 1);
		Load("MainMenu", Menus);
		Host.Tap(play);
		Assert.True(chapters.active && background.active && !buyPanel.active);
		// Chapter 1 shows done, and 2 and 3 are not owned.
		Assert.Equal(new[] { "done", "off", "off" }, new[] { Shown(chapterButtons[1]), Shown(chapterButtons[2]), Shown(chapterButtons[3]) });

		// Chapter 3 cannot be offered while chapter 2, its previous one, is not owned.
		Host.Tap(chapterButtons[3]);
		Assert.True(chapters.active && !buyPanel.active);
		Host.Tap(chapterButtons[2]);
		Assert.True(buyPanel.active);
		// Escape closes only the buy panel and leaves the chapters open.
		Host.PressKey(KeyCode.Escape);
		Assert.True(chapters.active && !buyPanel.active);
		Host.Tap(chapterButtons[2]);
		Host.Frame();
		Assert.Equal("3'500", buyPanel.GetComponentInChildren<UILabel>().text);

		Host.Tap(buyChapter);
		Assert.False(buyPanel.active);
		// 5000 - 3500 leaves 1500 coins, 400 - 300 leaves 100 wool, and chapter 2 is saved as
		// owned.
		Assert.Equal(new[] { 1500, 100, 1 }, new[] { ConsumablesCache.Coins, ConsumablesCache.Wool, PlayerPrefs.GetInt("chapter2") });
		Assert.Equal("on", Shown(chapterButtons[2]));
		Assert.True(chapterButtons[2].GetComponent<MenuOpenOther>().enabled && MenuHwBack.On);
		AssertNoExceptions();
	}

	[Fact]
	public void LevelButtonsUnlockWithCompletionAndLoadTheirScene()
	{
		Host.AddScene("Mapa_003", () => { });
		// Completing level 1 of chapter 1 unlocks the second button.
		PlayerPrefs.SetInt(LevelHelper.FormatLevelCompleted(1, 1), 1);
		Load("MainMenu", Menus);
		Host.Tap(play);
		Host.Tap(chapterButtons[1]);
		Host.Frame();
		Assert.True(levels.active && !chapters.active);
		// The flattened order is on of button 1, on of button 2, off of button 1, off of button 2:
		// button 1 unlocked and button 2 locked.
		Assert.Equal(new[] { true, false, false, true }, new[] { "on", "off" }.SelectMany(s => new[] { Lit(levelButtons[1], s), Lit(levelButtons[2], s) }));

		// A locked button loads nothing; the unlocked one loads its scene.
		Host.Tap(levelButtons[2]);
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Tap(levelButtons[1]);
		Host.Frame();
		Assert.Equal("Mapa_003", Application.loadedLevelName);
		AssertNoExceptions();
	}

	[Fact]
	public void MenusSwapOnTapsGoBackOnEscapeAndReturnFromLevelsAndGetCoins()
	{
		// Mapa_002 is built with the pause HUD from Level, so the paused panel's back button can
		// return to the menu.
		Host.AddScene("Mapa_002", Level);
		Load("MainMenu", Menus);
		Assert.False(getCoins.active);
		Host.Tap(play);
		Assert.True(chapters.active && background.active && !main.active);
		Host.PressKey(KeyCode.Escape);
		Assert.True(main.active && !chapters.active && !background.active);

		Host.LoadScene("Mapa_002");
		Host.Frame();
		Host.Tap(pause);
		Host.Seconds(0.4f);
		Host.Tap(back);
		Host.Frame();
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Back from a level reopens the chapters, and the saved menu-to-open key reads 0 again.
		Assert.True(chapters.active && !main.active && PlayerPrefs.GetInt(MenuToOpenOnLoadSetter.PrefsKey) == 0);

		// With no coins, buying chapter 2 sends the player to get coins without unlocking it.
		Host.Tap(chapterButtons[2]);
		Host.Tap(buyChapter);
		Assert.True(getCoins.active && !chapters.active && PlayerPrefs.GetInt("chapter2") == 0);
		Host.Tap(coinsBack);
		// Get-coins back returns to the chapters with the buy panel closed and clears the saved
		// return key.
		Assert.True(chapters.active && !getCoins.active && !buyPanel.active);
		Assert.Equal("", PlayerPrefs.GetString(MenuOpenGetCoins.PrefsKey));
		AssertNoExceptions();
	}

	[Fact]
	public void DropDownOpensAndClosesThroughItsTweensAgainAndAgain()
	{
		GameObject menu = null, arrow = null;
		HideOnEnable[] childs = new HideOnEnable[3];
		Load("MainMenu", () =>
		{
			menu = Make("DropDown");
			MenuDropDown dd = menu.AddComponent<MenuDropDown>();
			arrow = Make("Arrow", menu, typeof(TweenRotation), typeof(TweenAlpha));
			dd.ArrowRot = arrow.GetComponent<TweenRotation>();
			dd.ArrowRot.to = new Vector3(0f, 0f, 180f);
			dd.ArrowAlpha = arrow.GetComponent<TweenAlpha>();
			dd.ArrowRot.duration = dd.ArrowAlpha.duration = 0.2f;
			for (int i = 0; i < 3; i++)
			{
				childs[i] = Add<HideOnEnable>("Item" + i, menu);
				childs[i].Hidden = true;
				TweenPosition p = childs[i].gameObject.AddComponent<TweenPosition>();
				// Each item slides 50 further down than the one before and reports to the menu
				// when its tween ends. The third ends at -150 and the arrow turns to 180 over the
				// same 0.2 s.
				p.to = new Vector3(0f, -50f * (i + 1), 0f);
				p.eventReceiver = menu;
				p.callWhenFinished = "TweenEnd";
				p.duration = childs[i].gameObject.AddComponent<TweenAlpha>().duration = 0.2f;
			}
			dd.Childs = childs;
		});
		Assert.DoesNotContain(childs, c => c.gameObject.active);
		// Two rounds check that the menu can be opened and closed again after a full cycle.
		for (int round = 0; round < 2; round++)
		{
			Host.Tap(menu);
			Host.Seconds(0.2f);
			Assert.True(childs.All(c => c.gameObject.active));
			Assert.Equal(-150f, childs[2].transform.localPosition.y, 3);
			Assert.Equal(180f, arrow.transform.localEulerAngles.z, 1);

			Host.Tap(menu);
			Host.Seconds(0.2f);
			Assert.DoesNotContain(childs, c => c.gameObject.active);
			Assert.Equal(0f, childs[2].transform.localPosition.y, 3);
		}
		AssertNoExceptions();
	}

	[Fact]
	public void OwnershipIsOneBitPerItemInItsCategoryAndOnlyOwnedItemsSelect()
	{
		ItemManager.AddItemOwned(Cat.STICKS, It.STICK_3_FREEZE);
		ItemManager.AddItemOwned(Cat.STICKS, It.STICK_0_STUN);
		ItemManager.AddItemOwned(Cat.STICKS, It.STICK_3_FREEZE);
		// Stun is bit 0 and freeze bit 3, so 1 + 8 gives 9; adding freeze twice changes nothing.
		Assert.Equal(9, PlayerPrefs.GetInt("Stick"));
		Assert.True(ItemManager.IsItemOwned(Cat.STICKS, It.STICK_3_FREEZE));
		Assert.False(ItemManager.IsItemOwned(Cat.STICKS, It.STICK_1_CHUMB));
		Assert.False(ItemManager.IsAnyItemOwned(Cat.CAPS));
		// Selecting an item that is not owned leaves nothing selected.
		ItemManager.SelectItem(Cat.STICKS, It.STICK_1_CHUMB);
		Assert.Equal(It.NONE, ItemManager.GetItemSelected(Cat.STICKS));
		ItemManager.SelectItem(Cat.STICKS, It.STICK_3_FREEZE);
		Assert.Equal(It.STICK_3_FREEZE, ItemManager.GetItemSelected(Cat.STICKS));
	}

	[Theory]
	[InlineData(0, 4, "4'000", true, false)] // the category's last slot
	[InlineData(1, 3, "2'500", true, false)] // the next slot is not available
	[InlineData(2, 2, "3'500", true, true)]
	[InlineData(3, 1, "800", true, false)] // the magnet's slot is closed to the arrows
	[InlineData(9, 7, "500", false, true)] // a saved place out of range starts at shoes 0
	public void ShopReopensAtTheSavedItemWithArrowsOnlyTowardsAvailableSlots(int category, int item, string price, bool prevShown, bool nextShown)
	{
		PlayerPrefs.SetInt(ItemManager.CurrentCategoryKey, category);
		PlayerPrefs.SetInt(ItemManager.CurrentItemKey, item);
		Load("MainMenu", Shop);
		Assert.Equal(price, items.ItemPrice.text);
		Assert.Equal(new[] { prevShown, nextShown }, new[] { prev.active, next.active });
		// Next moves one slot only when the arrow is shown; otherwise the current item stays.
		int at = items.CurrentItem;
		Host.Tap(next);
		Assert.Equal(nextShown ? at + 1 : at, items.CurrentItem);
	}

	[Fact]
	public void ChapterIsDoneOnlyWhenOwnedWithAllTenOfItsLevelsCompleted()
	{
		for (int l = 1; l <= 10; l++)
		{
			// Chapter 1 lacks its tenth level, chapter 2 is owned and complete, and chapter 3 is
			// complete but not owned.
			PlayerPrefs.SetInt(LevelHelper.FormatLevelCompleted(1, l), l < 10 ? 1 : 0);
			PlayerPrefs.SetInt(LevelHelper.FormatLevelCompleted(2, l), 1);
			PlayerPrefs.SetInt(LevelHelper.FormatLevelCompleted(3, l), 1);
		}
		PlayerPrefs.SetInt("chapter2", 1);
		Load("MainMenu", Menus);
		Host.Tap(play);
		Assert.Equal(new[] { "on", "done", "off" }, new[] { Shown(chapterButtons[1]), Shown(chapterButtons[2]), Shown(chapterButtons[3]) });
		// A chapter that is not owned does not open the level list.
		Assert.False(chapterButtons[3].GetComponent<MenuOpenOther>().enabled);
	}

	[Theory]
	[InlineData(1, 0, "Mapa_002")]
	[InlineData(1, 9, "Mapa_011")]
	[InlineData(2, 0, "Mapa_2-1")]
	[InlineData(4, 2, "Mapa_5-3")]
	[InlineData(5, 9, "Mapa_4-10")]
	public void LevelButtonLoadsTheSceneWhoseCompletionUnlocksTheNextButton(int chapter, int button, string scene)
	{
		Load("MainMenu", Menus);
		// SelectedChapter is set directly, and activating the levels makes each button pick its
		// scene.
		MenuTarczeLevelEnabler.SelectedChapter = chapter;
		levels.SetActiveRecursively(true);
		Assert.Equal(scene, levelButtons[button].GetComponent<GoToLevel>().LevelToLoad);
		// The scene names do not follow the chapter numbers directly: chapter 1 starts at
		// Mapa_002, and chapters 4 and 5 use each other's numbers. Loading the scene must still
		// give back that chapter and button + 1.
		Load(scene, () => { });
		Assert.Equal(chapter, LevelHelper.GetChapter());
		Assert.Equal(button + 1, LevelHelper.GetLevel());
	}
}
