/*
 * Builds the objects of level Mapa002 in code: first the shared camera, sounds, particle holders,
 * managers and HUD, then the hero, then the ground, hazard, sheep, coin and finish placed along
 * the x axis. The order of calls matters because later builders look objects up by name. Player
 * finds ParticlesHit and Sheep finds AllWool, and both are made by Shared, so Shared must run
 * first. Every object is made through Make, which attaches a child and zeroes its local position.
 * Effect and the coin items become prefabs through Host.MakePrefab, so they serve only as sources
 * to copy from.
 */
using UnityEngine;

/// <summary>
/// Builds a level the way its scene holds it, from the game's own components: the hero with his scripts
/// and his model's clips, the shared objects, the managers, the HUD and the pieces of the course. Call the
/// builders inside a scene's build (Host.AddScene).
/// </summary>
public static class Level
{
	/// <summary>
	/// Each name becomes a clip on the hero's Animation, registered under exactly this name.
	/// </summary>
	public static readonly string[] PlayerClips = { "run", "jump", "fall", "Multijump", "death", "crouching", "put_sheep", "sink", "hit", "finish" };

	/// <summary>The first level: ground with a gap and a hazard in it, two sheep and a coin on the way, the finish.</summary>
	public static void Mapa002()
	{
		Shared();
		// Worked layout: ground spans x −5 to 20 and 24 to 60 with its top at 0, which leaves a
		// 4-unit gap from 20 to 24. The hazard fills that gap with its top at −3, below the ground
		// surface. The hero starts at x 1, y 1.1.
		Player(1, 1.1f);
		Ground(-5, 20);
		Ground(24, 60);
		Hazard(20, 24, -3);
		// Both sheep and the coin sit one unit above the ground, one sheep on each side of the
		// gap. The finish at x 50 stands on the second stretch of ground.
		Sheep(8, 1);
		Sheep(30, 1);
		Coin(14, 1, 1);
		Finish(50);
		GameObject analytics = new GameObject("_Analytics");
		analytics.AddComponent<RewardBundle>().Bundle = "com.example.platformer";
		analytics.AddComponent<AnalyticsSessionManager>();
	}

	/// <summary>
	/// With a parent, the new object is attached and moved onto the parent's origin, so callers
	/// must set any world position after this call. With no parent, the object stays at the root
	/// untouched.
	/// </summary>
	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	/// <summary>
	/// Adds an AudioSource that does not play on its own, with a half-second clip named like its
	/// object, and returns it cast with "as". The cast gives null unless T is AudioSource or one of
	/// its base types, so every call here passes AudioSource.
	/// </summary>
	static T Sound<T>(string name, GameObject parent) where T : Component
	{
		AudioSource source = Make(name, parent).AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = new AudioClip { name = name, length = 0.5f };
		return source as T;
	}

	/// <summary>A copy-source for effects, kept out of the scene as a prefab.</summary>
	public static NcParticleSystem Effect(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleEmitter>();
		NcParticleSystem effect = go.AddComponent<NcParticleSystem>();
		Host.MakePrefab(go);
		return effect;
	}

	/// <summary>CapsulePlayer, standing at x, y, with his model anim_01 and its clips.</summary>
	public static GameObject Player(float x, float y)
	{
		GameObject player = Make("CapsulePlayer", null);
		player.transform.position = new Vector3(x, y, 0);
		// Rotation is frozen so collisions cannot tip the capsule over. With height 2 centred on
		// the start height 1.1, the capsule spans y 0.1 to 2.1, just above the ground top at 0.
		player.AddComponent<Rigidbody>().freezeRotation = true;
		CapsuleCollider capsule = player.AddComponent<CapsuleCollider>();
		capsule.radius = 0.5f;
		capsule.height = 2f;
		GameObject model = Make("anim_01", player);
		Animation anim = model.AddComponent<Animation>();
		foreach (string clip in PlayerClips)
			anim.AddClip(new AnimationClip { length = 0.5f, wrapMode = clip == "run" ? WrapMode.Loop : WrapMode.Once }, clip);
		Make("hair_01", model);
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.x_add_axis = 1;
		player.AddComponent<PlayerJumping>();
		player.AddComponent<PlayerHealth>().ParticleSmokePrefab = Effect("ParticleSmoke").gameObject;
		player.AddComponent<Animation3D>().character_pointer = model.transform;
		player.AddComponent<PlayerCrouching>().ColliderSizeNew = 1;
		PlayerOnGround onGround = player.AddComponent<PlayerOnGround>();
		onGround.PlayerAnim = anim;
		// The hero's Run field points to the same NcParticleSystem that PlayerParticlesRefs holds,
		// not to a copy of it.
		onGround.Run = GameObject.Find("ParticlesHit").GetComponent<PlayerParticlesRefs>().Run;
		player.AddComponent<PlayerDeathRestartTimer>();
		player.AddComponent<PlayerCamera>().extra_position = new Vector3(3, 1, -10);
		player.AddComponent<PlayerStartPosition>();
		player.AddComponent<ActionMultijumpEnabler>();
		return player;
	}

	/// <summary>The objects every level holds: camera, sounds, effects, managers, HUD, pause and level-complete panels.</summary>
	public static GameObject Shared()
	{
		GameObject camera = Make("MainCamera", null);
		camera.AddComponent<Camera>();
		// The MainCamera tag is what lets Camera.main find this camera.
		camera.tag = "MainCamera";
		// These three sounds stay as named root objects; the returned sources are not kept.
		foreach (string name in new[] { "SoundDeath", "SoundWin", "SoundFreeze" })
			Sound<AudioSource>(name, null);
		GameObject particles = Make("ParticlesHit", null);
		PlayerParticlesRefs refs = particles.AddComponent<PlayerParticlesRefs>();
		refs.DeathSink = Make("DeathSink", particles).AddComponent<ParticleSystem>();
		refs.DeathSink.gameObject.active = false;
		GameObject run = Make("Run", particles);
		run.AddComponent<ParticleEmitter>();
		refs.Run = run.AddComponent<NcParticleSystem>();
		// This is an empty root object that Sheep parents every sheep under, so it must exist
		// before the first Sheep call.
		Make("AllWool", null);

		GameObject shared = Make("_Shared", null);
		shared.AddComponent<ConsumablesCache>();
		shared.AddComponent<PrefsCache>();
		GameObject fps = Make("GUI Text Fps", shared);
		FpsScript fpsScript = fps.AddComponent<FpsScript>();
		fpsScript.Text = fps.AddComponent<GUIText>();
		fpsScript.TextBevel = Make("Bevel", fps).AddComponent<GUIText>();
		// The nesting is _Shared → GUI Root (2D) → Camera. Both the popup anchor and the HUD hang
		// under that camera.
		GameObject guiCamera = Make("Camera", Make("GUI Root (2D)", shared));
		GameObject popups = Make("Anchor Popupy", guiCamera);

		GameObject complete = Make("Panel Level Complete", popups);
		complete.AddComponent<UIPanel>();
		complete.AddComponent<LevelCompleted>();
		Make("Label Sheeps", complete).AddComponent<UILabel>();
		Make("Label Gold", complete).AddComponent<UILabel>();
		// The panel is hidden together with its labels before it is stored in StoredRef. Program
		// watches its active flag to tell when the level is complete.
		complete.SetActiveRecursively(false);
		popups.AddComponent<CrossPrefabRef>().StoredRef = complete;
		GameObject paused = Make("Panel Paused", popups);
		paused.AddComponent<UIPanel>();
		paused.SetActiveRecursively(false);

		GameObject hud = Make("PanelHUD", guiCamera);
		hud.AddComponent<UIPanel>();
		UILabel wool = Make("Label Wool", hud).AddComponent<UILabel>();
		UILabel coins = Make("Label Coins", hud).AddComponent<UILabel>();
		GameObject pots = Make("Label Potions", hud);
		pots.AddComponent<UILabel>();
		pots.AddComponent<GetCheckpointPotions>();
		OnPauseHudHide hide = hud.AddComponent<OnPauseHudHide>();
		hide.Wool = wool.gameObject;
		hide.Coins = coins.gameObject;
		hide.Pots = pots;
		ActionButtonEnableClickOnStart buttons = hud.AddComponent<ActionButtonEnableClickOnStart>();
		// Each button gets its own child object under the HUD, and the typed component is returned
		// so the pause and attack buttons can be wired below.
		buttons.Jump = Button<ButtonJumpPress>("Button Jump", hud);
		buttons.Tumble = Button<ButtonTumblePress>("Button Tumble", hud);
		buttons.Pause = Button<ButtonPauseClick>("Button Pause", hud);
		buttons.Pause.OnPausedMenu = paused;
		buttons.Attack = Button<ButtonAttackPress>("Button Attack", hud);
		// Unlike the three root sounds made above, the attack sound is a child of the attack
		// button.
		buttons.Attack.SoundAttack = Sound<AudioSource>("SoundAttack", buttons.Attack.gameObject);

		WoolManager woolManager = Make("WoolManager", null).AddComponent<WoolManager>();
		woolManager.LabelWool = wool;
		woolManager.Sound = Sound<AudioSource>("SoundWool", woolManager.gameObject);
		CoinsManager coinsManager = Make("CoinsManager", null).AddComponent<CoinsManager>();
		coinsManager.LabelCoins = coins;
		coinsManager.Sound = Sound<AudioSource>("SoundCoin", coinsManager.gameObject);
		// Makes three coin item prefabs, worth 1, 5 and 25 coins in slots 0, 1 and 2 of
		// PrefabItems. That array must already have at least three slots, or the assignment
		// throws.
		for (int i = 0; i < 3; i++)
		{
			GameObject item = new GameObject("Item" + i);
			item.AddComponent<Rigidbody>();
			item.AddComponent<SphereCollider>().radius = 0.3f;
			GameObject pickup = Make("Pickup", item);
			pickup.AddComponent<CoinsPickup>().ValueInCoins = new[] { 1, 5, 25 }[i];
			// No BoxCollider is added here, so one must already be on Pickup once CoinsPickup is
			// added, for example through a RequireComponent on CoinsPickup. Otherwise GetComponent
			// gives null and this line throws.
			pickup.GetComponent<BoxCollider>().isTrigger = true;
			pickup.GetComponent<CoinsPickup>().Particles = Effect("CoinParticles");
			// The item becomes a prefab only after its Pickup child is set up, so the whole item
			// with its trigger is the source that gets copied.
			Host.MakePrefab(item);
			coinsManager.PrefabItems[i] = item;
		}
		return shared;
	}

	static T Button<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>Solid ground from left to right whose top is at top.</summary>
	public static GameObject Ground(float left, float right, float top = 0)
	{
		GameObject ground = Make("Ground", null);
		ground.tag = "ground";
		// Worked example: Ground(−5, 20) centres a 25 × 1 × 2 box at x 7.5, y −0.5. Its top face
		// lies at y 0 and it spans x −5 to 20.
		ground.transform.position = new Vector3((left + right) / 2, top - 0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(right - left, 1, 2);
		return ground;
	}

	/// <summary>A deadly trigger box from left to right, top at top.</summary>
	public static Deadly Hazard(float left, float right, float top)
	{
		GameObject hazard = Make("Water", null);
		// LayerMask.NameToLayer gives −1 for a layer name that is not defined, so the project must
		// define a layer named deadly.
		hazard.layer = LayerMask.NameToLayer("deadly");
		// Hazard(20, 24, −3) centres a 4 × 2 × 2 box at x 22, y −4. It fills x 20 to 24 and y −5
		// up to −3.
		hazard.transform.position = new Vector3((left + right) / 2, top - 1, 0);
		BoxCollider box = hazard.AddComponent<BoxCollider>();
		box.size = new Vector3(right - left, 2, 2);
		box.isTrigger = true;
		return hazard.AddComponent<Deadly>();
	}

	/// <summary>A sheep under AllWool.</summary>
	public static WoolPickup Sheep(float x, float y)
	{
		GameObject sheep = Make("Sheep", GameObject.Find("AllWool"));
		sheep.tag = "sheep";
		// The position is set only after Make, because Make has moved the sheep onto AllWool's
		// origin.
		sheep.transform.position = new Vector3(x, y, 0);
		BoxCollider box = sheep.AddComponent<BoxCollider>();
		box.isTrigger = true;
		WoolPickup wool = sheep.AddComponent<WoolPickup>();
		wool.Particles = Effect("WoolParticles");
		return wool;
	}

	/// <summary>A coin: its pickup trigger sits on a child.</summary>
	public static CoinsPickup Coin(float x, float y, int value)
	{
		GameObject coin = Make("Coin", null);
		coin.transform.position = new Vector3(x, y, 0);
		// Make puts this trigger child exactly on the coin's origin. As with the prefab items, its
		// BoxCollider must come with CoinsPickup.
		GameObject child = Make("Pickup", coin);
		CoinsPickup pickup = child.AddComponent<CoinsPickup>();
		child.GetComponent<BoxCollider>().isTrigger = true;
		pickup.ValueInCoins = value;
		pickup.Particles = Effect("CoinParticles");
		return pickup;
	}

	/// <summary>The finish trigger CubeFinish at x.</summary>
	public static PopupFinishTrigger Finish(float x)
	{
		GameObject finish = Make("CubeFinish", null);
		// Finish(50) makes a 1 × 3 × 2 box centred at y 1.5. It rises from the ground top at 0 up
		// to 3 and covers x 49.5 to 50.5.
		finish.transform.position = new Vector3(x, 1.5f, 0);
		BoxCollider box = finish.AddComponent<BoxCollider>();
		box.size = new Vector3(1, 3, 2);
		box.isTrigger = true;
		return finish.AddComponent<PopupFinishTrigger>();
	}
}
