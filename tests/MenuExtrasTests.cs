using UnityEngine;
using Xunit;

/// <summary>J20 settings, J21 sound, J22 language, J25 rewards, J26 credits, J27 cheats, J32 look and feel.</summary>
public class MenuExtrasTests : GameTest
{
	/// <summary>A button with its two state objects (on/off, casual/hard, left/right) as children.</summary>
	static T Toggle<T>(string name, out GameObject a, out GameObject b) where T : Component
	{
		GameObject go = Make(name, null, typeof(UIButton), typeof(T));
		a = Make(name + " A", go);
		b = Make(name + " B", go);
		return go.GetComponent<T>();
	}

	static UIAnchor Anchor(string name, UIAnchor.Side side, float x)
	{
		UIAnchor a = Add<UIAnchor>(name);
		a.side = side;
		a.relativeOffset = new Vector2(x, 0.2f);
		a.transform.localScale = new Vector3(100, 100, 1);
		return a;
	}

	static UILabel Label(string name, GameObject parent, string text, float scale)
	{
		UILabel l = Make(name, parent, typeof(UIFont), typeof(UILabel)).GetComponent<UILabel>();
		l.font = l.GetComponent<UIFont>();
		l.text = text;
		l.transform.localScale = new Vector3(scale, scale, 1);
		return l;
	}

	[Fact]
	public void DifficultyAndSideTogglesSaveShowAndShapeTheLevel()
	{
		GameObject casual = null, hard = null, left = null, right = null;
		DifficultyChanger diff = null;
		JumpActionOnRightChanger side = null;
		Load("MainMenu", () =>
		{
			diff = Toggle<DifficultyChanger>("Difficulty", out casual, out hard);
			diff.casual = casual;
			diff.hard = hard;
			side = Toggle<JumpActionOnRightChanger>("Side", out left, out right);
			side.left = left;
			side.right = right;
		});
		Assert.True(casual.active && !hard.active && right.active && !left.active);
		Host.Tap(diff.gameObject);
		Host.Tap(side.gameObject);
		Assert.True(hard.active && !casual.active && left.active && !right.active);
		Assert.Same(hard, diff.GetComponent<UIButton>().tweenTarget);
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("Difficulty"), PlayerPrefs.GetInt("JumpActionOnRight") });
		Host.Tap(side.gameObject);
		Assert.True(right.active && PlayerPrefs.GetInt("JumpActionOnRight") == 1);

		GameObject casualOnly = null, hardOnly = null;
		UIAnchor jump = null, attack = null;
		Host.SetScreen(1280, 320); // 2 inches at 160 dpi: the buttons grow by 1.3
		Load("Mapa_002", () =>
		{
			Make("_Shared", null, typeof(PrefsCache));
			casualOnly = Make("Casual only", null, typeof(DifficultyDisableEntity));
			casualOnly.GetComponent<DifficultyDisableEntity>().DisableOnHard = true;
			hardOnly = Make("Hard only", null, typeof(DifficultyDisableEntity));
			hardOnly.GetComponent<DifficultyDisableEntity>().DisableOnCasual = true;
			jump = Anchor("Jump", UIAnchor.Side.BottomLeft, 0.3f);
			attack = Anchor("Attack", UIAnchor.Side.BottomRight, -0.3f);
			UIAnchor tumble = Anchor("Tumble", UIAnchor.Side.BottomRight, -0.2f), pause = Anchor("Pause", UIAnchor.Side.TopRight, -0.1f);
			GameObject hud = Make("HUD", null, typeof(JumpActionOnRight), typeof(ActionButtonSizeFixer));
			JumpActionOnRight mirror = hud.GetComponent<JumpActionOnRight>();
			ActionButtonSizeFixer sizer = hud.GetComponent<ActionButtonSizeFixer>();
			mirror.ButJump = jump; mirror.ButAttack = attack; mirror.ButTumble = tumble; mirror.ButPause = pause;
			sizer.ButJump = jump.gameObject; sizer.ButAttack = attack.gameObject; sizer.ButTumble = tumble.gameObject; sizer.ButPause = pause.gameObject;
		});
		Assert.True(PrefsCache.HardMode && hardOnly.active && !casualOnly.active);
		Assert.Equal(new[] { UIAnchor.Side.BottomRight, UIAnchor.Side.BottomLeft }, new[] { jump.side, attack.side });
		Assert.True(jump.transform.localPosition.x > 0 && attack.transform.localPosition.x < 0);
		Assert.Equal(130f, jump.transform.localScale.x, 3);
		AssertNoExceptions();
	}

	[Fact]
	public void SoundAndMusicTogglesMuteSourcesHeroButtonsAndMusic()
	{
		AudioClip click = new AudioClip { name = "click", length = 0.5f };
		GameObject soundOn = null, soundOff = null, musicOn = null, musicOff = null;
		SoundSwitcher sound = null;
		MusicSwitcher music = null;
		PlayerMovement hero = null;
		AudioSource ambient = null, song = null;
		GameObject resume = null, bleat = null;
		Load("Mapa_002", () =>
		{
			hero = Add<PlayerMovement>("CapsulePlayer");
			hero.enabled = false;
			song = Make("Music", null, typeof(AudioSource), typeof(SoundMuterMusic)).audio;
			Make("Music Ep", null, typeof(AudioSource), typeof(MusicEpSetter)).audio.clip = new AudioClip { name = "meadow" };
			ambient = Add<AudioSource>("Ambient");
			SoundMuter muter = Add<SoundMuter>("Muter");
			muter.Sounds[0] = ambient;
			muter.SoundsNum = 1;
			sound = Toggle<SoundSwitcher>("Sound", out soundOn, out soundOff);
			sound.on = soundOn; sound.off = soundOff; sound.Muter = muter;
			music = Toggle<MusicSwitcher>("MusicButton", out musicOn, out musicOff);
			music.on = musicOn; music.off = musicOff; music.Muter = song.GetComponent<SoundMuterMusic>();
			resume = Make("Resume", null, typeof(SoundMuterMenu));
			resume.GetComponent<UIButtonSound>().audioClip = click;
			bleat = Add<PlaySoundInstance>("Bleat").gameObject;
			bleat.GetComponent<PlaySoundInstance>().Clip = click;
		});
		Host.Frame();
		Assert.True(song.isPlaying && song.loop && song.clip.name == "meadow" && soundOn.active && !soundOff.active);
		Host.Tap(resume);
		hero.PlaySound(click);
		Host.Tap(bleat);
		Assert.Equal(2, AudioSource.ClipsPlayedAtPoint.Count);
		Assert.Equal(1, GameObject.Find("click0").audio.OneShots);
		Host.Seconds(0.6f);
		Assert.Null(GameObject.Find("click0"));

		Host.Tap(sound.gameObject);
		Host.Frame();
		Host.Tap(resume);
		hero.PlaySound(click);
		Host.Tap(bleat);
		Assert.True(ambient.mute && soundOff.active && !soundOn.active && PlayerPrefs.GetInt("Sound") == 1);
		Assert.Equal(2, AudioSource.ClipsPlayedAtPoint.Count);
		Assert.Null(GameObject.Find("click0"));

		Host.Tap(music.gameObject);
		Assert.True(!song.isPlaying && musicOff.active && !musicOn.active);
		Host.Tap(music.gameObject);
		Assert.True(song.isPlaying && musicOn.active);
		AssertNoExceptions();
	}

	[Fact]
	public void ChosenLanguageIsSavedItsFlagSpinsAndAtlasesAreSwapped()
	{
		UIAtlas eng = Add<UIAtlas>("eng-Menu"), pol = Add<UIAtlas>("pol-Menu");
		foreach (UIAtlas a in new[] { eng, pol })
		{
			Host.MakePrefab(a.gameObject);
			Host.AddResource("localized/" + a.name, a);
		}
		GameObject engFlag = null, polFlag = null;
		UIAtlas menu = null;
		Load("MainMenu", () =>
		{
			GameObject flags = Make("Languages");
			engFlag = Make("eng", flags, typeof(LanguageChanger), typeof(RotateSelectedLanguage));
			polFlag = Make("pol", flags, typeof(LanguageChanger), typeof(RotateSelectedLanguage));
			foreach (GameObject f in new[] { engFlag, polFlag })
				f.GetComponent<LanguageChanger>().NewLanguage = f.GetComponent<RotateSelectedLanguage>().language = f.name;
			menu = Add<UIAtlas>("Menu");
			GameObject logo = Make("Logo", null, typeof(NGUISpriteLocalizer));
			logo.GetComponent<UISprite>().atlas = menu;
			logo.GetComponent<NGUISpriteLocalizer>().OnStart = false;
		});
		Assert.Same(eng, menu.replacement);
		Assert.NotEqual(0f, engFlag.transform.eulerAngles.y);

		Host.Tap(polFlag);
		Host.Frames(5);
		Assert.Equal("pol", PlayerPrefs.GetString("GameLanguage"));
		Assert.Same(pol, menu.replacement);
		Assert.Equal(0f, engFlag.transform.eulerAngles.y);
		Assert.Equal(345f, polFlag.transform.eulerAngles.y, 2);
		AssertNoExceptions();
	}

	[Fact]
	public void RatePopupOpensTheStorePageOnceAndForwardsTheClick()
	{
		GameObject main = null, chapters = null, rate = null, popup = null, rateNow = null;
		Load("MainMenu", () =>
		{
			Make("_Analytics", null, typeof(RewardBundle)).GetComponent<RewardBundle>().Bundle = "com.example.sheep";
			main = Make("Panel Main");
			chapters = Make("Panel Chapters");
			GameObject play = Make("Play", main, typeof(MenuOpenOther));
			play.GetComponent<MenuOpenOther>().ToOpen = chapters;
			play.GetComponent<MenuOpenOther>().ToClose = main;
			rate = Make("Rate", play, typeof(OpenMarketReward));
			popup = Make("Panel Rate", null, typeof(UIPanel));
			rateNow = Make("Rate now", popup, typeof(MarketReward));
			rate.GetComponent<OpenMarketReward>().PanelReward = popup.GetComponent<UIPanel>();
			chapters.SetActiveRecursively(false);
			popup.SetActiveRecursively(false);
		});
		Host.Tap(rate);
		Assert.True(popup.active && rateNow.active && main.active && !chapters.active);
		Host.Tap(rateNow);
		Assert.Equal(new[] { "market://details?id=com.example.sheep" }, Host.OpenedUrls);
		Assert.True(!popup.active && chapters.active && !main.active);

		main.SetActiveRecursively(true);
		chapters.SetActiveRecursively(false);
		Host.Tap(rate);
		Assert.True(!popup.active && chapters.active && Host.OpenedUrls.Count == 1);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(true, 3000, 10)]
	[InlineData(false, 0, 5)]
	public void RewardPopupGivesItsRewardOnceAndFreesBackAndQuit(bool rewardSceneInBuild, int coins, int pots)
	{
		GameObject close = null;
		System.Type reward = rewardSceneInBuild ? typeof(Reward) : typeof(DownloadReward);
		Host.AddScene(rewardSceneInBuild ? "b84aeade6cc140f39ea952af3dfacb94" : "Downloaded",
			() => close = Make("Close", Make("Reward popup", null, reward), typeof(CloseReward)));
		Load("MainMenu", () => Make("Rewards", null, typeof(LoadReward)));
		Host.Frame();
		Assert.Equal(new[] { coins, pots }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots });
		Assert.False(MenuHwBack.On || QuitPanel.AllowQuit);

		Host.Tap(close);
		Assert.True(MenuHwBack.On && QuitPanel.AllowQuit && !close.transform.parent.gameObject.active);
		Host.LoadScene("MainMenu");
		Host.Frames(2);
		Assert.False(close.transform.parent.gameObject.active);
		Assert.Equal(new[] { coins, pots }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots });
		AssertNoExceptions();
	}

	[Fact]
	public void CreditsAreLaidOutScrollEndInTheMenuAndEscapeGoesBack()
	{
		Host.AddScene("MainMenu", () => { });
		GameObject roll = null, names = null;
		CreditsEntry thanks = null;
		Load("Credits", () =>
		{
			roll = Make("Roll", null, typeof(CreditsSetup), typeof(CreditsScroller));
			roll.GetComponent<CreditsSetup>().EntriesDistance = 20;
			roll.GetComponent<CreditsScroller>().Speed = 100;
			GameObject code = Make("Code", roll, typeof(CreditsEntry));
			Label("Role", code, "Programming", 30);
			names = Label("Names", code, "Ann\nBob", 20).gameObject;
			thanks = Add<CreditsEntry>("Thanks", roll);
			Label("Role", thanks.gameObject, "Thanks", 30);
			CreditsEnd end = thanks.gameObject.AddComponent<CreditsEnd>();
			end.WaitAfter = 1;
			end.LevelToLoad = "MainMenu";
			Add<CreditsBack>("Back").LevelToLoad = "MainMenu";
		});
		Assert.Equal(-40f, names.transform.localPosition.y, 3);
		Assert.Equal(-100f, thanks.transform.localPosition.y, 3); // 30 + 10 + 2 lines of 20, then 20 apart
		Host.Seconds(1);
		Assert.Equal(-348f, roll.transform.localPosition.y, 2);

		Host.SetVisible(thanks.gameObject, true);
		Host.SetVisible(thanks.gameObject, false);
		Host.Seconds(0.9f);
		Assert.Equal("Credits", Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Host.LoadScene("Credits");
		Host.PressKey(KeyCode.Escape);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(CreditsEnd.DoEnd);

		GameObject first = null, second = null;
		Load("Outro", () =>
		{
			first = Make("Slide 1");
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
		GameObject root = null, fps = null, shot = null, reset = null;
		GameObject[] adds = null;
		GUIText text = null;
		Host.AddScene("Cheats", () =>
		{
			root = Make("UI Root Cheats");
			adds = new[] { Make("Gold", root, typeof(MenuAddGold)), Make("Potions", root, typeof(MenuAddPotions)),
				Make("Wool", root, typeof(MenuAddWool)), Make("All levels", root, typeof(MenuEnableAllLevels)) };
			reset = Make("Reset", root, typeof(MenuPrefsReset));
			FpsScript readout = Make("GUI Text Fps", null, typeof(GUIText), typeof(FpsScript)).GetComponent<FpsScript>();
			text = readout.Text = readout.guiText;
			readout.TextBevel = Make("Bevel", readout.gameObject, typeof(GUIText)).guiText;
			readout.TextBevel.material = new Material("");
			fps = Make("Fps", root, typeof(FpsEnabler));
			shot = Make("Screenshot", root, typeof(ScreenshotSaver));
			shot.GetComponent<ScreenshotSaver>().CloseBeforeScreen = root;
			shot.GetComponent<ScreenshotSaver>().FPS = readout;
		});
		Load("Mapa_2-3", () =>
		{
			Make("MainCamera").transform.position = new Vector3(50, 5, 0);
			Make("CapsulePlayer", null, typeof(PlayerStartPosition)).transform.position = new Vector3(10, 0, 0);
			Make("CubeFinish").transform.position = new Vector3(200, 10, 0);
			Add<LoadCheats>("Cheats loader");
		});
		Host.Seconds(0.6f);
		Assert.StartsWith("(Mapa_2-3) C\n50 (50)\nx:20.00 y:50.00", text.text);

		foreach (GameObject button in adds)
			Host.Tap(button);
		Assert.Equal(new[] { 1000, 500, 100 }, new[] { ConsumablesCache.Coins, ConsumablesCache.Pots, ConsumablesCache.Wool });
		Assert.Equal(1, PlayerPrefs.GetInt("chapter5") * PlayerPrefs.GetInt(LevelHelper.FormatLevelCompleted(5, 10)));
		Host.Tap(reset);
		Assert.True(ConsumablesCache.Coins == 0 && !PlayerPrefs.HasKey("chapter5"));

		Host.Tap(fps);
		Assert.False(text.enabled || text.transform.GetChild(0).guiText.enabled);
		Host.Tap(shot);
		Assert.False(root.active);
		Assert.EndsWith(" 2-3 x20 y50.png", Assert.Single(Host.Screenshots));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData("gradient")]
	[InlineData("quad")]
	[InlineData("pulsers")]
	[InlineData("cloud")]
	[InlineData("title")]
	[InlineData("demo")]
	public void LookAndFeelHelpersDoWhatTheirCodeSays(string helper)
	{
		switch (helper)
		{
			case "gradient":
				Camera cam = null;
				Load("Mapa_002", () =>
				{
					cam = Make("Main Camera", null, typeof(Camera), typeof(GradientBackground)).camera;
					cam.far = 101;
					cam.fieldOfView = 90; // 200 high at 100 away
				});
				Transform plane = cam.transform.Find("Gradient Plane");
				Mesh m = plane.GetComponent<MeshFilter>().mesh;
				Assert.Equal(new[] { 0, 1, 2, 1, 3, 2 }, m.triangles);
				Assert.Equal(new[] { Color.cyan, Color.cyan, Color.magenta, Color.magenta }, m.colors);
				Assert.Equal(-200f, m.vertices[3].y, 2);
				Assert.Equal(100f, plane.localPosition.y, 2);
				Assert.True(cam.clearFlags == CameraClearFlags.Depth && plane.gameObject.layer == LayerMask.NameToLayer("back_gradient"));
				break;
			case "quad":
				UIAtlas atlas = Add<UIAtlas>("Map");
				atlas.spriteMaterial = new Material("") { mainTexture = new Texture { width = 256, height = 256 } };
				atlas.spriteList.Add(new UIAtlas.Sprite { name = "cloud", outer = new Rect(64, 0, 64, 128) });
				NguiQuad quad = Add<NguiQuad>("Cloud");
				quad.RegenMesh(atlas, "cloud", UIWidget.Pivot.Center, Color.cyan);
				Mesh q = quad.GetComponent<MeshFilter>().mesh;
				Assert.Equal(new[] { new Vector3(0.5f, 0.5f), new Vector3(0.5f, -0.5f), new Vector3(-0.5f, -0.5f), new Vector3(-0.5f, 0.5f) }, q.vertices);
				Assert.Equal(new[] { new Vector2(0.5f, 1f), new Vector2(0.5f, 0.5f), new Vector2(0.25f, 0.5f), new Vector2(0.25f, 1f) }, q.uv);
				Assert.Equal(Color.cyan, q.colors[2]);
				break;
			case "pulsers":
				UILabel label = null;
				UISprite sprite = null;
				Load("MainMenu", () =>
				{
					label = Make("Tap to play", null, typeof(UILabel), typeof(LabelColorPulser)).GetComponent<UILabel>();
					sprite = Make("Arrow", null, typeof(UISprite), typeof(SpriteColorPulser)).GetComponent<UISprite>();
					sprite.GetComponent<SpriteColorPulser>().G = 0.5f;
				});
				float lo = 1, hi = 0;
				for (int i = 0; i < 1000; i++) // one period is 2 pi^2 s
				{
					Host.Frame();
					lo = Mathf.Min(lo, label.color.r);
					hi = Mathf.Max(hi, label.color.a);
				}
				Assert.Equal(0.8f, lo, 2);
				Assert.Equal(1f, hi, 2);
				Assert.Equal(label.color.r * 0.5f, sprite.color.g, 4);
				break;
			case "cloud":
				Rigidbody hero = null;
				BoxCollider real = null;
				Load("Mapa_002", () =>
				{
					real = Make("Cloud", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
					real.gameObject.layer = LayerMask.NameToLayer("platforma");
					real.size = new Vector3(4, 0.5f, 1);
					BoxCollider zone = Make("Cloud zone", real.gameObject, typeof(BoxCollider), typeof(CloudCollisionDetector)).GetComponent<BoxCollider>();
					zone.isTrigger = true;
					zone.size = new Vector3(4, 6, 1);
					zone.GetComponent<CloudCollisionDetector>().RealCollider = real;
					hero = Make("CapsulePlayer", null, typeof(CapsuleCollider), typeof(Rigidbody)).rigidbody;
					hero.tag = "Player";
					hero.transform.position = new Vector3(0, -2.5f, 0);
					hero.velocity = new Vector3(0, 12, 0);
				});
				Host.Seconds(0.5f);
				Assert.True(hero.transform.position.y > 1.5f && hero.velocity.y > 0); // passed up through the cloud
				break;
			case "title":
				PauseChapterShow show = null;
				Load("Mapa_3-7", () =>
				{
					show = Add<PauseChapterShow>("Chapter title");
					GameObject t = show.gameObject;
					show.Meadow = Add<UISprite>("Meadow", t);
					show.Village = Add<UISprite>("Village", t);
					show.City = Add<UISprite>("City", t);
					show.Cave = Add<UISprite>("Cave", t);
					show.Castle = Add<UISprite>("Castle", t);
					show.City.transform.localScale = new Vector3(100, 30, 1);
					show.LabelLevel = Label("Level", t, "", 20);
				});
				Assert.Equal(new[] { "City", "Level" }, new[] { show.transform.GetChild(0).name, show.transform.GetChild(1).name });
				Assert.Equal(" 7", show.LabelLevel.text);
				Assert.Equal(-10f, show.City.transform.localPosition.x, 3);
				Assert.Equal(60f, show.LabelLevel.transform.localPosition.x, 3); // title's right edge plus the label's width
				break;
			case "demo":
				GameObject[] booms = { Make("Boom"), Make("Fire"), Make("Smoke") };
				foreach (GameObject b in booms)
					Host.MakePrefab(b);
				Load("Demo", () => Add<demoGUI>("GUI").explosions = booms);
				Host.Click(15, 15);
				Host.Click(1280 - 110, 45);
				Assert.True(GameObject.Find("Boom(Clone)").transform.position == new Vector3(0, 2, 0));
				Assert.True(GameObject.Find("Smoke(Clone)") != null && GameObject.Find("Fire(Clone)") == null);
				break;
		}
		AssertNoExceptions();
	}
}
