/*
 * Drives app-level scenes through the GameTest host. Each test builds a scene with Load and a
 * setup callback, then feeds keys, taps and elapsed time through Host. It then checks object
 * activity, label text, PlayerPrefs values, the loaded scene name and the URLs the host was asked
 * to open. PlayerPrefs and static counters such as ConsumablesCache carry across loads within one
 * test, and the HUD and trade-show tests rely on that.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>J19 quit, J23 HUD counters, J30 trade-show edition, J31 level test run, J33 website.</summary>
public class AppTests : GameTest
{
	[Fact]
	public void QuitDialogOpensOnEscapeQuitsOnYesAndHidesOnClose()
	{
		// These locals are filled inside the Load callback, so they are declared before it and
		// stay null until the scene has loaded.
		GameObject panel = null, yes = null, close = null;
		Load("MainMenu", () =>
		{
			panel = Make("PanelQuit");
			yes = Make("Yes", panel, typeof(QuitYes));
			close = Make("Close", panel, typeof(QuitClose));
			// QuitPanel is given the panel through PanelRef, and the panel starts hidden once the
			// scene has started.
			Make("QuitButton").AddComponent<QuitPanel>().PanelRef = panel;
		});
		Assert.False(panel.active);

		// Escape alone opens the dialog with its Yes button but does not quit. Quitting waits for
		// the Yes tap.
		Host.PressKey(KeyCode.Escape);
		Assert.True(panel.active && yes.active);
		Assert.False(Host.Quitted);

		Host.Tap(close);
		Assert.False(panel.active || yes.active);

		// Holding Escape down and stepping one frame must also reopen the dialog before Yes can be
		// tapped.
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Host.Tap(yes);
		Assert.True(Host.Quitted);
		AssertNoExceptions();
	}

	[Fact]
	public void HudLabelsFollowEveryChangeWithThousandsMarks()
	{
		UILabel gold = null, wool = null, pots = null;
		// TotalGold is seeded before the load, so the gold label's first text is the stored 1500
		// with its thousands mark.
		PlayerPrefs.SetInt("TotalGold", 1500);
		Load("Mapa_002", () =>
		{
			Make("_Shared", null, typeof(ConsumablesCache));
			gold = Make("Gold", null, typeof(UILabel), typeof(GoldLabelGetter)).GetComponent<UILabel>();
			wool = Make("Wool", null, typeof(UILabel), typeof(WoolLabelGetter)).GetComponent<UILabel>();
			pots = Make("Potions", null, typeof(UILabel), typeof(GetCheckpointPotions)).GetComponent<UILabel>();
		});
		Assert.Equal(new[] { "1'500", "0", "0" }, new[] { gold.text, wool.text, pots.text });

		// The 1500 read from prefs plus 1234567 gives 1236067. Setting the counters both refreshes
		// every label and writes the gold total back to TotalGold.
		ConsumablesCache.Coins += 1234567;
		ConsumablesCache.Wool = 999;
		ConsumablesCache.Pots = 12000;
		Assert.Equal(new[] { "1'236'067", "999", "12'000" }, new[] { gold.text, wool.text, pots.text });
		Assert.Equal(1236067, PlayerPrefs.GetInt("TotalGold"));

		Load("Outro", () => { }); // a scene with no cache of its own: the gone labels no longer follow
		// Every counter is changed after the labels' scene is gone, and they must keep their last
		// text.
		ConsumablesCache.Coins = ConsumablesCache.Wool = ConsumablesCache.Pots = 5;
		Assert.Equal(new[] { "1'236'067", "999", "12'000" }, new[] { gold.text, wool.text, pots.text });
		AssertNoExceptions();
	}

	/// <summary>
	/// Values under 1000 get no mark, and a negative value keeps its sign ahead of the grouped
	/// digits.
	/// </summary>
	[Theory]
	[InlineData(0, "0")]
	[InlineData(100, "100")]
	[InlineData(1000, "1'000")]
	[InlineData(-1234567, "-1'234'567")]
	[InlineData(-123, "-123")]
	public void ThousandsMarksStandEveryThreeDigits(int value, string shown)
	{
		Assert.Equal(shown, StringHelper.FormatValue(value));
	}

	/// <summary>
	/// Mapa_0NN names give chapter 1, level NN minus one: 011 gives 10. Mapa_C-L names give chapter
	/// and level directly, except that 4 and 5 swap, so Mapa_4-2 is chapter 5 and Mapa_5-7 is
	/// chapter 4.
	/// </summary>
	[Theory]
	[InlineData("Mapa_002", 1, 1)]
	[InlineData("Mapa_011", 1, 10)]
	[InlineData("Mapa_2-1", 2, 1)]
	[InlineData("Mapa_3-10", 3, 10)]
	[InlineData("Mapa_4-2", 5, 2)]
	[InlineData("Mapa_5-7", 4, 7)]
	public void SceneNamesGiveChapterAndLevel(string scene, int chapter, int level)
	{
		Load(scene, () => { });
		Assert.Equal(chapter, LevelHelper.GetChapter());
		Assert.Equal(level, LevelHelper.GetLevel());
	}

	[Fact]
	public void TradeShowEditionUnlocksChaptersSetsOneLevelEachAndRemapsButtons()
	{
		// The first level is marked complete before the load so the test can see the edition clear
		// it.
		PlayerPrefs.SetInt("LevelCompleted-e1p1", 1);
		GoToLevel button = null;
		// Registering the trade-show scene with the host is what switches the edition on. The next
		// test leaves it out and sees nothing change.
		foreach (string scene in new[] { "DigitalDragons2013_dwa_levele_na_chapter", "Mapa_009", "MainMenu" })
			Host.AddScene(scene, () => { });
		Load("Menu", () =>
		{
			Make("Edition", null, typeof(DD2013_TwoLevelsPerChapter));
			button = Add<GoToLevel>("Button Play");
			button.LevelToLoad = "Mapa_003";
		});
		// All five chapters are unlocked under Chapter.ChapterPrefix, the first level's completion
		// is cleared, e4p5 is marked done and Stick is set to 4.
		for (int i = 1; i <= 5; i++)
			Assert.Equal(1, PlayerPrefs.GetInt(Chapter.ChapterPrefix + i));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelCompleted-e1p1"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted-e4p5"));
		Assert.Equal(4, PlayerPrefs.GetInt("Stick"));

		// The button, set to Mapa_003, loads Mapa_009 one frame after the tap.
		Host.Tap(button.gameObject);
		Host.Frame();
		Assert.Equal("Mapa_009", Application.loadedLevelName);
		AssertNoExceptions();
	}

	[Fact]
	public void WithoutTheTradeShowSceneNothingChanges()
	{
		PlayerPrefs.SetInt("LevelCompleted-e1p1", 1);
		Host.AddScene("Mapa_003", () => { });
		GoToLevel button = null;
		Load("Menu", () =>
		{
			Make("Edition", null, typeof(DD2013_TwoLevelsPerChapter));
			button = Add<GoToLevel>("Button Play");
			button.LevelToLoad = "Mapa_003";
		});
		// Without the trade-show scene, the stored completion and the button's target stay as they
		// were.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted-e1p1"));
		Host.Tap(button.gameObject);
		Host.Frame();
		Assert.Equal("Mapa_003", Application.loadedLevelName);
	}

	[Fact]
	public void LevelTestRunLoadsEveryLevelInTurn()
	{
		// A fresh TestLevels is read only for its m_levels list, so every level it will load is
		// registered.
		foreach (string level in new TestLevels().m_levels)
			Host.AddScene(level, () => { });
		// With Timer 1, MainMenu is loaded at once, and each later level follows once a further
		// second has passed: still MainMenu at 0.9 s, Mapa_002 by 1.1 s.
		Load("TestLevels", () => Add<TestLevels>("Tester").Timer = 1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Seconds(0.9f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("Mapa_002", Application.loadedLevelName);
		Host.Seconds(1.1f);
		Assert.Equal("Mapa_003", Application.loadedLevelName);
		// Sixty more seconds runs past the end of the list. The run stays on its last level,
		// Mapa_4-10, and logs Test ended exactly once.
		Host.Seconds(60);
		Assert.Equal("Mapa_4-10", Application.loadedLevelName);
		Assert.Single(Host.Logs, l => l.Value == "Test ended");
		AssertNoExceptions();
	}

	[Fact]
	public void WebsiteButtonOpensItsAddressWhileEnabled()
	{
		OpenWebsite site = null;
		Load("MainMenu", () => site = Add<OpenWebsite>("Website"));
		Host.Tap(site.gameObject);
		Assert.Equal(new List<string> { site.Path }, Host.OpenedUrls);

		// Once the component is disabled a tap opens nothing more, so the list still holds only
		// the first address.
		site.enabled = false;
		Host.Tap(site.gameObject);
		Assert.Single(Host.OpenedUrls);
	}
}
