/*
 * Builds menu and look-and-feel scenes in code and checks what a player would see: saved
 * difficulty and control side, sound and music mutes, language flags and atlas swaps, the rating
 * and reward popups, scrolling credits, cheat buttons and several rendering helpers. Each test
 * makes its objects inside a Load callback with Make, Add and the local Toggle, Label and Set
 * helpers, keeping them in outer locals. It then steps the host by taps, key presses, frames or
 * seconds. The asserts read object states, saved prefs and static caches, and every test ends by
 * checking that no exception was logged.
 */
using UnityEngine;
using Xunit;

/// <summary>J20 settings, J21 sound, J22 language, J25 rewards, J26 credits, J27 cheats, J32 look and feel.</summary>
public class MenuExtrasTests : GameTest
{
	/// <summary>Sets a field by name, as the scene's inspector does.</summary>
	static void Set(Component c, string field, object value) { c.GetType().GetField(field).SetValue(c, value); }

	/// <summary>A toggle button whose two state objects (fields a and b) are its children.</summary>
	static T Toggle<T>(string name, string a, string b) where T : Component
	{
		// The component sits next to a UIButton, and its two state objects are made as its
		// children and stored by field name through Set. A misspelt field name makes GetField
		// return null, so the SetValue call throws.
		T t = Make(name, null, typeof(UIButton), typeof(T)).GetComponent<T>();
		Set(t, a, Make(a, t.gameObject));
		Set(t, b, Make(b, t.gameObject));
		return t;
	}

	static UILabel Label(string name, GameObject parent, string text, float scale)
	{
		// The label's font is a UIFont on the same object. The local scale stands for the text
		// height, which the credits test adds up when it checks entry spacing.
		UILabel l = Make(name, parent, typeof(UIFont), typeof(UILabel)).GetComponent<UILabel>();
		l.font = l.GetComponent<UIFont>();
		l.text = text;
		l.transform.localScale = new Vector3(scale, scale, 1);
		return l;
	}

	[Fact]
	public void DifficultyAndSideTogglesSaveShowAndShapeTheLevel()
	{
		DifficultyChanger diff = null;
		JumpActionOnRightChanger side = null;
		// Objects are made inside the callback so they belong to the loaded scene; the outer
		// locals keep them for the asserts after loading.
		Load("MainMenu", () =>
		{
			diff = Toggle<DifficultyChanger>("Difficulty", "casual", "hard");
			side = Toggle<JumpActionOnRightChanger>("Side", "left", "right");
		});
		// Before any tap the defaults show: casual difficulty and the jump action on the right.
		Assert.True(diff.casual.active && !diff.hard.active && side.right.active && !side.left.active);
		// One tap on each toggle flips its shown state object and saves the choice, which the
		// level read below depends on.
		Host.Tap(diff.gameObject);
		Host.Tap(side.gameObject);
		Assert.True(diff.hard.active && !diff.casual.active && side.left.active && !side.right.active);
		Host.Tap(side.gameObject); // back to the right: the level reads both saved settings

		DifficultyDisableEntity casualOnly = null, hardOnly = null;
		JumpActionOnRight hud = null;
		Host.SetScreen(1280, 320); // 2 inches at 160 dpi: the buttons grow by 1.3
		Load("Mapa_002", () =>
		{
			// PrefsCache is added to the level's shared object; the HardMode assert below reads
			// the difficulty saved in the menu through it.
			Add<PrefsCache>("_Shared");
			(casualOnly = Add<DifficultyDisableEntity>("Casual only")).DisableOnHard = true;
			(hardOnly = Add<DifficultyDisableEntity>("Hard only")).DisableOnCasual = true;
			hud = Make("HUD", null, typeof(JumpActionOnRight), typeof(ActionButtonSizeFixer)).GetComponent<JumpActionOnRight>();
			// Each action button gets an anchor scaled to 100. The same anchor is set on both
			// scripts by field name: as a UIAnchor on JumpActionOnRight and as its GameObject on
			// ActionButtonSizeFixer.
			foreach (string b in new[] { "Jump", "Attack", "Tumble", "Pause" })
			{
				UIAnchor a = Add<UIAnchor>(b);
				a.side = b == "Jump" ? UIAnchor.Side.BottomLeft : UIAnchor.Side.BottomRight;
				a.relativeOffset = new Vector2(b == "Jump" ? 0.3f : -0.3f, 0.2f);
				a.transform.localScale = new Vector3(100, 100, 1);
				Set(hud, "But" + b, a);
				Set(hud.GetComponent<ActionButtonSizeFixer>(), "But" + b, a.gameObject);
			}
		});
		// Hard was saved, so only the object flagged DisableOnCasual stays active.
		Assert.True(PrefsCache.HardMode && hardOnly.gameObject.active && !casualOnly.gameObject.active);
		// Although Jump was anchored bottom-left with a positive offset, the saved right-side
		// choice leaves it anchored bottom-right at positive x, and Attack mirrored to the left.
		Assert.True(hud.ButJump.side == UIAnchor.Side.BottomRight && hud.ButJump.transform.localPosition.x > 0);
		Assert.True(hud.ButAttack.side == UIAnchor.Side.BottomLeft && hud.ButAttack.transform.localPosition.x < 0);
		// 100 times the 1.3 growth for a 2-inch screen gives 130.
		Assert.Equal(130f, hud.ButJump.transform.localScale.x, 3);
		AssertNoExceptions();
	}

	[Fact]
	public void SoundAndMusicTogglesMuteSourcesHeroButtonsAndMusic()
	{
		// A half-second clip, so the one-shot object made for it can be seen to disappear after
		// 0.6 s.
		AudioClip click = new AudioClip { name = "click", length = 0.5f };
		GameObject resume = null;
		PlaySoundInstance bleat = null;
		SoundSwitcher sound = null;
		MusicSwitcher music = null;
		PlayerMovement hero = null;
		AudioSource ambient = null, song = null;
		Load("Mapa_002", () =>
		{
			hero = Add<PlayerMovement>("CapsulePlayer");
			hero.enabled = false;
			// The song source carries SoundMuterMusic; a second source with MusicEpSetter holds
			// the "meadow" clip that the song is expected to take and play looped.
			song = Make("Music", null, typeof(AudioSource), typeof(SoundMuterMusic)).audio;
			Make("Music Ep", null, typeof(AudioSource), typeof(MusicEpSetter)).audio.clip = new AudioClip { name = "meadow" };
			SoundMuter muter = Add<SoundMuter>("Muter");
			// The muter holds a fixed array with a separate count, and only its first slot is
			// filled here.
			muter.Sounds[0] = ambient = Add<AudioSource>("Ambient");
			muter.SoundsNum = 1;
			(sound = Toggle<SoundSwitcher>("Sound", "on", "off")).Muter = muter;
			(music = Toggle<MusicSwitcher>("MusicButton", "on", "off")).Muter = song.GetComponent<SoundMuterMusic>();
			resume = Make("Resume", null, typeof(SoundMuterMenu));
			resume.GetComponent<UIButtonSound>().audioClip = click;
			(bleat = Add<PlaySoundInstance>("Bleat")).Clip = click;
		});
		// One frame lets Start run, so the music is playing and the sound toggle shows its on
		// state.
		Host.Frame();
		Assert.True(song.isPlaying && song.loop && song.clip.name == "meadow" && sound.on.active && !sound.off.active);
		// Three click paths follow: a menu button's UIButtonSound, the hero's PlaySound and a
		// PlaySoundInstance tap.
		Host.Tap(resume);
		hero.PlaySound(click);
		Host.Tap(bleat.gameObject);
		// Two of them play at a point and one spawns a "click0" object that plays the clip once.
		Assert.True(AudioSource.ClipsPlayedAtPoint.Count == 2 && GameObject.Find("click0").audio.OneShots == 1);
		Host.Seconds(0.6f);
		Assert.Null(GameObject.Find("click0")); // gone after the clip

		// Sound off: after a frame the ambient source is muted and the same three calls add no
		// clips and spawn no object.
		Host.Tap(sound.gameObject);
		Host.Frame();
		Host.Tap(resume);
		hero.PlaySound(click);
		Host.Tap(bleat.gameObject);
		Assert.True(ambient.mute && sound.off.active && !sound.on.active);
		Assert.True(AudioSource.ClipsPlayedAtPoint.Count == 2 && GameObject.Find("click0") == null);

		// Music toggles on its own: off stops the song and on restarts it.
		Host.Tap(music.gameObject);
		Assert.True(!song.isPlaying && music.off.active && !music.on.active);
		Host.Tap(music.gameObject);
		Assert.True(song.isPlaying && music.on.active);
		AssertNoExceptions();
	}

	[Fact]
	public void ChosenLanguageIsSavedItsFlagSpinsAndAtlasesAreSwapped()
	{
		// Both atlases are made prefabs and registered as resources under "localized/" plus their
		// names, so the language change can find the "pol" art by that path.
		UIAtlas eng = Add<UIAtlas>("eng-Menu"), pol = Add<UIAtlas>("pol-Menu");
		foreach (UIAtlas a in new[] { eng, pol })
		{
			Host.MakePrefab(a.gameObject);
			Host.AddResource("localized/" + a.name, a);
		}
		GameObject engFlag = null, polFlag = null;
		Load("MainMenu", () =>
		{
			GameObject flags = Make("Languages");
			engFlag = Make("eng", flags, typeof(LanguageChanger), typeof(RotateSelectedLanguage));
			polFlag = Make("pol", flags, typeof(LanguageChanger), typeof(RotateSelectedLanguage));
			foreach (GameObject f in new[] { engFlag, polFlag })
				f.GetComponent<LanguageChanger>().NewLanguage = f.GetComponent<RotateSelectedLanguage>().language = f.name;
			NGUISpriteLocalizer logo = Add<NGUISpriteLocalizer>("Logo");
			logo.GetComponent<UISprite>().atlas = eng; // the scene holds the English art
			logo.OnStart = false;
		});
		// Before any tap the English atlas has no replacement.
		Assert.Null(eng.replacement);
		// The selected flag is turned away from zero at load.
		Assert.NotEqual(0f, engFlag.transform.eulerAngles.y);

		Host.Tap(polFlag);
		// Five frames let the flag rotations and the atlas swap take effect.
		Host.Frames(5);
		Assert.Equal("pol", PlayerPrefs.GetString("GameLanguage"));
		Assert.Same(pol, eng.replacement);
		// The previously selected flag returns to zero while the newly selected one has turned to
		// 345 degrees.
		Assert.Equal(0f, engFlag.transform.eulerAngles.y);
		Assert.Equal(345f, polFlag.transform.eulerAngles.y, 2);

		// Choosing English again clears the replacement.
		Host.Tap(engFlag);
		Host.Frame();
		Assert.Null(eng.replacement);
		Assert.DoesNotContain(Host.Logs, l => l.Key == LogType.Error || l.Key == LogType.Exception);
	}

	[Fact]
	public void RatePopupOpensTheStorePageOnceAndForwardsTheClick()
	{
		GameObject rate = null, popup = null;
		OpenWebsite site = null;
		Load("MainMenu", () =>
		{
			// The bundle name on RewardBundle is the id that the store page address is built from.
			Add<RewardBundle>("_Analytics").Bundle = "com.example.sheep";
			site = Add<OpenWebsite>("Website");
			popup = Make("Panel Rate", null, typeof(UIPanel));
			Make("Rate now", popup, typeof(MarketReward));
			rate = Make("Rate", site.gameObject, typeof(OpenMarketReward));
			rate.GetComponent<OpenMarketReward>().PanelReward = popup.GetComponent<UIPanel>();
			// The popup starts hidden with all its children.
			popup.SetActiveRecursively(false);
		});
		// The first tap opens the popup instead of any page.
		Host.Tap(rate);
		Assert.True(popup.active && Host.OpenedUrls.Count == 0);
		// Tapping "Rate now" opens the store page and forwards the click to the website, then
		// hides the popup and marks the game rated, so the next tap on Rate opens the site
		// directly.
		Host.Tap(popup.transform.GetChild(0).gameObject);
		Host.Tap(rate); // rated: straight on, no popup
		Assert.Equal(new[] { "market://details?id=com.example.sheep", site.Path, site.Path }, Host.OpenedUrls);
		Assert.False(popup.active);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(true, 3000, 10)]
	[InlineData(false, 0, 5)]
	public void RewardPopupGivesItsRewardOnceAndFreesBackAndQuit(bool rewardSceneInBuild, int coins, int pots)
	{
		GameObject close = null;
		// Reward is used when its scene is in the build and DownloadReward otherwise. The two rows
		// expect 3000 coins and 10 pots, or none and 5.
		System.Type reward = rewardSceneInBuild ? typeof(Reward) : typeof(DownloadReward);
		// The popup lives in its own scene under one of two names; LoadReward in the menu brings
		// it in.
		Host.AddScene(rewardSceneInBuild ? "b84aeade6cc140f39ea952af3dfacb94" : "Downloaded",
			() => close = Make("Close", Make("Reward popup", null, reward), typeof(CloseReward)));
		Load("MainMenu", () => Add<LoadReward>("Rewards"));
		Host.Frame();
		Assert.Equal(new[] { coins, pots }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots });
		// While the popup is up, hardware back and quitting are both blocked.
		Assert.False(MenuHwBack.On || QuitPanel.AllowQuit);

		// Closing frees back and quit and hides the popup's root.
		Host.Tap(close);
		Assert.True(MenuHwBack.On && QuitPanel.AllowQuit && !close.transform.parent.gameObject.active);
		// After the menu reloads, the popup stays hidden and the totals are unchanged, so the
		// reward is given only once.
		Host.LoadScene("MainMenu");
		Host.Frames(2);
		Assert.False(close.transform.parent.gameObject.active);
		Assert.Equal(new[] { coins, pots }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots });
		AssertNoExceptions();
	}

	[Fact]
	public void CreditsAreLaidOutScrollEndInTheMenuAndEscapeGoesBack()
	{
		// An empty MainMenu scene exists so that the end of the credits and Escape have somewhere
		// to load.
		Host.AddScene("MainMenu", () => { });
		GameObject roll = null, thanks = null;
		Load("Credits", () =>
		{
			roll = Make("Roll", null, typeof(CreditsSetup), typeof(CreditsScroller));
			// Entries are stacked by their label heights plus EntriesDistance, and the roll then
			// moves up at Speed units a second.
			roll.GetComponent<CreditsSetup>().EntriesDistance = 20;
			roll.GetComponent<CreditsScroller>().Speed = 100;
			GameObject code = Make("Code", roll, typeof(CreditsEntry));
			Label("Role", code, "Programming", 30);
			Label("Names", code, "Ann\nBob", 20);
			thanks = Make("Thanks", roll, typeof(CreditsEntry));
			Label("Role", thanks, "Thanks", 30);
			CreditsEnd end = thanks.AddComponent<CreditsEnd>();
			end.WaitAfter = 1;
			end.LevelToLoad = "MainMenu";
			Add<CreditsBack>("Back").LevelToLoad = "MainMenu";
		});
		Assert.Equal(-100f, thanks.transform.localPosition.y, 3); // 30 + 10 + 2 lines of 20, then 20 apart
		Host.Seconds(1);
		Assert.Equal(-348f, roll.transform.localPosition.y, 2);

		// Becoming visible and then hidden starts the end countdown. With WaitAfter at 1 s, the
		// menu is not yet loaded at 0.9 s and is loaded by 1.1 s.
		Host.SetVisible(thanks, true);
		Host.SetVisible(thanks, false);
		Host.Seconds(0.9f);
		Assert.Equal("Credits", Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// Escape during the credits goes back to the menu through CreditsBack and leaves DoEnd
		// false.
		Host.LoadScene("Credits");
		Host.PressKey(KeyCode.Escape);
		Assert.True(Application.loadedLevelName == "MainMenu" && !CreditsEnd.DoEnd);

		GameObject first = null, second = null;
		Load("Outro", () =>
		{
			first = Make("Slide 1");
			// OutroNext is a child of the first slide; tapping it hides that slide and shows the
			// one set as next.
			Add<OutroNext>("Next", first).next = second = Make("Slide 2");
			second.SetActiveRecursively(false);
		});
		Host.Tap(first.transform.GetChild(0).gameObject);
		Assert.True(!first.active && second.active);
		AssertNoExceptions();
	}

	[Fact]
	public void CheatsAddUnlockResetShowFpsAndNameTheScreenshot()
	{
		GameObject root = null, fps = null;
		GameObject[] adds = null;
		GUIText text = null;
		// The cheat UI is in its own scene, which LoadCheats in the level brings in.
		Host.AddScene("Cheats", () =>
		{
			root = Make("UI Root Cheats");
			adds = new[] { Make("Gold", root, typeof(MenuAddGold)), Make("Potions", root, typeof(MenuAddPotions)),
				Make("Wool", root, typeof(MenuAddWool)), Make("All levels", root, typeof(MenuEnableAllLevels)), Make("Reset", root, typeof(MenuPrefsReset)) };
			FpsScript readout = Make("GUI Text Fps", null, typeof(GUIText), typeof(FpsScript)).GetComponent<FpsScript>();
			text = readout.Text = readout.guiText;
			readout.TextBevel = Make("Bevel", readout.gameObject, typeof(GUIText)).guiText;
			fps = Make("Fps", root, typeof(FpsEnabler));
			ScreenshotSaver saver = Add<ScreenshotSaver>("Screenshot", root);
			saver.CloseBeforeScreen = root;
			saver.FPS = readout;
		});
		Load("Mapa_2-3", () =>
		{
			// Camera x 50 lies 40 of the 190 from the start at 10 to the finish at 200, which is
			// 21.05 per cent. Its y 5 is half the finish height 10, giving y:50.00.
			Make("MainCamera").transform.position = new Vector3(50, 5, 0);
			Make("CapsulePlayer", null, typeof(PlayerStartPosition)).transform.position = new Vector3(10, 0, 0);
			Make("CubeFinish").transform.position = new Vector3(200, 10, 0);
			Add<LoadCheats>("Cheats loader");
		});
		// 0.6 s lets the fps readout write its text at least once.
		Host.Seconds(0.6f);
		Assert.StartsWith("(Mapa_2-3) C\n50 (50)\nx:21.05 y:50.00", text.text); // x from the start at 10 to the finish at 200

		// The first four cheats add gold, potions and wool and unlock all levels; Reset is kept
		// for later.
		for (int i = 0; i < 4; i++)
			Host.Tap(adds[i]);
		Assert.Equal(new[] { 1000, 500, 100 }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots, ConsumablesCache.Wool });
		// The product is 1 only if both keys are 1: chapter 5 unlocked and its tenth level marked
		// completed.
		Assert.Equal(1, PlayerPrefs.GetInt("chapter5") * PlayerPrefs.GetInt(LevelHelper.FormatLevelCompleted(5, 10)));
		Host.Tap(adds[4]);
		// Reset zeroes the coins and deletes the unlock keys.
		Assert.True(ConsumablesCache.Coins == 0 && !PlayerPrefs.HasKey("chapter5"));

		// The Fps button hides both the readout and its bevel text.
		Host.Tap(fps);
		Assert.False(text.enabled || text.transform.GetChild(0).guiText.enabled);
		// The screenshot closes the cheat root first. The file name ends with the level's short
		// name and the rounded position from the readout.
		Host.Tap(root.transform.Find("Screenshot").gameObject);
		Assert.False(root.active);
		Assert.EndsWith(" 2-3 x21.05 y50.png", Assert.Single(Host.Screenshots));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData("gradient")]
	[InlineData("quad")]
	[InlineData("pulsers")]
	[InlineData("cloud")]
	[InlineData("cave")]
	[InlineData("title")]
	[InlineData("demo")]
	[InlineData("steps")]
	[InlineData("fade")]
	public void LookAndFeelHelpersDoWhatTheirCodeSays(string helper)
	{
		if (helper == "gradient")
		{
			Camera cam = null;
			Load("MainMenu", () =>
			{
				cam = Add<Camera>("Main Camera");
				// The asserted rows span 200 units, the view height at 100 away with a 90 degree
				// field of view.
				cam.far = 101;
				cam.fieldOfView = 90; // 200 high at 100 away
				cam.gameObject.AddComponent<GradientBackground>().ColorsArray = new[] { Color.cyan, Color.magenta, Color.white };
			});
			Transform plane = cam.transform.Find("Gradient Plane");
			Mesh m = plane.GetComponent<MeshFilter>().mesh;
			// Three colours give three rows of two vertices, joined by four triangles, two for
			// each band between rows.
			Assert.Equal(new[] { 0, 1, 2, 1, 3, 2, 2, 3, 4, 3, 5, 4 }, m.triangles);
			Assert.Equal(Color.white, m.colors[5]);
			for (int row = 0; row < 3; row++) // top to bottom of the view
				Assert.Equal(100f - 100f * row, plane.TransformPoint(m.vertices[2 * row + 1]).y, 3);
			// The camera is left to clear depth only, so the plane shows as the background.
			Assert.Equal(CameraClearFlags.Depth, cam.clearFlags);
		}
		else if (helper == "quad")
		{
			UIAtlas atlas = Add<UIAtlas>("Map");
			// The sprite covers x 64 to 128 and y 0 to 128 of a 256 texture. So u runs 0.25 to
			// 0.5, and v, counted from the bottom, runs from 1 down to 0.5.
			atlas.spriteMaterial = new Material("") { mainTexture = new Texture { width = 256, height = 256 } };
			atlas.spriteList.Add(new UIAtlas.Sprite { name = "cloud", outer = new Rect(64, 0, 64, 128) });
			NguiQuad quad = Add<NguiQuad>("Cloud");
			quad.RegenMesh(atlas, "cloud", UIWidget.Pivot.Center, Color.cyan);
			Mesh q = quad.GetComponent<MeshFilter>().mesh;
			// With a centre pivot, the unit quad's corners lie at plus and minus 0.5.
			Assert.True(q.vertices[0] == new Vector3(0.5f, 0.5f) && q.vertices[2] == new Vector3(-0.5f, -0.5f));
			Assert.True(q.uv[0] == new Vector2(0.5f, 1f) && q.uv[2] == new Vector2(0.25f, 0.5f) && q.colors[3] == Color.cyan);
		}
		else if (helper == "pulsers")
		{
			UILabel label = Make("Tap to play", null, typeof(UILabel), typeof(LabelColorPulser)).GetComponent<UILabel>();
			UISprite sprite = Make("Arrow", null, typeof(UISprite), typeof(SpriteColorPulser)).GetComponent<UISprite>();
			float lo = 1, hi = 0;
			for (int i = 0; i < 1000; i++) // a period is 2 s
			{
				Host.Frame();
				lo = Mathf.Min(lo, label.color.r);
				hi = Mathf.Max(hi, label.color.a);
			}
			// Over many periods the red channel dips to 0.8 and alpha reaches 1.
			Assert.Equal(new[] { 0.8, 1 }, new[] { System.Math.Round(lo, 2), System.Math.Round(hi, 2) });
			// Both pulsers end on the same colour.
			Assert.Equal(label.color, sprite.color);
		}
		else if (helper == "cloud")
		{
			Rigidbody[] heroes = new Rigidbody[2];
			BoxCollider high = null;
			Load("Mapa_002", () =>
			{
				for (int i = 0; i < 2; i++)
				{
					BoxCollider real = Add<BoxCollider>("Cloud");
					real.transform.position = new Vector3(10 * i, 0, 0);
					// Each cloud starts on the "platforma" layer with a CloudCollisionDetector
					// pointing at its own collider.
					real.gameObject.layer = LayerMask.NameToLayer("platforma");
					real.gameObject.AddComponent<CloudCollisionDetector>().RealCollider = high = real;
					heroes[i] = Make("CapsulePlayer", null, typeof(CapsuleCollider), typeof(Rigidbody)).rigidbody;
					heroes[i].tag = "Player";
				}
				// The first hero starts below his cloud and moves up at 12; the second starts
				// above the other cloud and falls.
				heroes[0].transform.position = new Vector3(0, -2.5f, 0);
				heroes[0].velocity = new Vector3(0, 12, 0);
				heroes[1].transform.position = new Vector3(10, 3, 0);
			});
			Host.Seconds(0.5f);
			Assert.True(heroes[0].transform.position.y > 1.5f && heroes[0].velocity.y > 0); // up through the cloud from below
			Host.Seconds(0.5f);
			Assert.Equal(1.5f, heroes[1].transform.position.y, 2); // down onto one from above: it turns solid under him
			// Landing from above makes that collider solid and moves it to layer 0, and the hero
			// stops there.
			Assert.True(!high.isTrigger && high.gameObject.layer == 0 && heroes[1].velocity.y == 0);
		}
		else if (helper == "cave")
		{
			// The reported device is an OpenGL ES-CM 1.1 one.
			Host.SetGraphicsDevice("Stand-in renderer", "OpenGL ES-CM 1.1");
			Light[] lights = new Light[2];
			GameObject cave = null;
			Load("Mapa_4-3", () => // chapter 5
			{
				GameObject all = Make("AllLights");
				lights[0] = Add<Light>("Ambient", all);
				lights[1] = Add<Light>("Torch", all);
				lights[0].gameObject.active = lights[1].gameObject.active = false;
				cave = Make("Cave lights", null, typeof(EnableLightOnCaveLevels));
			});
			Assert.True(lights[0].gameObject.active && lights[1].gameObject.active && !cave.active); // an old device lights the cave
			// Both lights get fixed intensities: 0.39 for the first and 0.98 for the second.
			Assert.Equal(new[] { 0.39f, 0.98f }, new[] { lights[0].intensity, lights[1].intensity });
		}
		else if (helper == "title")
		{
			PauseChapterShow show = null;
			Load("Mapa_3-7", () =>
			{
				show = Add<PauseChapterShow>("Chapter title");
				foreach (string n in new[] { "Meadow", "Village", "City", "Cave", "Castle" })
					Set(show, n, Add<UISprite>(n, show.gameObject));
				show.City.transform.localScale = new Vector3(100, 30, 1);
				show.LabelLevel = Label("Level", show.gameObject, "", 20);
			});
			// Of the five chapter sprites only City is left, next to the label, and the label
			// shows the level number " 7".
			Assert.True(show.transform.childCount == 2 && show.City && show.LabelLevel.text == " 7");
			// The 100-wide City title is centred at -10, so its right edge is at 40.
			Assert.Equal(-10f, show.City.transform.localPosition.x, 3);
			Assert.Equal(60f, show.LabelLevel.transform.localPosition.x, 3); // the title's right edge plus the label's width
		}
		else if (helper == "steps")
		{
			Animation anim = Make("anim_01", null, typeof(Animation)).animation;
			// A 6 s run clip, with a silent source that is not played on awake until the added
			// event fires.
			anim.AddClip(new AnimationClip { length = 6 }, "run");
			anim.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
			anim.audio.playOnAwake = false;
			anim.gameObject.AddComponent<AddRunEvents>();
			anim.Play("run");
			Host.Seconds(4.9f);
			Assert.False(anim.audio.isPlaying);
			Host.Seconds(0.2f);
			Assert.True(anim.audio.isPlaying); // the run clip's event at 5 s
		}
		else if (helper == "fade")
		{
			GameObject popup = Make("Popup", null, typeof(UIPanel), typeof(TweenPanelAlpha));
			// The fade is to alpha 0 over 0.5 s.
			UITweener tween = TweenPanelAlpha.Begin(popup, 0.5f, 0f);
			Assert.Same(popup.GetComponent<TweenPanelAlpha>(), tween); // the panel's own tween, no other added
			Host.Seconds(0.6f);
			Assert.Equal(0f, popup.GetComponent<UIPanelAlpha>().alpha);
		}
		else
		{
			GameObject[] booms = { Make("Boom"), Make("Fire"), Make("Smoke") };
			foreach (GameObject b in booms)
				Host.MakePrefab(b);
			Load("Demo", () => Add<demoGUI>("GUI").explosions = booms);
			// Two clicks on the demo GUI: afterwards Boom is placed at (0, 2, 0) and Smoke is
			// spawned, but Fire is not.
			Host.Click(15, 15);
			Host.Click(1280 - 110, 45);
			Assert.True(GameObject.Find("Boom(Clone)").transform.position == new Vector3(0, 2, 0));
			Assert.True(GameObject.Find("Smoke(Clone)") != null && GameObject.Find("Fire(Clone)") == null);
		}
		AssertNoExceptions();
	}
}
