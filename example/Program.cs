/*
 * Builds level Mapa_002 through Host and plays it frame by frame. Once the hero reaches x 17.5,
 * 2.5 units before the gap, it taps the jump button once. It prints pickups and the hero's
 * position each second, then the result, saved prefs, analytics calls and logged exceptions. The
 * exit code is 0 only when the level-complete panel became active.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for level Mapa_002. It names the build's scenes, builds the level
/// from the game's own components, runs the stand-in frame loop, taps jump before the gap and reports
/// what happens. Exits 0 when the level was completed.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Host.Reset();
		Host.AddScene("Mapa_002", Level.Mapa002);
		Host.AddScene("MainMenu", () => { });
		Host.LoadScene("Mapa_002");

		GameObject player = GameObject.Find("CapsulePlayer");
		PlayerMovement movement = player.GetComponent<PlayerMovement>();
		GameObject jump = GameObject.Find("Button Jump");
		WoolManager wool = GameObject.Find("WoolManager").GetComponent<WoolManager>();
		CoinsManager coins = GameObject.Find("CoinsManager").GetComponent<CoinsManager>();
		// The panel is inactive at the start and GameObject.Find skips inactive objects, so it is
		// reached through StoredRef instead.
		GameObject panel = GameObject.Find("Anchor Popupy").GetComponent<CrossPrefabRef>().StoredRef;
		int sheep = 0, gold = 0;
		bool jumped = false;

		// The limit is 50 × 20 = 1000 frames, which is 20 s of game time at 0.02 s a frame. The
		// panel check runs before each frame, so the loop ends on the frame after the panel turns
		// active.
		for (int frame = 1; frame <= 50 * 20 && !panel.active; frame++)
		{
			if (!jumped && player.transform.position.x >= 17.5f)
			{
				Host.Tap(jump);
				jumped = true;
				Console.WriteLine("{0,5:0.00}s  tap jump at x {1:0.0}", Time.time, player.transform.position.x);
			}
			Host.Frame();
			// Compares against the counts printed last, so a line appears only when either count
			// changes.
			if (wool.WoolCollected != sheep || coins.CoinsCollected != gold)
			{
				sheep = wool.WoolCollected;
				gold = coins.CoinsCollected;
				Console.WriteLine("{0,5:0.00}s  picked up: sheep {1}, gold {2}", Time.time, sheep, gold);
			}
			// Every 50th frame, which is once per second of game time.
			if (frame % 50 == 0)
				Console.WriteLine("{0,5:0.00}s  hero {1,-8} at {2}", Time.time, movement.current_mode, player.transform.position);
		}

		bool completed = panel.active;
		Console.WriteLine(completed ? "Level complete." : "The level was not completed.");
		if (completed)
		{
			Console.WriteLine("  sheep {0}", panel.transform.FindChild("Label Sheeps").GetComponent<UILabel>().text);
			Console.WriteLine("  gold  {0}", panel.transform.FindChild("Label Gold").GetComponent<UILabel>().text);
		}
		Console.WriteLine("  saved: completed {0}, wool {1}, total wool {2}, total gold {3}",
			PlayerPrefs.GetInt("LevelCompleted-e1p1"), PlayerPrefs.GetInt("LevelWool-e1p1"),
			PlayerPrefs.GetInt("TotalWool"), PlayerPrefs.GetInt("TotalGold"));
		Console.WriteLine("Analytics events sent:");
		// Groups the recorded sendEvent calls by their first three arguments, so identical events
		// print once with a count.
		foreach (var sent in AndroidJavaObject.Calls.Where(c => c.Method == "sendEvent").GroupBy(c => string.Join(", ", c.Args.Take(3))))
			Console.WriteLine("  {0}{1}", sent.Key, sent.Count() > 1 ? " (" + sent.Count() + " times)" : "");
		// Logged exceptions are printed, but they do not change the exit code.
		foreach (var log in Host.Logs.Where(l => l.Key == LogType.Exception))
			Console.WriteLine("Exception: " + log.Value);
		return completed ? 0 : 1;
	}
}
