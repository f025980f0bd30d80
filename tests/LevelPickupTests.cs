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
		Load(scene, () =>
		{
			Level.Shared();
			Level.Player(1, 1.1f);
			Level.Ground(-5, 80);
			Level.Finish(78);
			Make("_Analytics", null, typeof(AnalyticsSessionManager));
			pieces();
		});
	}

	/// <summary>A box collider object at x, y (a trigger unless solid), with an optional tag and components.</summary>
	static GameObject Box(string name, float x, float y, GameObject parent = null, string tag = null, bool solid = false, params Type[] components)
	{
		GameObject go = Make(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider>().isTrigger = !solid;
		if (tag != null)
			go.tag = tag;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string n in names)
			anim.AddClip(new AnimationClip { length = 0.5f }, n);
		return anim;
	}

	static GameObject Hero { get { return GameObject.Find("CapsulePlayer"); } }

	/// <summary>A child of the hero at his centre.</summary>
	static GameObject OnHero(string name, params Type[] components)
	{
		GameObject go = Make(name, Hero, components);
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static void RunTo(float x)
	{
		for (int i = 0; i < 1000 && Hero.transform.position.x < x; i++)
			Host.Frame();
	}

	[Fact]
	public void J4_StickAttackKillsAMonsterThatDropsCoins()
	{
		PlayerPrefs.SetInt("Stick", 1);
		PlayerPrefs.SetInt("StickSelected", 0);
		MonsterDeath monster = null;
		Course(() =>
		{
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
		RunTo(4.2f);
		Assert.False(stickBox.enabled);

		Host.Tap(GameObject.Find("Button Attack"));
		Assert.True(anim.IsPlaying("hit"));
		Assert.True(stickBox.enabled);
		Host.Frames(3);

		Assert.False(monster.collider.enabled);
		Assert.True(monster.Anim.IsPlaying("die"));
		Assert.Equal(2, GameObject.Find("CoinsManager").GetComponentsInChildren<CoinsPickup>().Length);
		Host.Seconds(0.5f);
		Assert.False(stickBox.enabled);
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
			Box("SpikeShoes", 1.7f, 0.3f, model, "buty_kolce");
			SphereCollider sphere = OnHero("SpikesSphere", typeof(SphereCollider)).GetComponent<SphereCollider>();
			sphere.tag = "buty_kolce_sphere";
			sphere.isTrigger = true;
			sphere.radius = 1;

			kick = Box("Kicker", 5, 1).AddComponent<MonsterKickTrigger>();
			kick.Anim = Clips(kick.gameObject, "idle", "kick");
			kick.AnimKickName = "kick";
			kick.Path = kick.gameObject.AddComponent<iMove>();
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

			passive = Box("Hedgehog", 14, 1, null, null, false, typeof(Deadly), typeof(MonsterDeathPassive)).GetComponent<Deadly>();

			MonsterDragonFireball dragon = Box("DragonTrigger", 18, 1).AddComponent<MonsterDragonFireball>();
			fireball = Make("Fireball", Make("Dragon"));
			fireball.AddComponent<Rigidbody>().isKinematic = true;
			fireball.AddComponent<SphereCollider>();
			fireball.AddComponent<MonsterDragonFireballDeactivate>();
			fireball.active = false;
			dragon.Fireball = fireball;
			fireball.transform.parent.position = new Vector3(3, 3, 0);

			offscreen = Box("Bat", 28, 3);
			offscreen.AddComponent<MonsterDisableOffscreen>().Sound = offscreen.AddComponent<AudioSource>();

			spikes = Box("Spikes", 36, 1.5f, null, null, false, typeof(Deadly), typeof(MonsterSpikesOuch)).GetComponent<Deadly>();
			spikes.transform.localScale = new Vector3(1, 3, 1);

			MonsterDragonZianie breath = Make("FireDragon").AddComponent<MonsterDragonZianie>();
			breath.Fire = fire = Make("Fire", breath.gameObject);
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
		Assert.True(offscreen.GetComponent<AudioSource>().volume < 0.5f);
		RunTo(29.5f);
		Assert.True(offscreen.active);
		RunTo(30.5f);
		Assert.False(offscreen.active);

		RunTo(35.5f); // the spikes bounce the hero off and stay harmless to him
		Host.Frames(2);
		Assert.Equal(1, ItemSpikesSphereDisabler.Bumps);
		Assert.True(Hero.rigidbody.velocity.y > 5);
		Host.Seconds(2);
		Assert.True(spikes.enabled);
		Assert.False(PlayerHealth.IsDead);
		AssertNoExceptions();
	}

	[Fact]
	public void J8_SheepAreCountedAndTheMagnetPullsThemIn()
	{
		PlayerPrefs.SetInt("Misc", 1 << 2);
		PlayerPrefs.SetInt("MiscSelected", 1);
		WoolPickup high = null;
		Course(() =>
		{
			GameObject.Find("WoolManager").AddComponent<WoolRotator>().AngleY = 90;
			GameObject magnet = OnHero("Magnet", typeof(SphereCollider), typeof(ItemMagnet));
			magnet.GetComponent<ItemMagnet>().Radius = 3;
			magnet.GetComponent<SphereCollider>().isTrigger = true;
			Level.Sheep(6, 1);
			high = Level.Sheep(14, 3.5f); // above the hero's reach
			high.gameObject.AddComponent<WoolRotateSetter>();
		});
		UILabel label = GameObject.Find("Label Wool").GetComponent<UILabel>();
		Assert.Equal("0", label.text);

		RunTo(7);
		Host.Seconds(0.2f);
		Assert.Equal("1", label.text);

		Host.SetVisible(high.gameObject, true); // a sheep on screen spins with the manager's rotator
		Host.Frames(3);
		Assert.Equal(GameObject.Find("WoolManager").transform.rotation, high.transform.rotation);
		Assert.NotEqual(Quaternion.identity, high.transform.rotation);

		RunTo(16);
		Host.Seconds(0.2f);
		Assert.Equal("2", label.text);
		Assert.False(high.gameObject.active);
		AssertNoExceptions();
	}

	[Fact]
	public void J9_ACoinAddsItsValueToTheCoinsLabel()
	{
		PlayerPrefs.SetInt("TotalGold", 100);
		GameObject coin = null;
		Course(() =>
		{
			CoinsManager manager = GameObject.Find("CoinsManager").GetComponent<CoinsManager>();
			manager.RotationCoin = Add<WoolRotator>("RotationCoin", manager.gameObject).transform;
			manager.RotationCoin.GetComponent<WoolRotator>().AngleZ = 180;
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
}
