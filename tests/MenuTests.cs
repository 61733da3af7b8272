/*
 * These tests drive the main menu, its sliding panels and the menu decorations inside a simulated
 * engine. Every test starts from Engine.Reset, builds the objects a scene would hold, advances
 * frames with Engine.Step, and then checks component state, PlayerPrefs, mixer values, the active
 * scene or captured console lines. The helpers build objects in the shape the editor gives them,
 * register slider roots as named assets, find the running instance of a type, and collect stdout
 * lines by prefix so that printed platform calls can be compared as strings. Static flags and
 * notification callbacks outlive a single test, so the tests that change them restore them in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests {
	/// <summary>
	/// One shared event with no event system behind it. Handlers are called directly with it, and
	/// none of the tests read its fields.
	/// </summary>
	static readonly PointerEventData Click = new PointerEventData(null);

	/// <summary>A UI Button as the editor makes it: CanvasRenderer, Image, Button.</summary>
	static GameObject UiButton(GameObject parent, string name) {
		// A null parent, as several tests pass, leaves the object at the root of the scene. The
		// Image matters because tests read overrideSprite through GetComponent<Image>.
		GameObject g = Make.Obj(name, parent);
		g.AddComponent<CanvasRenderer>();
		g.AddComponent<Image>();
		g.AddComponent<Button>();
		return g;
	}

	static Sprite Art(string name) {
		// Each call makes a new sprite over the whole 4x4 texture with a centred pivot, so
		// Assert.Same can tell two sprites with the same name apart.
		return Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// A slider as the editor holds it: root → "Canvas" (Canvas, ClassCanvasSliders) → the backdrop "panel" and "PanelMove" with
	/// the slider script, placed above the screen. A prefab is added as an asset first, so it gets no messages.
	/// </summary>
	static T Slider<T>(string name, bool prefab = true) where T : ClassBaseMenuSlider {
		GameObject root = new GameObject(name);
		// The root is registered before any child or script is added, so the asset already holds
		// the full hierarchy once this method returns.
		if (prefab) {
			Engine.AddAsset(name, root);
		}
		GameObject canvas = Make.Obj("Canvas", root);
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<ClassCanvasSliders>();
		GameObject panel = Make.Obj("panel", canvas);
		panel.AddComponent<CanvasRenderer>();
		GameObject move = Make.Obj("PanelMove", canvas);
		// A y of 12 starts the panel above the screen. The tests allow about 45 frames for it to
		// reach the centre, and the credits test checks that it ends at Vector3.zero.
		move.transform.position = new Vector3(0, 12, 0);
		T slider = move.AddComponent<T>();
		slider.mainParent = root;
		slider.panel = panel;
		// Both sounds share one clip. The `as` cast gives null if the resource is missing or is
		// not an AudioClip.
		slider.soundSliderStart = slider.soundSliderOver = Resources.Load("Sounds/clickBut") as AudioClip;
		return slider;
	}

	/// <summary>
	/// Every button field the settings slider uses is filled, each as a child of the PanelMove
	/// object. The video button also carries ClassButtonVideoMenu, which the developer-options test
	/// reaches through butVideoMenu.
	/// </summary>
	static ClassSliderSettings SettingsPrefab() {
		ClassSliderSettings s = Slider<ClassSliderSettings>("sliderSettings");
		GameObject p = s.gameObject;
		s.butClear = UiButton(p, "butClear").GetComponent<Button>();
		s.butOpenAll = UiButton(p, "butOpenAll").GetComponent<Button>();
		s.butDebug = UiButton(p, "butDebug").GetComponent<Button>();
		s.butEasy = UiButton(p, "butEasy").GetComponent<Button>();
		s.butNoAdsLevel = UiButton(p, "butNoAdsLevel").GetComponent<Button>();
		s.butNextLevelNoSelector = UiButton(p, "butNextLevelNoSelector").GetComponent<Button>();
		s.butNextInPause = UiButton(p, "butNextInPause").GetComponent<Button>();
		GameObject video = UiButton(p, "butVideoMenu");
		video.AddComponent<ClassButtonVideoMenu>();
		s.butVideoMenu = video.GetComponent<Button>();
		s.textBuild = Make.Obj("textBuild", p).AddComponent<Text>();
		s.textVersion = Make.Obj("textVersion", p).AddComponent<Text>();
		return s;
	}

	static ClassCanvasMainMenu Menu() {
		// The build list and camera come first so that scene loads by name and screen-space
		// movement have something to act on. textDebug is assigned before any Engine.Step runs.
		Engine.Reset();
		Make.BuildList();
		Make.Camera();
		ClassCanvasMainMenu menu = new GameObject("Canvas").AddComponent<ClassCanvasMainMenu>();
		menu.textDebug = Make.Text();
		return menu;
	}

	static T Live<T>() where T : Object {
		// Returns null when no object of the type exists. The tests use it after a slide-in to
		// reach the running slider rather than the prefab built by Slider.
		return (T)Object.FindObjectsOfType(typeof(T)).FirstOrDefault();
	}

	static float Mixer(string name) {
		// The bool result of GetFloat is discarded, so this helper cannot tell a missing parameter
		// apart from a real value.
		ClassSound.Mixer.GetFloat(name, out float value);
		return value;
	}

	static string[] Output(Action run, string prefix) {
		var w = new StringWriter();
		// Output is captured only while run executes. The finally block restores stdout even if
		// run throws, using a new auto-flushing writer rather than the earlier Console.Out.
		Console.SetOut(w);
		try {
			run();
		} finally {
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		}
		// CRLF endings are trimmed before the prefix test. For example, "OpenURL a\r\nX\n" with
		// prefix "OpenURL" gives ["OpenURL a"]. An empty prefix keeps every line, including the
		// empty one after a final newline.
		return w.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(prefix)).ToArray();
	}

	[Fact]
	public void SettingsSlideInShowingVersionAndBuildAndCloseRemovesThem() {
		ClassCanvasMainMenu menu = Menu();
		SettingsPrefab();
		// One frame lets the menu and prefab start before the click.
		Engine.Step();
		menu.onClickSettings();
		Engine.Step(45);

		ClassSliderSettings s = Live<ClassSliderSettings>();
		Assert.True(s.isStopedInCenterWas);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("v-v2.100.48", s.textVersion.text);
		Assert.Equal("b-48", s.textBuild.text);
		Assert.True(s.textVersion.gameObject.activeSelf && s.textBuild.gameObject.activeSelf);
		// Developer buttons stay hidden until the hidden click sequence is entered.
		Assert.False(s.butClear.gameObject.activeSelf);

		s.clickClose();
		// Closing hides the version text at once, before the slide-out frames run. The next 40
		// frames remove the clone.
		Assert.False(s.textVersion.gameObject.activeSelf);
		Engine.Step(40);
		Assert.Null(GameObject.Find("sliderSettings(Clone)"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SoundAndMusicButtonsMuteThenUnmuteAndTheSavedStateIsAppliedAfterALoad() {
		Menu();
		ClassButSound sound = UiButton(null, "butSound").AddComponent<ClassButSound>();
		ClassButMusic music = UiButton(null, "butMusic").AddComponent<ClassButMusic>();
		sound.spriteOn = music.spriteOn = Art("on");
		sound.spriteOff = music.spriteOff = Art("off");
		// The buttons must run a frame so they can read the saved state before the first click.
		Engine.Step();

		sound.OnPointerClick(Click);
		music.OnPointerClick(Click);
		Assert.Equal(-80f, Mixer("soundsValume"));
		Assert.Equal(-80f, Mixer("musicValume"));
		// A saved value of 1 means muted and 0 means sound is on.
		Assert.Equal(1, PlayerPrefs.GetInt(ClassButSound.SOUND_IDSAVE));
		Assert.Equal(1, PlayerPrefs.GetInt(ClassButMusic.MUSIC_IDSAVE));
		Assert.Same(sound.spriteOff, sound.GetComponent<Image>().overrideSprite);

		sound.OnPointerClick(Click);
		Assert.Equal(1f, Mixer("soundsValume"));
		Assert.Equal(0, PlayerPrefs.GetInt(ClassButSound.SOUND_IDSAVE));
		Assert.Same(sound.spriteOn, sound.GetComponent<Image>().overrideSprite);

		// A fresh start has the mixer at full volume; the next scene's menu re-applies the saved mute.
		ClassSound.Mixer.SetFloat("musicValume", 0f);
		ClassFade.LoadLevel("Menu", false);
		Engine.Step();
		// The scene load replaced the earlier objects, so a new menu and music button are built
		// for the loaded scene.
		new GameObject("Canvas").AddComponent<ClassCanvasMainMenu>().textDebug = Make.Text();
		ClassButMusic again = UiButton(null, "butMusic").AddComponent<ClassButMusic>();
		again.spriteOn = Art("on");
		again.spriteOff = Art("off");
		Engine.Step();
		Assert.Equal(-80f, Mixer("musicValume"));
		Assert.Same(again.spriteOff, again.GetComponent<Image>().overrideSprite);
		// Turns the music mute back off so it does not carry into later tests.
		ClassMusic.SetIsMute(false);
	}

	[Fact]
	public void ClearProgressResetsTheGameAndTheLevelMapShowsNoScoresOrCoins() {
		ClassCanvasMainMenu menu = Menu();
		SettingsPrefab();
		Slider<ClassSliderClearProgress>("sliderClearProgress");
		// Progress keys are a prefix followed by the level number, here level 5.
		PlayerPrefs.SetInt(ClassIconLevel.OpenLevel + 5, 1);
		PlayerPrefs.SetInt(ClassIconLevel.PassedLevel + 5, 1);
		PlayerPrefs.SetInt(ClassScores.LEVEL_SCORES + 5, 700);
		PlayerPrefs.SetInt(ClassIconSliderWardrobe.KING + ClassIconSliderWardrobe.IS_BUY, 1);
		PlayerPrefs.SetInt(ClassIconSliderRemoveads.NAME_REMOVEADS + ClassIconSliderRemoveads.IS_BUY, 1);
		PlayerPrefs.SetInt(ClassAchievements.USE_FLOOD, 2);
		ClassCoins.Instance.setCoins(300);
		ClassFlags.IsOpenAllLevels = true;
		try {
			Engine.Step();
			menu.onClickSettings();
			Engine.Step(45);
			// The clear action is reached through the settings slider, which opens the
			// clear-progress slider.
			Live<ClassSliderSettings>().onClickClearProgress();
			Engine.Step(45);
			// Confirming wipes the progress and sends the game to the level map within 20 frames.
			Live<ClassSliderClearProgress>().clickOk();
			Engine.Step(20);

			Assert.Equal("Selector", SceneManager.GetActiveScene().name);
			Assert.False(ClassFlags.IsOpenAllLevels);
			// GetInt returns 0 both for a zeroed key and for a deleted one, so this loop does not
			// tell those apart.
			foreach (string key in new[] { ClassIconLevel.OpenLevel + 5, ClassIconLevel.PassedLevel + 5, ClassScores.LEVEL_SCORES + 5,
				ClassIconSliderWardrobe.KING + ClassIconSliderWardrobe.IS_BUY, ClassCoins.SAVE_COINS, ClassAchievements.USE_FLOOD,
				ClassIconSliderRemoveads.NAME_REMOVEADS + ClassIconSliderRemoveads.IS_BUY }) {
				Assert.Equal(0, PlayerPrefs.GetInt(key));
			}

			// The level map's total score button and coin counter.
			GameObject total = UiButton(null, "but_score");
			total.AddComponent<ClassTimerScoresSelector>().textTimer = Make.Text();
			ClassBuyCoins coins = new GameObject("coins").AddComponent<ClassBuyCoins>();
			coins.countCoins = Make.Text();
			Engine.Step();
			// With no scores left, the total score button hides itself on its first frame.
			Assert.False(total.activeSelf);
			Assert.Equal("0", coins.countCoins.text);
		} finally {
			// The flag and coin count are static and would otherwise leak into later tests.
			ClassFlags.IsOpenAllLevels = false;
			ClassCoins.Instance.setCoins(0);
		}
	}

	[Fact]
	public void FourHiddenClicksRevealTheDeveloperOptionsAndTheVideoButtonTogglesTheMenu() {
		ClassCanvasMainMenu menu = Menu();
		SettingsPrefab();
		GameObject panel = Make.Obj("panelButtons");
		panel.AddComponent<RectTransform>();
		panel.AddComponent<ClassMovePanelButtonMenu>();
		GameObject shop = UiButton(null, "butShop");
		shop.AddComponent<ClassBaseButtonHideIfVideoMenuMode>();
		GameObject free = Make.Obj("playFree");
		free.AddComponent<Animator>();
		free.AddComponent<ClassSliderPlayFreeInMainMenu>();
		GameObject logo = Make.Obj("nameMenu");
		logo.AddComponent<RectTransform>();
		// A y of 3 is the logo's resting height. After 80 frames its intro movement has finished
		// and it is back there, within three decimal places.
		logo.transform.position = new Vector3(0, 3, 0);
		logo.AddComponent<ClassNameMenu>().nameGame = logo.AddComponent<Image>();
		Engine.Step(80);
		Assert.Equal(3f, logo.transform.position.y, 3);
		menu.onClickSettings();
		Engine.Step(45);

		ClassSliderSettings s = Live<ClassSliderSettings>();
		// The sequence is 3, 1, 4, 2. After three correct clicks nothing is revealed yet, and the
		// fourth click shows all eight developer buttons.
		s.click_3();
		s.click_1();
		s.click_4();
		Assert.False(s.butOpenAll.gameObject.activeSelf);
		s.click_2();
		Assert.All(new[] { s.butClear, s.butOpenAll, s.butDebug, s.butEasy, s.butNoAdsLevel, s.butNextLevelNoSelector, s.butNextInPause, s.butVideoMenu },
			b => Assert.True(b.gameObject.activeSelf));
		Engine.Step();
		try {
			s.clickOpenAllLevels();
			s.clickShowDebug();
			s.clickMakeEasy();
			s.clickNoAdsInLevel();
			// Opening all levels marks level 1 passed and opens levels up to 99 without skips,
			// while level 100 stays closed, giving 1, 1, 1, 0.
			Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { ClassIconLevel.PassedLevel + 1, ClassIconLevel.OpenLevel + 99, ClassIconLevel.NoSkipLevel + 99,
				ClassIconLevel.OpenLevel + 100 }.Select(k => PlayerPrefs.GetInt(k)));
			Assert.True(ClassFlags.IsShowDebug && ClassFlags.IsEasyLevels && !ClassFlags.IsShowAdsInInterLevels);
			Assert.Equal(1, PlayerPrefs.GetInt(ClassSliderSettings.SHOW_DEBUG));

			ClassButtonVideoMenu video = s.butVideoMenu.GetComponent<ClassButtonVideoMenu>();
			// The first toggle hides the button panel, shop button and play-free slider and moves
			// the logo to the origin. The second toggle restores all of them, with the logo back
			// at y 3.
			video.OnPointerClick(Click);
			Assert.False(panel.activeSelf || shop.activeSelf || free.activeSelf);
			Assert.Equal(Vector3.zero, logo.transform.position);
			video.OnPointerClick(Click);
			Assert.True(panel.activeSelf && shop.activeSelf && free.activeSelf);
			Assert.Equal(3f, logo.transform.position.y, 3);
			Engine.Step(40);
			// After the toggles, the settings slider is gone within 40 frames.
			Assert.Null(Live<ClassSliderSettings>());
		} finally {
			ClassFlags.IsShowDebug = false;
			ClassFlags.IsEasyLevels = false;
			ClassFlags.IsShowAdsInInterLevels = true;
		}
	}

	[Fact]
	public void SocialLinksAndRateOpenTheirPagesAndRateIsBlockedForKids() {
		ClassCanvasMainMenu menu = Menu();
		Slider<ClassSliderSocial>("sliderSocial");
		Engine.Step();
		menu.onClickSocial();
		Engine.Step(45);
		ClassSliderSocial s = Live<ClassSliderSocial>();
		// The level map canvas provides the rate button used below.
		ClassSelectorCanvasMenu map = new GameObject("canvas").AddComponent<ClassSelectorCanvasMenu>();
		try {
			string[] urls = Output(() => {
				s.clickFacebook();
				s.clickTwitter();
				s.clickRenvivan();
				map.onClickRate();
				// With IsKids set, the second rate click prints nothing, so only four URL lines
				// are expected.
				ClassFlags.IsKids = true;
				map.onClickRate();
			}, "OpenURL");
			Assert.Equal(new[] { "OpenURL https://m.facebook.com/RenvivanGames/", "OpenURL https://mobile.twitter.com/RenvivanGames/",
				"OpenURL https://studio.example/", "OpenURL https://play.google.com/store/apps/details?id=com.renvivan.dws2pb" }, urls);
		} finally {
			ClassFlags.IsKids = false;
		}
	}

	[Fact]
	public void ShareStartsASendIntentWithTheGamesLink() {
		Engine.Reset();
		ClassNativeShare share = new GameObject("share").AddComponent<ClassNativeShare>();
		// The text argument does not appear in the intent. Assert.Single checks that exactly one
		// activity was started.
		string[] started = Output(() => share.ShareScreenshotWithText("ignored"), "Android:");
		Assert.Equal("Android: startActivity action=android.intent.action.SEND type=text/plain extras={android.intent.extra.SUBJECT=Check out a funny Android game :), "
			+ "android.intent.extra.TEXT=Check out a funny Android game #DisasterWillStrike2 :)\\n\\nhttps://play.google.com/store/apps/details?id=com.renvivan.dws2pb}",
			Assert.Single(started));
	}

	[Fact]
	public void MoreGamesOpensThePromoSliderTaggedWithItsOriginAndStoreLinksSkipKids() {
		Engine.Reset();
		Make.Camera();
		ClassSliderPromo promo = Slider<ClassSliderPromo>("sliderPromo");
		promo.but_dws = UiButton(promo.gameObject, "but_dws").AddComponent<ClassBaseButton>();
		promo.but_pancho = UiButton(promo.gameObject, "but_pancho").AddComponent<ClassBaseButton>();
		promo.but_pancho2 = UiButton(promo.gameObject, "but_pancho2").AddComponent<ClassBaseButton>();
		ClassMoreGames more = UiButton(null, "moregames").AddComponent<ClassMoreGames>();
		// fromWhere tags the analytics event, and fromWhereForSlider is passed on to the promo
		// slider and its buttons.
		more.fromWhere = ClassLinks.SELECTOR;
		more.fromWhereForSlider = ClassLinks.PROMO_SELECTOR;
		Engine.Step();
		int closed = 0;
		NotificationCenter.Callback heard = sender => closed++;
		// The counter checks that closing the promo posts its notification exactly once.
		NotificationCenter.getI.addCallback(ClassSliderPromo.CLICK_CLOSE_CLIDER_PROMO, heard);
		try {
			string[] events = Output(() => more.clickPromo(), "Analytics:");
			Assert.Equal(new[] { "Analytics: CLICK_MOREGAMES {SELECTOR=ANDROID}" }, events);
			Engine.Step(45);
			ClassSliderPromo s = Live<ClassSliderPromo>();
			// The slider tag is stored in the static FROM_WHERE and copied into each of the three
			// promo buttons.
			Assert.Equal(ClassLinks.PROMO_SELECTOR, ClassMoreGames.FROM_WHERE);
			Assert.All(new[] { s.but_dws, s.but_pancho, s.but_pancho2 }, b => Assert.Equal(ClassLinks.PROMO_SELECTOR, b.fromWhere));
			s.clickClose();
			Assert.Equal(1, closed);

			ClassSliderPlayFreeInMainMenu menuFree = new GameObject("free").AddComponent<ClassSliderPlayFreeInMainMenu>();
			ClassSliderCompleteLeft left = new GameObject("left").AddComponent<ClassSliderCompleteLeft>();
			// An empty prefix keeps all output, which is filtered afterwards so the order of URL
			// and analytics lines can be checked together.
			string[] lines = Output(() => {
				menuFree.clickIconDWS();
				left.clickIconDWS();
				left.clickIconPancho();
				ClassFlags.IsKids = true;
				menuFree.clickIconDWS();
				left.clickIconDWS();
			}, "");
			// Each non-kids store click gives two lines. The Pancho icon logs analytics before its
			// URL, while the DWS icons open the URL first. The two clicks made with IsKids set add
			// nothing, which leaves six lines.
			Assert.Equal(new[] { "OpenURL https://play.google.com/store/apps/details?id=com.renvivan.dws", "Analytics: CLICK_DWS {MENU=ANDROID}",
				"OpenURL https://play.google.com/store/apps/details?id=com.renvivan.dws", "Analytics: CLICK_DWS {INTERLEVEL=ANDROID}",
				"Analytics: CLICK_PANCHO {INTER_LEVEL=ANDROID}", "OpenURL https://play.google.com/store/apps/details?id=com.renvivan.AmigoPancho1G" },
				lines.Where(l => l.StartsWith("OpenURL") || l.StartsWith("Analytics")));
		} finally {
			ClassFlags.IsKids = false;
			NotificationCenter.getI.removeCallback(ClassSliderPromo.CLICK_CLOSE_CLIDER_PROMO, heard);
		}
	}

	[Fact]
	public void CreditsSlideInAndOutAndTheirMenuButtonGoesBackToTheMenu() {
		Engine.Reset();
		Make.BuildList();
		Make.Camera();
		// The credits slider is not registered as an asset, so the object built here is the live
		// one and is found by its plain name.
		ClassSliderCredits credits = Slider<ClassSliderCredits>("credits", false);
		Engine.Step(45);
		Assert.Equal(Vector3.zero, credits.transform.position);
		credits.clickClose();
		Engine.Step(40);
		Assert.Null(GameObject.Find("credits"));

		// The credits menu button loads the Menu scene within 20 frames.
		new GameObject("creditsCanvas").AddComponent<ClassCreditsCanvasMenu>().onClickMenu();
		Engine.Step(20);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AchievementsAndTheTimerLeaderboardShowFromTheMenuTheBoardOnlyWhenSignedIn() {
		Engine.Reset();
		Make.BuildList();
		Make.Camera();
		PlayGamesPlatform.Activate();
		ClassCanvasMainMenu menu = new GameObject("Canvas").AddComponent<ClassCanvasMainMenu>();
		menu.textDebug = Make.Text();
		string[] shown = Output(() => {
			// The leaderboard click before the first frame prints nothing. Only the later one,
			// after a step, shows the timer board.
			menu.onClickLeaderboard();
			Engine.Step();
			ClassAchievements.MakeAchiByName(ClassAchievements.USE_FIRE);
			menu.onClickAchievements();
			menu.onClickLeaderboard();
		}, "");
		Assert.Equal(new[] { "Social: achievements UI (1 kept)", "PlayGames: leaderboard UI HIGHSCORES_TIMER" },
			shown.Where(l => l.StartsWith("Social:") || l.StartsWith("PlayGames:")));
		// Earning an achievement stores 1 under its key.
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_FIRE));
	}

	[Fact]
	public void MenuDecorBringsInTheLogoPlaysTheMusicDriftsCloudsDropsTheMeteorAndThunders() {
		Engine.Reset();
		Make.Camera();
		GameObject logo = Make.Obj("nameMenu");
		logo.AddComponent<RectTransform>();
		logo.transform.position = new Vector3(0, 3, 0);
		logo.AddComponent<ClassNameMenu>().nameGame = logo.AddComponent<Image>();
		ClassOblMenu cloud = new GameObject("obl").AddComponent<ClassOblMenu>();
		cloud.transform.position = new Vector3(2, 4, 0);
		ClassFlyingFireInMainMenu meteor = new GameObject("meteor").AddComponent<ClassFlyingFireInMainMenu>();
		GameObject stormGo = new GameObject("groza");
		stormGo.AddComponent<Animator>();
		ClassAnimGrozaInMainMenu storm = stormGo.AddComponent<ClassAnimGrozaInMainMenu>();
		// After two frames the logo has risen above 5, and the cloud has moved from x 2 to 1.99,
		// which is 0.01 to the left.
		Engine.Step(2);

		Assert.True(logo.transform.position.y > 5);
		Assert.NotNull(GameObject.Find("sound_meteor"));
		Assert.Equal(1.99f, cloud.transform.position.x, 4);
		// Stopping the storm animation creates a thunder sound object whose name starts with
		// sound_grom_.
		storm.stopAnimate();
		Assert.Contains(Object.FindObjectsOfType(typeof(ClassSound)), o => o.name.StartsWith("sound_grom_"));

		// The cloud is placed far left and the meteor far below. After 78 more frames the cloud is
		// back at x above 1.5 and the meteor is destroyed.
		cloud.transform.position = new Vector3(-9.328f, 4, 0);
		meteor.transform.position = new Vector3(0, -40, 0);
		Engine.Step(78);
		Assert.Equal(3f, logo.transform.position.y, 3);
		// The menu music index is saved as 1, and the music object plays the clip named musMenu.
		Assert.Equal(1, PlayerPrefs.GetInt("MNumMusMenu"));
		Assert.Equal("musMenu", GameObject.Find("ClassMusic").GetComponent<AudioSource>().clip.name);
		Assert.True(cloud.transform.position.x > 1.5f);
		Assert.Null(GameObject.Find("meteor"));
	}

	[Fact]
	public void BackgroundArtIsLoadedInTheDevicesResolution() {
		Engine.Reset();
		Make.Camera();
		// The full-resolution sprites are registered under the asset paths the components load
		// from.
		Sprite loading = Art("loading"), level = Art("levelFon1"), cloud = Art("oblako"), selector = Art("selectorFon");
		Engine.AddAsset("loading", loading);
		Engine.AddAsset("FonsLevel/levelFon1", level);
		Engine.AddAsset("Fons/oblako", cloud);
		Engine.AddAsset("FonsSelector/selectorFon", selector);
		Image Placed(string name, bool active = true) {
			GameObject g = new GameObject(name);
			g.SetActive(active);
			g.AddComponent<CanvasRenderer>();
			Image image = g.AddComponent<Image>();
			// Each placed image starts with a low-resolution sprite, which the component is
			// expected to replace with the registered asset.
			image.sprite = Art(name + "_low");
			return image;
		}

		Image picLoading = Placed("loading");
		picLoading.gameObject.AddComponent<ClassPicLoading>().arrAnimGroza = new ClassAnimGrozaInMainMenu[0];
		Image picFon = Placed("levelFon1");
		picFon.gameObject.AddComponent<ClassPicFon>();
		// The object starts inactive so that ImageAutoSelect and folder are set before it is
		// activated and its scripts start.
		Image auto = Placed("oblako", false);
		ClassBaseAutoselectImage autoselect = auto.gameObject.AddComponent<ClassBaseAutoselectImage>();
		autoselect.ImageAutoSelect = auto;
		autoselect.folder = "Fons/";
		auto.gameObject.SetActive(true);
		Image selectorFon = Placed("selectorFon");
		ClassBaseFonSelector fonSelector = selectorFon.gameObject.AddComponent<ClassBaseFonSelector>();
		// The name and height tell the selector background which asset to load. Moving the
		// background to y 20 makes it drop its sprite.
		fonSelector.nameFon = "selectorFon_low";
		fonSelector.heightFon = 2;
		Engine.Step();

		Assert.Same(loading, picLoading.sprite);
		Assert.Same(level, picFon.sprite);
		Assert.Same(cloud, auto.sprite);
		Assert.Same(selector, selectorFon.sprite);
		selectorFon.transform.position = new Vector3(0, 20, 0);
		Engine.Step();
		Assert.Null(selectorFon.sprite);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void KidsAndXiaomiBuildsHideTheirFlaggedObjectsAndChangeTheirTexts(bool kids, bool xiaomi) {
		Engine.Reset();
		ClassFlags.IsKids = kids;
		ClassFlags.IsXiaomi = xiaomi;
		try {
			// Builds one object that hides only under the given build flags.
			ClassBaseObject Flagged(bool hideKids, bool hideXiaomi, bool hideRegular) {
				ClassBaseObject o = new GameObject("flagged").AddComponent<ClassBaseObject>();
				o.isHideIfKids = hideKids;
				o.isHideIfXiaomi = hideXiaomi;
				o.isHideIfRegular = hideRegular;
				return o;
			}
			ClassBaseObject[] objects = { Flagged(true, false, false), Flagged(false, true, false), Flagged(false, false, true) };
			GameObject kidsText = new GameObject("kidsText");
			kidsText.AddComponent<ClassTextKids>();
			ClassTextBuy buy = new GameObject("buy").AddComponent<ClassTextBuy>();
			buy.textBuy = Make.Text();
			buy.textBuy.text = "BUY";
			Engine.Step();

			// Example for (false, false): the kids-only and IsXiaomi-only objects stay active and
			// the regular-only object hides, giving true, true, false.
			Assert.Equal(new[] { !kids, !xiaomi, kids || xiaomi }, objects.Select(o => o.gameObject.activeSelf));
			Assert.Equal(kids, kidsText.activeSelf);
			// Under the IsXiaomi flag the buy text replaces "BUY", and otherwise it is left
			// unchanged.
			Assert.Equal(xiaomi ? "购买" : "BUY", buy.textBuy.text);
		} finally {
			ClassFlags.IsKids = false;
			ClassFlags.IsXiaomi = false;
		}
	}

	[Fact]
	public void YesNoDialogPostsOkThenCloseAndACloseAskedEarlyWaitsForTheCentre() {
		Engine.Reset();
		Make.Camera();
		ClassSliderYesNo dialog = Slider<ClassSliderYesNo>("sliderYesNo");
		// The static Show and Close calls work through the ClassSliderYesNoMain component on the
		// root.
		dialog.mainParent.AddComponent<ClassSliderYesNoMain>();
		dialog.textMain = Make.Obj("text", dialog.gameObject).AddComponent<Text>();
		dialog.butOk = UiButton(dialog.gameObject, "butOk").GetComponent<Button>();
		dialog.butClose = UiButton(dialog.gameObject, "butClose").GetComponent<Button>();
		dialog.picNoBreakGood = Make.Obj("picNoBreakGood", dialog.gameObject);
		dialog.picSkip = Make.Obj("picSkip", dialog.gameObject);
		var heard = new List<string>();
		// Both callbacks add to one list, so the assertions check the order in which the
		// notifications are posted.
		NotificationCenter.Callback ok = s => heard.Add("ok"), close = s => heard.Add("close");
		NotificationCenter.getI.addCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, ok);
		NotificationCenter.getI.addCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, close);
		try {
			ClassSliderYesNoMain.Show("Confirm your\npurchase.");
			Engine.Step(45);
			ClassSliderYesNo shown = Live<ClassSliderYesNo>();
			Assert.Equal("Confirm your\npurchase.", shown.textMain.text);
			// The shop scroll is locked while the dialog is open and unlocked once it has gone.
			Assert.True(ClassShopScroll.IsLockMove);
			shown.clickOk();
			// OK posts both notifications synchronously, with no frame stepped in between.
			Assert.Equal(new[] { "ok", "close" }, heard);
			Engine.Step(40);
			Assert.Null(ClassSliderYesNoMain.SliderYesNoMain);
			Assert.False(ClassShopScroll.IsLockMove);

			heard.Clear();
			// With these two false arguments, the OK button is disabled.
			ClassSliderYesNoMain.Show("processing...", false, false);
			Assert.False(Live<ClassSliderYesNo>().butOk.enabled);
			// A Close requested during the slide-in is held back. Nothing is posted after 20
			// frames, and the close notification arrives only after 45 in total, once the dialog
			// reaches the centre.
			ClassSliderYesNoMain.Close();
			Engine.Step(20);
			Assert.Empty(heard);
			Engine.Step(25);
			Assert.Equal(new[] { "close" }, heard);
			Engine.Step(40);
			Assert.Null(Live<ClassSliderYesNo>());
		} finally {
			NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, ok);
			NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, close);
			// The lock is static, so it is cleared even if an assertion fails.
			ClassShopScroll.IsLockMove = false;
		}
	}
}
