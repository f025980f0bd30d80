/*
 * Checks the hero's core movement and level rules on a rebuilt Mapa_002. Build loads the scene,
 * and Find refreshes the cached hero, movement, jumping, animation and button references. Find
 * must run again after every reload because the old objects are gone. Tests drive buttons and keys
 * through Host, step frames or seconds, and compare speed, mode, position, collider shape, labels
 * and PlayerPrefs. Reload waits for a new CapsulePlayer to replace the cached one, and Jump plays
 * a whole jump and returns its peak. The constructor clears static input and death flags left over
 * from earlier tests.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>J1 running, J2 jumping, J3 tumbling, J5 keys, J6 death and restart, J10 checkpoints; the rules they rest on.</summary>
public class LevelTests : GameTest
{
	GameObject hero, jump, tumble;
	PlayerMovement move;
	PlayerJumping jumping;
	Animation anim;

	public LevelTests()
	{
		PlayerJumping.JumpKeyDown = PlayerJumping.JumpKeyUp = false;
		PlayerCrouching.TumbleKeyPressed = false;
		PlayerHealth.IsDead = false;
		AnalyticsWrapper.InitGA("UA-1");
	}

	// Level Mapa_002 as its scene holds it: shared objects, the hero at x 1 on ground to x 60, the finish at 58;
	// extra adds the pieces a test needs. Each load (a reload too) builds it again.
	void Build(Action extra = null)
	{
		Load("Mapa_002", () =>
		{
			Level.Shared();
			// The crouching capsule's height, as the hero's inspector sets it.
			Level.Player(1, 1.1f);
			Level.Ground(-5, 60);
			Level.Finish(58);
			if (extra != null)
				extra();
		});
		Find();
	}

	void Find()
	{
		hero = GameObject.Find("CapsulePlayer");
		move = hero.GetComponent<PlayerMovement>();
		jumping = hero.GetComponent<PlayerJumping>();
		anim = hero.transform.FindChild("anim_01").animation;
		jump = GameObject.Find("Button Jump");
		tumble = GameObject.Find("Button Tumble");
	}

	static GameObject Box(string name, float x, float y, float w, float h, bool trigger = false)
	{
		GameObject box = new GameObject(name);
		box.transform.position = new Vector3(x, y, 0);
		BoxCollider c = box.AddComponent<BoxCollider>();
		// The width and height set the collider's size in the hero's plane, and its depth is fixed
		// at 2.
		c.size = new Vector3(w, h, 2);
		c.isTrigger = trigger;
		return box;
	}

	// Steps until the level has been loaded again and its objects have started; returns the frames it took.
	int Reload()
	{
		GameObject old = hero;
		int frames = 0;
		// The loop ends when the name finds a different object than the cached hero. Otherwise it
		// stops after 300 frames and returns 301.
		while (GameObject.Find("CapsulePlayer") == old && frames++ < 300)
			Host.Frame();
		// One more frame lets the new scene's objects start before their references are taken.
		Host.Frame();
		Find();
		return frames;
	}

	static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }

	float X { get { return hero.transform.position.x; } }

	// Presses jump, releases it after hold frames (hard mode reads the release) and returns the top reached by the landing.
	float Jump(int hold, int again = -1)
	{
		float top = 0;
		bool fell = false;
		Host.Press(jump, true);
		// f == 0 keeps the loop going on the first frame, while the mode may still be Idle. The
		// loop then runs until the hero lands back in Idle, for at most 300 frames.
		for (int f = 0; f < 300 && (f == 0 || move.current_mode != playerStates.Idle); f++)
		{
			if (f == hold)
				Host.Press(jump, false);
			// again presses jump a second time mid-air. That press must count as jump 2, reset the
			// upward velocity to jump_strength and play Multijump.
			if (f == again)
			{
				Host.Press(jump, true);
				Host.Frame();
				Assert.Equal(2, jumping.jumped);
				Assert.Equal(jumping.jump_strength, hero.rigidbody.velocity.y, 1);
				Assert.True(anim.IsPlaying("Multijump"));
			}
			Host.Frame();
			if (f == 0)
				Assert.True(move.current_mode == playerStates.Jumping && anim.IsPlaying("jump"));
			// fell records that the Falling mode and the fall clip were seen together at least
			// once.
			fell |= move.current_mode == playerStates.Falling && anim.IsPlaying("fall");
			top = Mathf.Max(top, hero.transform.position.y);
		}
		Assert.True(fell);
		Assert.Equal(playerStates.Idle, move.current_mode);
		Assert.Equal(0, jumping.jumped);
		return top;
	}

	[Fact]
	public void J1_HeroSpeedsUpRunsRightWithTheCameraUntilAWallStopsHim()
	{
		Build(() =>
		{
			Add<PlayerSpeedUp>("SpeedUp").multiplier = 1.25f;
			Box("Wall", 20.5f, 1.5f, 1, 3);
		});
		Transform cam = GameObject.Find("MainCamera").transform;
		Host.Seconds(0.4f);
		// After 0.4 s the speed is still rising, between 4 and 6, and by 1 s it holds at 10.
		Assert.InRange(move.current_speed, 4f, 6f);
		Host.Seconds(0.6f);
		Assert.Equal(10f, move.current_speed);
		Assert.Equal(10f, hero.rigidbody.velocity.x, 3);
		Assert.Equal(playerStates.Running, move.current_mode);
		Assert.True(anim.IsPlaying("run"));
		// The camera leads the hero by 3 × (1280 / 720) / 1.66, about 3.21 units, and sits 1 unit
		// above him.
		float offset = 3 * (1280f / 720f) / 1.66f;
		Assert.Equal(X + offset, cam.position.x, 0.21f);
		Assert.Equal(hero.transform.position.y + 1, cam.position.y, 2);
		Host.Seconds(2);
		float stop = X;
		// The wall at 20.5 with width 1 has its left face at x 20, and the hero stops between 19.4
		// and 19.5.
		Assert.InRange(stop, 19.4f, 19.5f);
		Host.Seconds(1);
		Assert.Equal(stop, X, 2);
		Assert.Equal(stop + offset, cam.position.x, 2);
		AssertNoExceptions();
	}

	[Fact]
	public void J2_JumpRisesFallsAndLandsAndWithShoesJumpsAgainInTheAirWhileHardModeCutsAReleasedJumpShort()
	{
		// Owning shoes item 3 and turning hard mode on is what lets an early release cut the jump
		// short.
		PlayerPrefs.SetInt("Shoes", 1 << 3);
		PlayerPrefs.SetInt(DifficultyChanger.PrefsKey, 1);
		Build(() => Add<ItemHigherJump>("shoes_01_L", GameObject.Find("CapsulePlayer/anim_01")).multiplier = 1.25f);
		Host.Seconds(1);
		Assert.Equal(10f, jumping.jump_strength);
		float ground = hero.transform.position.y;
		// A full hold rises 4 to 5 units. A release after 3 frames must lose at least 1.5 of that.
		// A second press at frame 20 must add at least 2 more, but stay under double.
		float full = Jump(300) - ground;
		Assert.InRange(full, 4f, 5f);
		Assert.InRange(Jump(3) - ground, 1f, full - 1.5f);
		Assert.InRange(Jump(300, 20) - ground, full + 2f, 2 * full);
		AssertNoExceptions();
	}

	[Fact]
	public void J3_WithACapOwnedHoldingTumbleCrouchesWithTheCapsuleLoweredAndReleaseRestoresIt()
	{
		// Cap 1 owns a cap, and the test's premise is that tumbling needs one.
		PlayerPrefs.SetInt("Cap", 1);
		Build();
		Host.Seconds(1);
		CapsuleCollider capsule = hero.GetComponent<CapsuleCollider>();
		float x = X, y = hero.transform.position.y;
		Host.Press(tumble, true);
		Host.Seconds(0.5f);
		Assert.Equal(playerStates.Crouching, move.current_mode);
		Assert.True(anim.IsPlaying("crouching"));
		// Height drops from 2 to 1 while the centre moves down 0.5, so the capsule's bottom stays
		// at -1 and the hero's y does not change.
		Assert.Equal(1f, capsule.height);
		Assert.Equal(-0.5f, capsule.center.y);
		Assert.Equal(y, hero.transform.position.y, 2);
		// The run goes on while crouching: 4 units in the 0.5 s.
		Assert.Equal(x + 4, X, 1);
		Host.Press(tumble, false);
		Host.Frame();
		Assert.Equal(playerStates.Running, move.current_mode);
		Assert.True(anim.IsPlaying("run"));
		Assert.Equal(2f, capsule.height);
		Assert.Equal(0f, capsule.center.y);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsEditor, true)]
	[InlineData(RuntimePlatform.Android, false)]
	public void J5_OnTheWindowsEditorKeysZXCPressJumpAttackAndTumble(RuntimePlatform platform, bool editor)
	{
		// Only the Windows editor platform maps the keys. On Android the same presses leave the
		// hero running.
		Host.Platform = platform;
		PlayerPrefs.SetInt("Cap", 1);
		PlayerPrefs.SetInt("Stick", 1);
		Build(() =>
		{
			GameObject stick = Make("StickCollider", GameObject.Find("CapsulePlayer/anim_01"), typeof(BoxCollider));
			stick.tag = "palka";
			stick.collider.isTrigger = true;
			stick.collider.enabled = false;
			stick.AddComponent<StickHit>().Trail = Level.Effect("Trail");
			ActionsOnKeyboard keys = Add<ActionsOnKeyboard>("Keyboard", GameObject.Find("PanelHUD"));
			keys.ButJump = GameObject.Find("Button Jump").GetComponent<ButtonJumpPress>();
			keys.ButAttack = GameObject.Find("Button Attack").GetComponent<ButtonAttackPress>();
			keys.ButTumble = GameObject.Find("Button Tumble").GetComponent<ButtonTumblePress>();
		});
		Host.Seconds(1);
		Host.KeyDown(KeyCode.C);
		Host.Frames(2);
		Assert.Equal(editor, move.current_mode == playerStates.Crouching);
		Host.KeyUp(KeyCode.C);
		Host.Frames(2);
		Assert.Equal(playerStates.Running, move.current_mode);
		Host.KeyDown(KeyCode.X);
		Host.Frames(2);
		Assert.Equal(editor, move.current_mode == playerStates.Attack && anim.IsPlaying("hit"));
		Assert.Equal(editor, GameObject.Find("StickCollider").collider.enabled);
		Host.KeyUp(KeyCode.X);
		Host.Seconds(0.5f);
		Assert.Equal(playerStates.Running, move.current_mode);
		Host.KeyDown(KeyCode.Z);
		Host.Frames(2);
		Assert.Equal(editor, move.current_mode == playerStates.Jumping);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(PlayerDeath.DieEffect.Smoke)]
	[InlineData(PlayerDeath.DieEffect.Water)]
	[InlineData(PlayerDeath.DieEffect.Fall)]
	public void J6_AHazardKillsTheHeroAndTheLevelReloadsThreeSecondsLaterWithHimAlive(PlayerDeath.DieEffect effect)
	{
		Build(() => Level.Hazard(6, 7, 1).Effect = effect);
		PlayerOnGround onGround = hero.GetComponent<PlayerOnGround>();
		Host.Seconds(0.3f);
		Assert.True(onGround.OnGround);
		while (!PlayerHealth.IsDead && X < 8)
			Host.Frame();
		Assert.True(PlayerHealth.IsDead);
		Assert.Equal(playerStates.Dead, move.current_mode);
		Assert.True(anim.IsPlaying(effect == PlayerDeath.DieEffect.Water ? "sink" : "death"));
		// Only Smoke spawns the smoke particles and keeps the camera component enabled; only Water
		// adds DeathSink.
		Assert.Equal(effect == PlayerDeath.DieEffect.Smoke, GameObject.Find("ParticleSmoke(Clone)") != null);
		Assert.Equal(effect == PlayerDeath.DieEffect.Water, GameObject.Find("DeathSink") != null);
		Assert.Equal(effect == PlayerDeath.DieEffect.Smoke, hero.GetComponent<PlayerCamera>().enabled);
		Assert.True(GameObject.Find("SoundDeath").audio.isPlaying);
		// Each death sends an analytics call through the Android bridge, sendEvent with Death and
		// the effect's name as its second and third arguments.
		Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "sendEvent" && (string)c.Args[1] == "Death" && (string)c.Args[2] == effect.ToString());
		Host.Frame();
		// One frame after death the ground check is disabled and reports not grounded.
		Assert.False(onGround.OnGround || onGround.enabled);
		// At 2.9 s after death the old hero still exists, and the reload follows within 10 more
		// frames.
		Host.Seconds(2.9f);
		Assert.True(hero != null);
		Assert.InRange(Reload(), 1, 10);
		Assert.False(PlayerHealth.IsDead);
		Assert.NotEqual(playerStates.Dead, move.current_mode);
		// The reloaded hero starts back at the level's start, near x 1.
		Assert.InRange(X, 1f, 1.5f);
		AssertNoExceptions();
	}

	[Fact]
	public void J10_ACheckpointSavesTheCountsAndAReloadWithAPotionStartsThereWithThemUsingThePotion()
	{
		// One potion is what lets the reload start at the checkpoint, and the reload spends it.
		ConsumablesCache.Pots = 1;
		Build(() =>
		{
			Level.Sheep(4, 1);
			Level.Coin(5, 1, 5);
			Box("Checkpoint", 9, 1, 1, 2, true).AddComponent<CheckpointTrigger>();
			Level.Hazard(14, 15, 1);
			Add<InEditorCheckpointResetter>("Resetter");
		});
		while (!PlayerHealth.IsDead && X < 16)
			Host.Frame();
		// The checkpoint at x 9 saved its flag, the one sheep and the coin's 5 before the hazard
		// at x 14 killed the hero.
		Assert.Equal(1, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyCheckpoint));
		Assert.Equal(1, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyWool));
		Assert.Equal(5, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyCoins));
		Reload();
		Assert.Equal(9f, X, 0.2f);
		Assert.Equal(1, GameObject.Find("WoolManager").GetComponent<WoolManager>().WoolCollected);
		Assert.Equal("1", Text("Label Wool"));
		Assert.Equal("5", Text("Label Coins"));
		Assert.Equal(0, ConsumablesCache.Pots);
		Assert.Equal("0", Text("Label Potions"));
		// Quitting on the Windows editor makes InEditorCheckpointResetter clear the saved
		// checkpoint.
		Host.Platform = RuntimePlatform.WindowsEditor;
		Application.Quit();
		Assert.Equal(0, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyCheckpoint));
		AssertNoExceptions();
	}

	[Fact]
	public void R_AWallMetInTheAirStopsTheRunThereAndTheHeroDropsAlongItToLand()
	{
		// The wall's left face is at x 10, so the jump from x 8 meets it in the air.
		Build(() => Box("Wall", 10.5f, 3, 1, 6));
		while (X < 8)
			Host.Frame();
		Host.Tap(jump);
		Host.Seconds(0.4f);
		Assert.Equal(playerStates.Jumping, move.current_mode);
		// Hitting the wall drops current_speed to at most 0.08.
		Assert.InRange(move.current_speed, 0f, 4 * 0.02f);
		Assert.True(jumping.wall_right);
		Assert.InRange(X, 9.45f, 9.5f);
		Assert.InRange(hero.transform.position.y, 2f, 4f);
		for (int f = 0; f < 200 && move.current_mode != playerStates.Idle; f++)
			Host.Frame();
		Assert.Equal(playerStates.Idle, move.current_mode);
		// Five frames after landing the hero runs again, at ground height 1 and still pressed
		// against the wall.
		Host.Frames(5);
		Assert.Equal(playerStates.Running, move.current_mode);
		Assert.Equal(1f, hero.transform.position.y, 2);
		Assert.InRange(X, 9.45f, 9.5f);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, true)]
	[InlineData(false, false)]
	public void R_InTheAirSpeedGrowsByAirControlToTheJumpCapAndShoesAllowOneJumpMore(bool shoes, bool speedOverwrite)
	{
		PlayerPrefs.SetInt("Shoes", shoes ? 1 : 0);
		// movement_speed_overwrite is varied to show the air speed rule holds either way.
		Build(() => GameObject.Find("CapsulePlayer").GetComponent<PlayerJumping>().movement_speed_overwrite = speedOverwrite);
		Host.Tap(jump);
		Host.Frame();
		float speed = move.current_speed;
		Host.Seconds(0.5f);
		// In the air the speed grows by 4 per second, so it is 2 higher after 0.5 s.
		Assert.Equal(speed + 4 * 0.5f, move.current_speed, 1);
		Host.Tap(jump);
		Host.Frame();
		// Without shoes the second tap is ignored. With them it becomes jump 2 and sets the upward
		// velocity above 7.
		Assert.Equal(shoes ? 2 : 1, jumping.jumped);
		Assert.Equal(shoes, hero.rigidbody.velocity.y > 7);
		Host.Seconds(0.2f);
		// A third press never adds a jump, so the upward velocity stays under 7.
		Host.Tap(jump);
		Host.Frame();
		Assert.True(hero.rigidbody.velocity.y < 7);
		float top = 0;
		while (move.current_mode != playerStates.Idle && hero.transform.position.y > 0)
		{
			Host.Frame();
			top = Mathf.Max(top, move.current_speed);
		}
		// However long he is in the air, the speed tops out at exactly 6.
		Assert.Equal(6f, top);
		Assert.Equal(0, jumping.jumped);
		AssertNoExceptions();
	}

	[Fact]
	public void R_BatModeSparesOnlyAHeroTumblingOnTheGround()
	{
		PlayerPrefs.SetInt("Cap", 1);
		Build(() =>
		{
			// Three bat-mode hazards are built, and the last holds a gravity-free rock.
			Level.Hazard(4, 10, 2).BatMode = true;
			Level.Hazard(13, 17, 5).BatMode = true;
			Level.Hazard(30, 32, 1).BatMode = true;
			Box("Rock", 31, 0.6f, 1, 1).AddComponent<Rigidbody>().useGravity = false;
		});
		Host.Seconds(0.1f);
		Assert.False(PlayerHealth.IsDead); // a rock lying in a hazard kills nobody
		Host.Press(tumble, true);
		// Tumbling on the ground carries the hero alive through the first hazard.
		while (X < 10.7f)
			Host.Frame();
		Assert.False(PlayerHealth.IsDead);
		Host.Press(tumble, false);
		// Tumbling after a jump, off the ground, does not spare him.
		Host.Tap(jump);
		Host.Frame();
		Host.Press(tumble, true);
		Host.Seconds(0.5f);
		Assert.True(PlayerHealth.IsDead);
		AssertNoExceptions();
	}

	[Fact]
	public void R_WithNoPotionTheSavedCheckpointIsNotUsedNorSavedAgainAndARestartClearsIt()
	{
		// A saved checkpoint with wool 7 but no potion: the level starts near x 1 with 0 wool, and
		// passing the checkpoint at x 9 leaves the saved 7 alone.
		PlayerPrefs.SetInt(CheckpointTrigger.PrefsKeyCheckpoint, 1);
		PlayerPrefs.SetInt(CheckpointTrigger.PrefsKeyWool, 7);
		Build(() =>
		{
			Level.Sheep(4, 1);
			Box("Checkpoint", 9, 1, 1, 2, true).AddComponent<CheckpointTrigger>();
			// LevelToLoad set to this restarts the current level, and the restart clears the saved
			// checkpoint.
			Add<GoToLevel>("Button Restart").LevelToLoad = "this";
		});
		Assert.InRange(X, 1f, 1.1f);
		Assert.Equal(0, ConsumablesCache.Pots);
		Assert.Equal("0", Text("Label Wool"));
		Host.Seconds(1.5f);
		Assert.Equal("1", Text("Label Wool"));
		Assert.Equal(7, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyWool));
		Host.Tap(GameObject.Find("Button Restart"));
		Reload();
		Assert.Equal(0, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyCheckpoint));
		Host.Seconds(1.5f);
		// After the restart the checkpoint saves again, now with the fresh count of 1.
		Assert.Equal(1, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyCheckpoint));
		Assert.Equal(1, PlayerPrefs.GetInt(CheckpointTrigger.PrefsKeyWool));
		AssertNoExceptions();
	}
}
