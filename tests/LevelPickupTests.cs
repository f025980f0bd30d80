/*
 * Plays whole level scenes end to end. Course loads a level with the shared HUD and managers, the
 * hero, ground and finish, then adds each test's monsters, pickups or items. RunTo steps frames
 * while the hero runs right by himself, and the tests assert on monsters, labels, hero state and
 * PlayerPrefs after he passes each piece. The constructor clears static flags kept between tests,
 * since a dead hero, a held tumble key, a disabled magnet or a leftover bump count would change
 * the next test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J4 stick attack, J7 monsters, J8 wool, J9 coins, J11 finish, J14 items in a level; LevelCompleted's bonus.</summary>
public class LevelPickupTests : GameTest
{
	public LevelPickupTests()
	{
		PlayerHealth.IsDead = false;
		PlayerCrouching.TumbleKeyPressed = false;
		WoolMagnet.Deactivated = false;
		ItemSpikesSphereDisabler.Bumps = 0;
	}

	/// <summary>Loads a level: shared objects, the hero at x 1 on ground from -5 to 80 with the finish at 78, then the test's pieces.</summary>
	static void Course(Action pieces, string scene = "Mapa_002")
	{
		// The analytics manager and GameStarter are made before pieces runs, so every piece can
		// already find the shared objects such as CoinsManager or WoolManager.
		Load(scene, () =>
		{
			Level.Shared();
			Level.Player(1, 1.1f);
			Level.Ground(-5, 80);
			Level.Finish(78);
			Make("_Analytics", null, typeof(AnalyticsSessionManager));
			Make("GameStarter", null, typeof(GameStarter));
			pieces();
		});
	}

	/// <summary>An object with a trigger box at x, y, with an optional tag.</summary>
	static GameObject Box(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = Make(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		// Only position and the trigger flag are set, so each box keeps BoxCollider's default unit
		// size around x, y.
		go.AddComponent<BoxCollider>().isTrigger = true;
		go.tag = tag;
		return go;
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string n in names)
			anim.AddClip(new AnimationClip { length = 0.5f }, n);
		return anim;
	}

	/// <summary>
	/// Found by name on every use, so after a reload it returns the new hero.
	/// </summary>
	static GameObject Hero { get { return GameObject.Find("CapsulePlayer"); } }

	/// <summary>A child of the hero at his centre.</summary>
	static GameObject OnHero(string name, params Type[] components)
	{
		GameObject go = Make(name, Hero, components);
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// <summary>Steps frames until the hero has run to x, or stopped running (the finish deactivates him).</summary>
	static void RunTo(float x)
	{
		GameObject hero = Hero;
		// The 1000-frame cap ends the loop if x is never reached. The active check ends it when
		// the finish hides the hero.
		for (int i = 0; i < 1000 && hero.active && hero.transform.position.x < x; i++)
			Host.Frame();
	}

	[Fact]
	public void J4_StickAttackKillsAMonsterThatDropsCoins()
	{
		// Stick holds owned sticks as bits, so 1 owns stick 0, and StickSelected 0 wears it;
		// together they give the hero the attack button.
		PlayerPrefs.SetInt("Stick", 1);
		PlayerPrefs.SetInt("StickSelected", 0);
		MonsterDeath monster = null;
		Course(() =>
		{
			// The stick box sits 1 unit ahead inside the hero's model and starts disabled, so only
			// an attack can switch it on.
			GameObject stick = Box("StickCollider", 2, 1, GameObject.Find("CapsulePlayer/anim_01"), "palka");
			stick.GetComponent<BoxCollider>().enabled = false;
			StickHit hit = stick.AddComponent<StickHit>();
			hit.Trail = Level.Effect("Trail");
			hit.Organic = Level.Effect("Organic");
			hit.Nonorganic = Level.Effect("Nonorganic");
			monster = Box("Monster", 6, 1).AddComponent<MonsterDeath>();
			monster.Anim = Clips(monster.gameObject, "walk", "die");
			monster.AnimDieName = "die";
			monster.DropCoins = 2;
		});
		BoxCollider stickBox = GameObject.Find("StickCollider").GetComponent<BoxCollider>();
		Animation anim = GameObject.Find("CapsulePlayer/anim_01").GetComponent<Animation>();
		// Running to x 4.2 brings the monster at x 6 near while the stick box is still off, so
		// touching it alone must not kill.
		RunTo(4.2f);
		Assert.False(stickBox.enabled);

		Host.Tap(GameObject.Find("Button Attack"));
		Assert.True(anim.IsPlaying("hit"));
		Assert.True(stickBox.enabled);
		// Three frames let the enabled stick box meet the monster: its collider turns off, the die
		// clip plays and two coins spawn.
		Host.Frames(3);

		Assert.False(monster.collider.enabled);
		Assert.True(monster.Anim.IsPlaying("die"));
		Assert.Equal(2, GameObject.Find("CoinsManager").GetComponentsInChildren<CoinsPickup>().Length);
		// Half a second after the hit the stick box is off again.
		Host.Seconds(0.5f);
		Assert.False(stickBox.enabled);
		// Running past x 8 collects both dropped coins, and with no TotalGold set the label reads
		// 2.
		RunTo(8);
		Host.Seconds(0.2f);
		Assert.Equal("2", GameObject.Find("Label Coins").GetComponent<UILabel>().text);
		AssertNoExceptions();
	}

	[Fact]
	public void J7_MonstersReactToTheHeroAndHisItems()
	{
		MonsterKickTrigger kick = null;
		MonsterWybuch boom = null;
		Deadly passive = null, spikes = null;
		GameObject fireball = null, fire = null, offscreen = null;
		Course(() =>
		{
			GameObject model = GameObject.Find("CapsulePlayer/anim_01");
			// The spike shoes box on the model and the tagged 0.9-radius sphere around the hero
			// are what the hedgehog and the spikes react to.
			Box("SpikeShoes", 1.7f, 0.3f, model, "buty_kolce");
			SphereCollider sphere = OnHero("SpikesSphere", typeof(SphereCollider)).GetComponent<SphereCollider>();
			sphere.tag = "buty_kolce_sphere";
			sphere.isTrigger = true;
			sphere.radius = 0.9f;

			kick = Box("Kicker", 5, 1).AddComponent<MonsterKickTrigger>();
			kick.Anim = Clips(kick.gameObject, "idle", "kick");
			kick.AnimKickName = "kick";
			kick.Path = kick.gameObject.AddComponent<iMove>();
			// The kicker's path and sound start disabled so the test can see the kick turn them
			// on.
			kick.Path.enabled = false;
			kick.SoundKick = Make("SoundKick", kick.gameObject).AddComponent<AudioSource>();
			kick.SoundKick.clip = new AudioClip();
			kick.SoundKick.enabled = false;

			boom = Box("Bomb", 9, 1).AddComponent<MonsterWybuch>();
			boom.Anim = Clips(boom.gameObject, "blow");
			boom.AnimName = "blow";
			boom.Explosion = Make("Explosion", boom.gameObject);
			boom.Explosion.active = false;
			boom.Timer = 0.5f;
			boom.SoundExplosion = boom.gameObject.AddComponent<AudioSource>();
			boom.SoundExplosion.enabled = false;

			passive = Box("Hedgehog", 14, 1).AddComponent<Deadly>();
			passive.gameObject.AddComponent<MonsterDeathPassive>();

			MonsterDragonFireball dragon = Box("DragonTrigger", 18, 1).AddComponent<MonsterDragonFireball>();
			fireball = Make("Fireball", Make("Dragon"));
			fireball.AddComponent<Rigidbody>().isKinematic = true;
			fireball.AddComponent<SphereCollider>();
			fireball.AddComponent<MonsterDragonFireballDeactivate>();
			fireball.active = false;
			dragon.Fireball = fireball;
			// The fireball starts hidden under a parent at 3, 3. Dropping it unparents it and
			// turns off kinematic so it falls.
			fireball.transform.parent.position = new Vector3(3, 3, 0);

			offscreen = Box("Bat", 28, 3);
			offscreen.AddComponent<MonsterDisableOffscreen>().Sound = offscreen.AddComponent<AudioSource>();

			spikes = Box("Spikes", 36, 0.5f).AddComponent<Deadly>(); // low ones on the ground
			spikes.gameObject.AddComponent<MonsterSpikesOuch>();

			MonsterDragonZianie breath = Make("FireDragon").AddComponent<MonsterDragonZianie>();
			breath.Fire = fire = Make("Fire", breath.gameObject);
			// Equal MinTime and MaxTime fix the dragon's delay at 0.5 s, which is why the fire is
			// on by the time the hero reaches the kicker.
			breath.MinTime = breath.MaxTime = 0.5f;
		});
		Assert.False(fire.active);

		RunTo(5); // kick: its clip, path and sound start
		Host.Frame();
		Assert.True(kick.Anim.IsPlaying("kick") && kick.Path.enabled && kick.SoundKick.isPlaying);
		Assert.True(fire.active); // 0.5 s in, the dragon breathes fire for 1.5 s

		RunTo(9); // the bomb shows its explosion at once and plays its clip 0.5 s later
		Host.Frame();
		Assert.True(boom.Explosion.active && boom.SoundExplosion.enabled);
		Assert.False(boom.Anim.IsPlaying("blow"));
		Host.Seconds(0.5f);
		Assert.True(boom.Anim.IsPlaying("blow"));

		RunTo(16); // the spike shoes disarm the hedgehog: the hero runs through alive
		Assert.False(passive.enabled);
		Assert.False(PlayerHealth.IsDead);

		RunTo(19); // the dragon drops its fireball, which falls and is gone on the ground
		Assert.Null(fireball.transform.parent);
		Assert.True(fireball.active && !fireball.rigidbody.isKinematic);
		Assert.False(fire.active);
		Host.SetVisible(offscreen, false); // off screen, the bat's sound fades, then it goes once the hero is 2 units past it

		RunTo(27);
		Assert.False(fireball.active);
		// A volume under half shows the fade began while the bat was off screen.
		Assert.True(offscreen.GetComponent<AudioSource>().volume < 0.5f);
		// At 29.5 the hero is 1.5 units past the bat at 28, so it stays. At 30.5 he is 2.5 past,
		// and it is gone.
		RunTo(29.5f);
		Assert.True(offscreen.active);
		RunTo(30.5f);
		Assert.False(offscreen.active);

		RunTo(35.5f); // the spikes bounce the hero off and stay harmless to him
		Host.Frames(2);
		// The bounce is counted once in Bumps, and the hero's upward velocity above 5 is the
		// bounce itself.
		Assert.Equal(1, ItemSpikesSphereDisabler.Bumps);
		Assert.True(Hero.rigidbody.velocity.y > 5);
		Host.Seconds(2);
		// Two seconds later the spikes are still enabled: unlike the hedgehog they are not
		// disarmed, yet the hero lives.
		Assert.True(spikes.enabled);
		Assert.False(PlayerHealth.IsDead);
		AssertNoExceptions();
	}

	[Fact]
	public void J8_SheepAreCountedAndTheMagnetPullsThemIn()
	{
		// Misc bit 2 owns the magnet and MiscSelected 2 wears it.
		PlayerPrefs.SetInt("Misc", 1 << 2);
		PlayerPrefs.SetInt("MiscSelected", 2);
		WoolPickup high = null;
		Course(() =>
		{
			// The manager's rotator turns by AngleY 90, and sheep on screen copy its rotation.
			GameObject.Find("WoolManager").AddComponent<WoolRotator>().AngleY = 90;
			GameObject magnet = OnHero("Magnet", typeof(SphereCollider), typeof(ItemMagnet));
			// Radius 3 is the pull range the high sheep enters before the hero can touch it.
			magnet.GetComponent<ItemMagnet>().Radius = 3;
			magnet.GetComponent<SphereCollider>().isTrigger = true;
			Level.Sheep(6, 1);
			high = Level.Sheep(14, 3.5f); // above the hero's reach
			high.gameObject.AddComponent<WoolRotateSetter>();
		});
		UILabel label = GameObject.Find("Label Wool").GetComponent<UILabel>();
		Assert.Equal("0", label.text);

		RunTo(7);
		// The sheep at x 6 is taken by touch, and 0.2 s lets the label refresh.
		Host.Seconds(0.2f);
		Assert.Equal("1", label.text);

		Host.SetVisible(high.gameObject, true); // a sheep on screen spins with the manager's rotator
		Host.Frames(3);
		Assert.Equal(GameObject.Find("WoolManager").transform.rotation, high.transform.rotation);
		Assert.NotEqual(Quaternion.identity, high.transform.rotation);

		RunTo(12); // within the magnet's radius though still ahead and above: pulled in
		// Pulled in means the sheep has moved back from x 14 and down from y 3.5 toward the hero.
		Assert.True(high.transform.position.x < 13.5f && high.transform.position.y < 3);
		RunTo(16);
		Host.Seconds(0.2f);
		Assert.Equal("2", label.text);
		Assert.False(high.gameObject.active);
		AssertNoExceptions();
	}

	[Fact]
	public void J9_ACoinAddsItsValueToTheCoinsLabel()
	{
		// Starting gold of 100 plus one coin worth 5, Level.Coin's third argument, should read
		// 105.
		PlayerPrefs.SetInt("TotalGold", 100);
		GameObject coin = null;
		Course(() =>
		{
			CoinsManager manager = GameObject.Find("CoinsManager").GetComponent<CoinsManager>();
			// RotationCoin is the template whose local rotation visible coins copy, and AngleZ 180
			// makes it turn.
			manager.RotationCoin = Add<WoolRotator>("RotationCoin", manager.gameObject).transform;
			manager.RotationCoin.GetComponent<WoolRotator>().AngleZ = 180;
			// The coin's parent is the object that rotates and is hidden on pickup, so the test
			// keeps that rather than the collider.
			coin = Level.Coin(8, 1, 5).transform.parent.gameObject;
			coin.AddComponent<CoinsRotator>().WhichRotation = CoinsRotator.RotateType.Coin;
		});
		UILabel label = GameObject.Find("Label Coins").GetComponent<UILabel>();
		Assert.Equal("100", label.text);

		Host.SetVisible(coin, true); // a coin on screen turns with the coin template
		Host.Frames(3);
		Assert.Equal(GameObject.Find("RotationCoin").transform.localRotation, coin.transform.localRotation);
		Assert.NotEqual(Quaternion.identity, coin.transform.localRotation);

		RunTo(9);
		Host.Seconds(0.2f);
		Assert.Equal("105", label.text);
		Assert.False(coin.active);
		AssertNoExceptions();
	}

	[Fact]
	public void J11_TheFinishCompletesTheLevelAndTheLastLevelEndsInTheOutro()
	{
		PlayerPrefs.SetInt("TotalGold", 50);
		Course(() => Level.Sheep(6, 1));
		// The finish popup is held by the CrossPrefabRef under Anchor Popupy and starts hidden.
		GameObject hero = Hero, panel = GameObject.Find("Anchor Popupy").GetComponent<CrossPrefabRef>().StoredRef;
		// RunTo stops early here because the finish deactivates the hero.
		RunTo(80);
		Assert.True(hero.transform.GetChild(0).animation.IsPlaying("finish"));
		Assert.False(hero.active || panel.active);

		// Around 0.7 s after the finish the popup opens and the game pauses with timeScale 0.
		Host.Seconds(0.7f);
		Host.Frames(5);
		Assert.True(panel.active);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("1/1", panel.transform.FindChild("Label Sheeps").GetComponent<UILabel>().text);
		// A TotalGold of 50 plus 10 for the one sheep gives 60. The first level's completion, its
		// wool and TotalWool are saved as well.
		Assert.Equal("60", panel.transform.FindChild("Label Gold").GetComponent<UILabel>().text);
		Assert.Equal(new[] { 1, 1, 1, 60 }, new[] { "LevelCompleted-e1p1", "LevelWool-e1p1", "TotalWool", "TotalGold" }.Select(k => PlayerPrefs.GetInt(k)));

		// The last level hands off to Outro, so that scene is registered before the second course.
		Host.AddScene("Outro", () => Make("Outro", null, typeof(Outro)));
		Course(() =>
		{
			GameObject finish = GameObject.Find("CubeFinish");
			// PutSheep is added disabled. The finish trigger starts it, freezing the hero while
			// put_sheep plays.
			finish.GetComponent<PopupFinishTrigger>().PutSheep = true;
			PutSheep put = finish.AddComponent<PutSheep>();
			put.enabled = false;
			put.player = GameObject.Find("CapsulePlayer");
		}, "Mapa_4-10");
		RunTo(77);
		Host.Frames(2);
		Assert.True(GameObject.Find("anim_01").animation.IsPlaying("put_sheep") && Hero.GetComponent<PlayerMovement>().freeze_player);
		// Mapa_4-10 records its completion as e5p10, following the same swap of chapters 4 and 5
		// as the scene names.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted-e5p10"));
		Host.Seconds(3.2f);
		Assert.Equal("Outro", Application.loadedLevelName);
		AssertNoExceptions();
	}

	/// <summary>
	/// Seven sheep at 10 each give 70, a repeat earns a third of that (23), and hard mode pays 12 a
	/// sheep (84).
	/// </summary>
	[Theory]
	[InlineData(false, false, 70)]
	[InlineData(false, true, 23)]
	[InlineData(true, false, 84)]
	public void LevelCompletedBonusIsTenCoinsASheepAThirdOnARepeatTwelveInHardMode(bool hard, bool repeat, int bonus)
	{
		PlayerPrefs.SetInt("TotalGold", 100);
		PlayerPrefs.SetInt(DifficultyChanger.PrefsKey, hard ? 1 : 0);
		PlayerPrefs.SetInt("LevelCompleted-e1p1", repeat ? 1 : 0);
		Course(() =>
		{
			for (int i = 0; i < 7; i++)
				Level.Sheep(6 + 2 * i, 1);
		});
		// Running to x 20 passes all seven sheep, at x 6 to 18, long before the finish at 78.
		RunTo(20);
		Host.Seconds(0.2f);
		// Activating the popup by hand applies the bonus without reaching the finish.
		GameObject.Find("Anchor Popupy").GetComponent<CrossPrefabRef>().StoredRef.SetActiveRecursively(true);

		Assert.Equal(100 + bonus, PlayerPrefs.GetInt("TotalGold"));
		Assert.Equal((100 + bonus).ToString(), GameObject.Find("Label Gold").GetComponent<UILabel>().text);
		// TotalWool counts all 7 sheep whatever rule sets the gold.
		Assert.Equal(7, PlayerPrefs.GetInt("TotalWool"));
	}

	[Fact]
	public void J14_SelectedItemsAreWornAndMapPickupsGrantItems()
	{
		// Shoes and Cap each own item 3 and select it.
		PlayerPrefs.SetInt("Shoes", 1 << 3);
		PlayerPrefs.SetInt("ShoeSelected", 3);
		PlayerPrefs.SetInt("Cap", 1 << 3);
		PlayerPrefs.SetInt("CapSelected", 3);
		GameObject pickup = null, capPickup = null, sulphur = null;
		Course(() =>
		{
			GameObject model = GameObject.Find("CapsulePlayer/anim_01");
			// Other shoes, another cap and the stick are made under the model so the check below
			// can see they are hidden.
			foreach (string item in new[] { "shoes_00_L", "shoes_01_L", "shoes_01_R", "capForGame_04", "stick_01" })
				Make(item, model);
			// ItemCapsSetter names the crouching clip and the tag that ItemCaps must carry while
			// this cap is worn.
			ItemCapsSetter caps = Add<ItemCapsSetter>("capForGame_01", model);
			caps.AnimName = "crouching";
			caps.ItemTag = "czapka_watchmen";
			Hero.AddComponent<ItemIngame>();
			OnHero("ItemCaps", typeof(SphereCollider), typeof(ItemCapsDisabler)).GetComponent<SphereCollider>().isTrigger = true;
			OnHero("SpikesSphere", typeof(ItemSpikesSphereDisabler));
			// The stun box is made at the root. ItemStunning is expected to move it under the
			// hero, as checked below.
			OnHero("Stun", typeof(ItemStunning)).GetComponent<ItemStunning>().Collider = Add<BoxCollider>("StunBox");

			ItemPickup grant = (pickup = Box("StickPickup", 24, 1)).AddComponent<ItemPickup>();
			grant.Category = ItemManager.Categories.STICKS;
			grant.ItemOnMap = Make("stick_map", pickup);
			grant.Particles = Add<ParticleSystem>("Sparks", pickup);
			grant.Particles.gameObject.active = false;
			// A pickup is hidden when its category already holds an owned item: caps are owned
			// here, sticks are not.
			pickup.AddComponent<OwnedItemOnMapDisabler>().Category = ItemManager.Categories.STICKS;
			(capPickup = Box("CapPickup", 26, 1)).AddComponent<OwnedItemOnMapDisabler>().Category = ItemManager.Categories.CAPS;
			(sulphur = Box("Sulphur", 28, 1)).AddComponent<SulphurPickup>().Particles = Add<ParticleSystem>("Smoke", null);
			sulphur.GetComponent<SulphurPickup>().Particles.gameObject.active = false;
		});
		// Worn: the selected shoes and cap, hair hidden under the cap; the others and the unowned stick hidden.
		Assert.Equal("shoes_01_L shoes_01_R capForGame_01", string.Join(" ", new[] { "shoes_00_L", "shoes_01_L", "shoes_01_R", "capForGame_04", "capForGame_01", "stick_01", "hair_01" }.Where(n => GameObject.Find(n) != null)));
		Assert.True(GameObject.Find("SpikesSphere") != null && GameObject.Find("ItemCaps").CompareTag("czapka_watchmen"));
		Assert.False(capPickup.active); // a cap is owned already
		Assert.True(pickup.active);

		BoxCollider stun = GameObject.Find("StunBox").GetComponent<BoxCollider>(); // the stun box under the feet works while falling
		Assert.Equal(Hero.transform, stun.transform.parent);
		RunTo(3);
		// On the ground the stun box is off; it turns on only once the hero falls.
		Assert.False(stun.enabled);

		SphereCollider capsCollider = GameObject.Find("ItemCaps").GetComponent<SphereCollider>();
		Assert.False(capsCollider.enabled);
		Host.Press(GameObject.Find("Button Tumble"), true); // the cap's collider works while the tumble plays
		Host.Frames(2);
		Assert.True(capsCollider.enabled);
		Host.Press(GameObject.Find("Button Tumble"), false);
		Host.Frames(2);
		Assert.False(capsCollider.enabled);

		Host.Tap(GameObject.Find("Button Jump"));
		// Frames are stepped until the jump's falling phase begins, for at most 200 frames.
		for (int i = 0; i < 200 && Hero.GetComponent<PlayerMovement>().current_mode != playerStates.Falling; i++)
			Host.Frame();
		Host.Frame();
		Assert.True(stun.enabled);

		RunTo(29); // the pickup grants stick 0 and selects it; sulphur is picked up
		Assert.True(ItemManager.IsItemOwned(ItemManager.Categories.STICKS, ItemManager.Items.STICK_0_STUN));
		Assert.Equal(0, PlayerPrefs.GetInt("StickSelected", -1));
		Assert.False(GameObject.Find("stick_map") != null || sulphur.active);
		// The spark and smoke effects stay in the scene after their pickups are gone.
		Assert.True(GameObject.Find("Sparks") != null && GameObject.Find("Smoke") != null);
		// Back on the ground the stun box is off again.
		Assert.False(stun.enabled);
		AssertNoExceptions();
	}
}
