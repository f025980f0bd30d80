using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>J24 buy coins, J28 analytics, J29 time limit and update check, and the rules they rest on.</summary>
public class ServicesTests : GameTest, IDisposable
{
	/// <summary>
	/// Prefix of every store id: a pack whose ItemId is "coins.2700a" is sold as
	/// "com.example.sheep.coins.2700a", with RewardBundle carrying the prefix.
	/// </summary>
	const string Bundle = "com.example.sheep";

	public ServicesTests()
	{
		ResetStatics();
		MicroInit.MicroOn = MicroInit.HideAds = false;
		// bundleNamespace is cleared so that a value left by an earlier test cannot reach this
		// one.
		SetStatic(typeof(MicroInit), "bundleNamespace", null);
	}

	// Process-wide caches the game keeps; cleared after each test too, so no other test sees ours.
	public void Dispose() { ResetStatics(); }

	static void ResetStatics()
	{
		// The disabler's field is reset to null and the session manager's to false, so each test
		// starts without their earlier results.
		SetStatic(typeof(TA_GetCoinsDisabler), "m_exists", null);
		SetStatic(typeof(AnalyticsSessionManager), "m_exists", false);
	}

	static void SetStatic(Type type, string field, object value)
	{
		// GetField returns null for a name that no longer matches, so SetValue then throws and
		// every test in the class fails when it is constructed.
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	static void Analytics()
	{
		// Every scene here builds this object first, so the bundle prefix and the tracking id are
		// present before the other components use them.
		GameObject go = Make("_Analytics", null, typeof(RewardBundle), typeof(AnalyticsSessionManager));
		go.GetComponent<RewardBundle>().Bundle = Bundle;
		go.GetComponent<AnalyticsSessionManager>().TrackingId = "UA-42-1";
	}

	/// <summary>What the tracker got through one method: each call's first three arguments joined by "/".</summary>
	static List<string> Sent(string method)
	{
		// Single throws unless getTracker was called exactly once, so each use of Sent also checks
		// that only one tracker was made.
		AndroidJavaObject tracker = AndroidJavaObject.Calls.Single(c => c.Method == "getTracker").Result;
		// For example, sendEvent("Stats", "LanguageLoaded", "pl", …) becomes
		// "Stats/LanguageLoaded/pl", and any fourth argument is dropped.
		return AndroidJavaObject.Calls.Where(c => c.Target == tracker && c.Method == method)
			.Select(c => string.Join("/", c.Args.Take(3))).ToList();
	}

	static string[] Store(string name)
	{
		return GoogleIAB.Requests.Where(r => r.Name == name).Select(r => r.Args[0]).ToArray();
	}

	[Fact]
	public void CoinPackTapAsksTheStoreAndOnlyAPaidAnswerAddsCoinsAndPotions()
	{
		GameObject chapters = null, coins = null, chapter = null, buy = null, pack = null, back = null, more = null;
		Load("Menu", () =>
		{
			Analytics();
			chapters = Make("Panel Chapters");
			chapter = Make("Chapter2", chapters, typeof(Chapter));
			Chapter ch = chapter.GetComponent<Chapter>();
			ch.chapterOnClick = 2;
			ch.ChapterPrev = 1;
			ch.PanelChapterBuyRef = Make("Panel Buy", chapters);
			buy = Make("Buy", ch.PanelChapterBuyRef, typeof(BuyChapter), typeof(MenuOpenGetCoins));
			coins = Make("Panel Get Coins", null, typeof(MicroInit), typeof(TA_GetCoinsDisabler));
			buy.GetComponent<MenuOpenGetCoins>().GetMoreCoins = coins;
			pack = Make("Pack", coins, typeof(MicroBuy));
			pack.GetComponent<MicroBuy>().ItemId = "coins.2700a";
			coins.GetComponent<MicroInit>().Items = new[] { pack.GetComponent<MicroBuy>() };
			back = Make("Back", coins, typeof(MenuOpenOther));
			more = Make("More Coins", chapters, typeof(MenuOpenOther));
			back.GetComponent<MenuOpenOther>().ToOpen = chapters;
			more.GetComponent<MenuOpenOther>().ToOpen = coins;
			coins.GetComponent<TA_GetCoinsDisabler>().BackButton = back.GetComponent<MenuOpenOther>();
			// The panel starts inactive, so only the buy tap can open it.
			coins.SetActiveRecursively(false);
		});

		// Too few coins for a chapter open the get-coins screen; the store is set up there.
		Host.Tap(chapter);
		Host.Tap(buy);
		Assert.True(coins.active && !chapters.active);
		// One frame lets the store ask whether billing is supported, and MicroOn turns true on
		// that answer.
		Host.Frame();
		Assert.Equal("billingSupportedEvent", GoogleIAB.Answers[0].Name);
		Assert.True(MicroInit.MicroOn);

		string sku = Bundle + ".coins.2700a";
		Host.Tap(pack);
		Assert.Equal(new[] { sku }, Store("purchaseProduct"));
		// Without TestPay, the fake answers the purchase with a failure, so no coins are added.
		Host.Frame();
		Assert.Equal("purchaseFailedEvent", GoogleIAB.Answers.Last().Name);
		Assert.Equal(0, ConsumablesCache.Coins);

		GoogleIAB.TestPay(sku);
		// Two frames let both the purchase and its consumption be answered; pack 2700a gives 2700
		// coins and 2 potions.
		Host.Frames(2);
		Assert.Equal(new[] { 2700, 2 }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots });
		Assert.Equal("consumePurchaseSucceededEvent", GoogleIAB.Answers.Last().Name);

		// With the DisableGetCoins scene in the build the screen is skipped, or sends the player back at once.
		// The build is fixed for a run, so the scene lookup it caches is cleared with it.
		Host.Tap(back);
		Host.AddScene("DisableGetCoins", () => { });
		SetStatic(typeof(TA_GetCoinsDisabler), "m_exists", null);
		Host.Tap(chapter);
		Host.Tap(buy);
		Assert.True(chapters.active && !coins.active);
		Host.Tap(more);
		Assert.True(coins.active);
		// After one frame, the disabler sends the player back through its BackButton.
		Host.Frame();
		Assert.True(chapters.active && !coins.active);
		AssertNoExceptions();
	}

	/// <summary>
	/// Rows give the item suffix, coins, potions and whether ads are hidden. Ids with and without
	/// the "a" grant the same amounts, "ads" only hides ads, and an unknown pack grants nothing.
	/// </summary>
	[Theory]
	[InlineData("coins.900a", 900, 1, false)]
	[InlineData("coins.4500a", 4500, 3, false)]
	[InlineData("coins.9000a", 9000, 4, false)]
	[InlineData("coins.2700", 2700, 2, false)]
	[InlineData("ads", 0, 0, true)]
	[InlineData("coins.100a", 0, 0, false)]
	public void PaidPacksGiveTheirCoinsPotionsOrNoAds(string item, int gold, int pots, bool noAds)
	{
		Load("Menu", () =>
		{
			Analytics();
			// The store has no buttons here, so the paid answer from TestPay alone must grant the
			// pack.
			Add<MicroInit>("Store").Items = new MicroBuy[0];
		});
		GoogleIAB.TestPay(Bundle + "." + item);
		Host.Frame();
		Assert.Equal(new[] { gold, pots }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots });
		Assert.Equal(noAds, MicroInit.HideAds);
	}

	[Fact]
	public void AnalyticsSessionStartsOnceAndForwardsEventsViewsErrorsAndQuit()
	{
		PlayerPrefs.SetString(LanguageChanger.PrefsKey, "pl");
		// The stored difficulty of 1 is reported below as "hard".
		PlayerPrefs.SetInt(DifficultyChanger.PrefsKey, 1); // the button side is not set: a new install's right
		GameObject button = null;
		Action build = () =>
		{
			Analytics();
			Add<AnalyticsSceneSender>("SceneView");
			Add<AnalyticsMenuScreenSender>("Panel Main");
			AnalyticsEventSender sender = Add<AnalyticsEventSender>("Play");
			sender.EventCategory = "UI";
			sender.EventAction = "Click";
			sender.EventLabel = "this";
			sender.SendMode = AnalyticsEventSender.ESendMode.OnClicked;
			button = sender.gameObject;
		};
		// Both scenes use the same build, yet the Stats events appear once while views come from
		// both scenes, so the second session manager must not start a session again.
		Load("MainMenu", build);
		Host.AddScene("Mapa_002", build);
		Application.LoadLevel("Mapa_002");
		Host.Frames(2);

		Assert.Equal("UA-42-1", AndroidJavaObject.Calls.Single(c => c.Method == "getTracker").Args[0]);
		Assert.Equal(new[] { "Stats/LanguageLoaded/pl", "Stats/LeftRightLoaded/right", "Stats/DifficultyLoaded/hard" }, Sent("sendEvent"));
		Assert.Equal(new[] { "MainMenu", "Menu - Panel Main", "Mapa_002", "Menu - Panel Main" }, Sent("sendView"));

		Host.Tap(button);
		// Plain logs are not forwarded, but an error becomes an "Error" event with an empty label.
		Debug.Log("note");
		Debug.LogError("boom");
		Assert.Equal(new[] { "UI/Click/Play", "Error/boom/" }, Sent("sendEvent").Skip(3));

		// Quitting dispatches and closes once; the later error is not sent, so the count stays 5:
		// three Stats events, the click and "boom".
		Application.Quit();
		Debug.LogError("late");
		Assert.Single(AndroidJavaObject.Calls, c => c.Method == "dispatch");
		Assert.Single(Sent("close"));
		Assert.Equal(5, Sent("sendEvent").Count);
		AssertNoExceptions();
	}

	[Fact]
	public void SendHitTakesKeyValuePairsOnly()
	{
		AnalyticsWrapper.InitGA("UA-42-1");
		// An odd number of key/value arguments throws, and so does a null list; in both cases
		// nothing reaches the tracker.
		Assert.Throws<ArgumentException>(() => AnalyticsWrapper.SendHit("event", "ec", "Stats", "ea"));
		Assert.Throws<ArgumentException>(() => AnalyticsWrapper.SendHit("event", null));
		Assert.Empty(Sent("send"));

		AnalyticsWrapper.SendHit("appview", "cd", "Menu", "an", "Sheep");
		Assert.Single(Sent("send"));
		AndroidJavaObject.Record send = AndroidJavaObject.Calls.Single(c => c.Method == "send");
		Assert.Equal("appview", send.Args[0]);
		// Each pair becomes a put on the map passed as send's second argument, in call order.
		Assert.Equal(new[] { "cd=Menu", "an=Sheep" }, AndroidJavaObject.Calls
			.Where(c => c.Target == send.Args[1] && c.Method == "put").Select(c => c.Args[0] + "=" + c.Args[1]));
	}

	[Fact]
	public void TimeLimitQuitsPastItsDateAndAUserIdsRefusedUpdateCheckQuits()
	{
		// Each call resets the host and statics so that it acts as a fresh launch; the deadline is
		// 23:00 on the 31st of the given month.
		Func<int, int, string, DateTimeBlock> start = (year, month, user) =>
		{
			Host.Reset();
			ResetStatics();
			DateTimeBlock block = null;
			Load("Start", () =>
			{
				Analytics();
				block = Add<DateTimeBlock>("TimeLimit");
				block.Y = year;
				block.M = month;
				block.D = 31;
				block.H = 23;
				block.UserId = user;
			});
			return block;
		};

		start(1, 12, "");
		Host.Frames(5);
		Assert.False(Host.Quitted);
		Assert.Empty(WWW.Requests);

		// 31 April 2020, the 1st of May: past by year though not by day or hour of today.
		start(2020, 4, "");
		// The exit event is sent before the quit.
		Assert.Equal("Time limit/Exit/Time limit exceeded", Sent("sendEvent").Last());
		Assert.True(Host.Quitted);

		start(1, 12, "player-7");
		// The user id travels Base64-encoded from its UTF-8 bytes.
		Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("player-7")), WWW.Requests.Single().Field("gaQZGBKPAw"));
		Assert.False(Host.Quitted);
		// The quit comes only on the frame after the request is answered.
		Host.Frame();
		Assert.True(Host.Quitted);
		Assert.Single(AndroidJavaObject.Calls, c => c.Method == "dispatch"); // quit once, though refused twice
		AssertNoExceptions();
	}
}
