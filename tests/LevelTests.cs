/*
 * Tests that build each level scene by hand as it loads, drive it by stepping engine frames, and
 * check the resulting objects, PlayerPrefs keys, scene changes and posted notifications; one more
 * test covers the notification center's rules for duplicates and removal. Play resets the engine,
 * fills the build list and prefab assets, hooks BuildLevel on sceneLoaded, loads a level and runs
 * 40 frames. Tests then tap, hit eggs or call handlers directly, step more frames and assert.
 * State is global (engine, PlayerPrefs, statics, the notification center), so Dispose undoes what
 * each test added, and the helpers' assembly attribute keeps tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for every test and calls Dispose after it, so notes and listeners
/// start empty in each test.
/// </summary>
public class LevelTests : IDisposable {
	[Fact]
	public void NotificationsKeepDuplicatesAndPostToTheListenersOfThePostsStart() {
		// This test skips Play, so it resets the engine itself.
		Engine.Reset();
		GameObject sender = new GameObject("sender");
		var heard = new List<string>();
		NotificationCenter.Callback second = s => heard.Add("second");
		NotificationCenter.Callback first = null;
		// While a post is running, first removes one copy of second and adds it back; the expected
		// single "second" shows the post calls the listeners registered when it started, not the
		// re-added copy as well.
		first = s => {
			heard.Add("first");
			NotificationCenter.getI.removeCallback("TEST_NOTE", second);
			NotificationCenter.getI.addCallback("TEST_NOTE", second);
		};
		NotificationCenter.getI.addCallback("TEST_NOTE", first);
		// second is added twice and removed once, so one copy remains: duplicates are kept and a
		// remove takes out a single entry.
		NotificationCenter.getI.addCallback("TEST_NOTE", second);
		NotificationCenter.getI.addCallback("TEST_NOTE", second);
		NotificationCenter.getI.removeCallback("TEST_NOTE", second);
		// Removing from a name that has no callbacks is expected to do nothing, not throw.
		NotificationCenter.getI.removeCallback("NO_SUCH_NOTE", second);

		NotificationCenter.getI.postNotification("TEST_NOTE", sender);
		Assert.Equal(new[] { "first", "second" }, heard);

		heard.Clear();
		// Only the copy of second added during the first post is left, so the second post is heard
		// once.
		NotificationCenter.getI.removeCallback("TEST_NOTE", first);
		NotificationCenter.getI.postNotification("TEST_NOTE", sender);
		Assert.Equal(new[] { "second" }, heard);
		// These callbacks are not in listeners, so Dispose would not remove them; the test removes
		// its own.
		NotificationCenter.getI.removeCallback("TEST_NOTE", second);
	}

	// ---- Playing a level: each disaster and control driven from its start in a level scene built as the editor would. ----

	static bool timedIcon;
	/// <summary>
	/// Names of the notifications heard during the current test, in the order they were posted.
	/// </summary>
	readonly List<string> notes = new List<string>();
	/// <summary>
	/// Each name is kept with its exact delegate, because removeCallback needs the same delegate
	/// that was added.
	/// </summary>
	readonly List<(string, NotificationCenter.Callback)> listeners = new List<(string, NotificationCenter.Callback)>();
	readonly StringWriter output = new StringWriter();

	public void Dispose() {
		foreach (var (name, callback) in listeners) {
			NotificationCenter.getI.removeCallback(name, callback);
		}
		SceneManager.sceneLoaded -= BuildLevel;
		Engine.Reset();
		// One test redirects Console to output; this puts standard output back for the next test.
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
	}

	void Listen(params string[] names) {
		foreach (string name in names) {
			// The foreach variable is fresh on each pass, so every closure records its own name.
			NotificationCenter.Callback callback = s => notes.Add(name);
			NotificationCenter.getI.addCallback(name, callback);
			listeners.Add((name, callback));
		}
	}

	/// <summary>Loads level N of the build list; its objects are built when it loads, then 40 frames run.</summary>
	static void Play(int level, bool timed = false) {
		// Starts from a fresh engine, so each Play begins with empty PlayerPrefs and no objects.
		Engine.Reset();
		Make.BuildList();
		Prefabs();
		ClassLevelController.CountReset = 0; // as entering from the selector does
		// BuildLevel is a static scene-load handler, so Play passes this choice to it through a
		// static field.
		timedIcon = timed;
		ClassAdMobeInterlevelAds.Instance.init();
		// The hook must be added before LoadScene so this load is seen. Dispose removes it;
		// otherwise handlers would pile up on the static event across tests.
		SceneManager.sceneLoaded += BuildLevel;
		SceneManager.LoadScene(level);
		Engine.Step(40);
	}

	static void BuildLevel(Scene scene, LoadSceneMode mode) {
		// With the build list from Make.BuildList, index 0 is the Preloader and the indexes after
		// CountLevels are Menu, Selector and Shop. Those scenes load empty; for example, going to
		// the Selector builds no level.
		if (scene.buildIndex < 1 || scene.buildIndex > ClassFlags.CountLevels) {
			return;
		}
		Make.Camera();
		GameObject level = new GameObject("level");
		level.AddComponent<SpriteRenderer>();
		ClassLevelController controller = level.AddComponent<ClassLevelController>();
		controller.soundFail = Make.Clip();
		controller.isAllToAleep = true;
		Make.Obj("reset", level).AddComponent<Button>().gameObject.AddComponent<ClassBtnReset>();
		// Resources.Load returns the flyingFire asset that Prefabs registered before the load.
		Icon<ClassFireDisasterIcon>("fire", -3).flyingFire = (GameObject)Resources.Load("flyingFire");
		if (timedIcon) {
			Icon<ClassBaseIconDisaster>("timed", 3);
		}
		// The bad egg sits on the left and the good one on the right, both at y -2.
		MakeEgg<Egg>("bad", -2, -2);
		MakeEgg<ClassEggGood>("good", 2, -2);
		GameObject fon = new GameObject("fon");
		fon.AddComponent<CanvasRenderer>();
		fon.AddComponent<Image>().sprite = Sprite.Create(new Texture2D(4, 4) { name = "levelFon1" }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		fon.AddComponent<ClassPicFon>();
		GameObject scores = new GameObject("scores");
		scores.AddComponent<Animator>();
		ClassScores score = scores.AddComponent<ClassScores>();
		score.picAndText = Make.Obj("picAndText", scores);
		score.textScores = Add<Text>(score.picAndText, "textScores");
	}

	/// <summary>
	/// A disaster icon tagged "disaster", with a 1 by 1 rect at x on the centre line and its own
	/// outline, two timer texts and one clip in every sound slot.
	/// </summary>
	static T Icon<T>(string name, float x) where T : ClassBaseIconDisaster {
		GameObject go = new GameObject(name) { tag = "disaster" };
		go.AddComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
		go.transform.position = new Vector3(x, 0, 0);
		go.AddComponent<SpriteRenderer>();
		T icon = go.AddComponent<T>();
		icon.picObvodka = Make.Obj("obvodka", go);
		icon.picObvodka.AddComponent<SpriteRenderer>();
		icon.textTimerW = Add<Text>(go, "timerW");
		icon.textTimerB = Add<Text>(go, "timerB");
		icon.soundSelect = icon.soundAction = icon.soundTimer = icon.soundTimerOver = icon.soundButton = icon.soundStandartStart = Make.Clip();
		return icon;
	}

	/// <summary>
	/// An egg tagged "egg". Its first circle collider is biggestCircle and a second one is
	/// massCircle. The "glaza" child tagged "partEgg" is the part the drowning test reads back. The
	/// crack sprite starts hidden, so a crack shows as that renderer turning on.
	/// </summary>
	static T MakeEgg<T>(string name, float x, float y) where T : Egg {
		GameObject go = new GameObject(name) { tag = "egg" };
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Rigidbody2D>();
		Collider2D shell = go.AddComponent<CircleCollider2D>();
		Animator anim = go.AddComponent<Animator>();
		GameObject eyes = Make.Obj("glaza", go);
		eyes.tag = "partEgg";
		eyes.AddComponent<SpriteRenderer>();
		eyes.AddComponent<Animator>();
		eyes.AddComponent<ClassEggGlaza>();
		T egg = go.AddComponent<T>();
		egg.anim = anim;
		egg.biggestCircle = shell;
		egg.massCircle = go.AddComponent<CircleCollider2D>();
		egg.tSkelet = Make.Obj("skelet", go);
		egg.tSkelet.AddComponent<SpriteRenderer>();
		egg.eggTresch = Make.Obj("tresch", go);
		egg.eggTresch.AddComponent<SpriteRenderer>().enabled = false;
		egg.eggTresch.AddComponent<Animator>();
		egg.eggTresch.AddComponent<ClassBaseAnimation>();
		// The sliz asset registered in Prefabs; a broken egg is expected to leave an
		// "eggSliz(Clone)" behind.
		egg.eggSliz = (GameObject)Resources.Load("eggSliz");
		return egg;
	}

	/// <summary>
	/// Registers the assets the level code loads by name. Instantiated copies take Unity's
	/// "(Clone)" suffix, which is why tests look for names such as "sliderPause(Clone)".
	/// </summary>
	static void Prefabs() {
		Make.Prefab("disasterControler").AddComponent<ClassIconController>();
		Make.Prefab("eggSliz").AddComponent<SpriteRenderer>();
		Make.Prefab("flyingFire");
		GameObject menu = Make.Prefab("levelMenu");
		ClassLevelMenu hud = menu.AddComponent<ClassLevelMenu>();
		Add<Text>(Make.Obj("Canvas", menu), "timer");
		hud.textLevel = Add<Text>(menu, "textLevel");
		hud.textLevelBlack = Add<Text>(menu, "textLevelBlack");
		hud.butPause = Btn<ClassBaseButton>(menu, "butPause");
		hud.butAds = Btn<ClassBaseButton>(menu, "butAds");
		hud.butShop = Btn<ClassBaseButton>(menu, "butShop");
		hud.butSkip = Btn<ClassShowAdsButton>(menu, "butSkip");
		GameObject pause = Make.Prefab("sliderPause");
		// For the pause and complete sliders, the prefab root is both the stored mainParent and
		// the object that carries the slider.
		PauseFields(Slider<ClassSliderPause>(pause, pause));
		GameObject complete = Make.Prefab("sliderCompleteLevel");
		ClassSliderCompleteLevel done = Slider<ClassSliderCompleteLevel>(complete, complete);
		PauseFields(done);
		done.soundFanfar = Make.Clip();
		done.eggxellent = Make.Obj("eggxellent", complete);
		done.eggxellent.AddComponent<Animator>();
		done.eggxellent.AddComponent<ClassEggcellent>();
		GameObject yesNo = Make.Prefab("sliderYesNo");
		yesNo.AddComponent<ClassSliderYesNoMain>();
		// Here the slider sits on "PanelMove" under a Canvas, with the root as mainParent. Tests
		// find the dialog by that name.
		ClassSliderYesNo dialog = Slider<ClassSliderYesNo>(yesNo, Make.Obj("PanelMove", Make.Obj("Canvas", yesNo)));
		dialog.textMain = Add<Text>(dialog.gameObject, "textMain");
		dialog.butOk = Btn<ClassBaseButton>(dialog.gameObject, "butOk");
		dialog.butClose = Btn<ClassBaseButton>(dialog.gameObject, "butClose");
		dialog.picNoBreakGood = Make.Obj("picNoBreakGood", dialog.gameObject);
		dialog.picSkip = Make.Obj("picSkip", dialog.gameObject);
		dialog.picNoBreakGood.SetActive(false);
		dialog.picSkip.SetActive(false);
		GameObject names = Make.Prefab("nameDisaterInGame");
		Add<ClassNameDisasterSlider>(Make.Obj("Canvas", names), "panel").textDisaster = Add<Text>(names, "textDisaster");
	}

	/// <summary>
	/// Adds slider T to host, records root as mainParent, gives it a child panel with a
	/// CanvasRenderer, and uses one clip for its start and end sounds.
	/// </summary>
	static T Slider<T>(GameObject root, GameObject host) where T : ClassBaseMenuSlider {
		T slider = host.AddComponent<T>();
		slider.mainParent = root;
		slider.panel = Make.Obj("panel", host);
		slider.panel.AddComponent<CanvasRenderer>();
		slider.soundSliderStart = slider.soundSliderOver = Make.Clip();
		return slider;
	}

	static void PauseFields(ClassSliderPause slider) {
		slider.debugConsol = Add<Text>(slider.gameObject, "debugConsol");
		slider.coins\u0421ounter = Make.Obj("coinsCounter", slider.gameObject);
	}

	/// <summary>
	/// Puts T and a Button on the same child and returns the Button, which is what the HUD fields
	/// hold.
	/// </summary>
	static Button Btn<T>(GameObject parent, string name) where T : ClassBaseButton {
		GameObject go = Make.Obj(name, parent);
		go.AddComponent<CanvasRenderer>();
		go.AddComponent<Image>();
		go.AddComponent<T>();
		return go.AddComponent<Button>();
	}

	static T Add<T>(GameObject parent, string name) where T : Component {
		return Make.Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// GameObject.Find only sees active objects; when none has the name, the GetComponent call
	/// fails with a null reference.
	/// </summary>
	static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>A press and a release at a world point.</summary>
	static void Tap(Vector3 world) {
		// Needs the camera tagged MainCamera that BuildLevel creates; without it Camera.main would
		// be null.
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		Engine.Mouse(screen, true);
		// Press and release each get their own frame, so the code sees two separate input edges.
		Engine.Step();
		Engine.Mouse(screen, false);
		Engine.Step();
	}

	/// <summary>Selects the fire icon, then drops the fire on the middle of the screen.</summary>
	static void StartFire() {
		Tap(GameObject.Find("fire").transform.position);
		// The camera sits at (0, 0, -10), so the world origin maps to the middle of the screen.
		Tap(Vector3.zero);
		Engine.Step(2);
	}

	/// <summary>One impact of an egg on a plain object at the given relative speed.</summary>
	static void Hit(string egg, float speed) {
		// A fresh plain object each time; Touch followed by Part gives exactly one contact and one
		// separation, with the speed as the relative velocity along y.
		GameObject rock = new GameObject("rock");
		Engine.Touch(GameObject.Find(egg), rock, new Vector2(0, speed));
		Engine.Part(GameObject.Find(egg), rock);
	}

	static bool Plays(string egg, string state) {
		return Find<Animator>(egg).GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	[Fact]
	public void SetUpSizesTheCameraLinesUpTheIconsShowsTheLevelAndPutsBodiesToSleep() {
		// Level 2 checks layout: camera size, icon placement from the top-left, the "L-2" label,
		// the pause button shown and skip hidden, the level sprite hidden and the eggs asleep.
		Play(2);
		Assert.Equal(3.9375f, Camera.main.orthographicSize, 3);
		Assert.Equal(2, ClassLevelController.NumLevel);
		Assert.Equal(2, PlayerPrefs.GetInt(ClassIconLevel.NumCurrentLevel));
		Assert.Equal("musGame", Find<AudioSource>("ClassMusic").clip.name);
		Assert.NotNull(GameObject.Find("disasterControler(Clone)"));
		Vector3 icon = GameObject.Find("fire").transform.position;
		Assert.Equal(-7 + 1 / 1.15f, icon.x, 2);
		Assert.Equal(3.9375f - 1 / 1.2f, icon.y, 2);
		Assert.Equal("L-2", Find<Text>("textLevel").text);
		Assert.True(Find<Image>("butPause").enabled);
		Assert.False(Find<Image>("butSkip").enabled);
		Assert.False(Find<SpriteRenderer>("level").enabled);
		Assert.True(Find<Rigidbody2D>("bad").IsSleeping());
	}

	[Fact]
	public void PressesSelectAndUnselectIconsAndAStartedTimerCountsDownToIconOver() {
		Play(5, true);
		Listen(ClassBaseIconDisaster.DISASTER_SELECTED, ClassBaseIconDisaster.DISASTER_UNSELECTED,
			ClassIconController.DISASTER_ACTION_FINISHED, ClassIconController.DISASTERS_COUNT_OVER);
		Transform fire = GameObject.Find("fire").transform;
		Tap(fire.position);
		Text name = Find<Text>("textDisaster");
		// A selected icon is expected at scale 1.1 with its disaster name shown; a second tap puts
		// it back to 1 and hides the name.
		Assert.Equal(1.1f, fire.localScale.x, 3);
		Assert.True(name.enabled);
		Assert.Equal("FIRE", name.text);
		Tap(fire.position);
		Assert.Equal(1f, fire.localScale.x, 3);
		Assert.False(name.enabled);

		ClassBaseIconDisaster timed = Find<ClassBaseIconDisaster>("timed");
		Tap(timed.transform.position);
		// Selecting the timed icon shows 10. After its start, 18 frames bring it to 5 and 20 more
		// remove the icon.
		Assert.Equal("10", timed.textTimerW.text);
		timed.setStartDisaster(true, 2); // as a timed disaster does when its action begins
		Engine.Step(18);
		Assert.Equal("5", timed.textTimerW.text);
		Engine.Step(20);
		Assert.Null(GameObject.Find("timed"));
		// Exactly one action-finished note is expected and no count-over, because the fire icon is
		// still unused.
		Assert.Equal(new[] { "DISASTER_SELECTED", "DISASTER_UNSELECTED", "DISASTER_SELECTED", "DISASTER_ACTION_FINISHED" }, notes);
	}

	[Fact]
	public void AHitCracksAnEggAndASecondEqualHitBreaksItIntoACountedDeath() {
		Play(5);
		Listen(Egg.EGG_DIE);
		Egg egg = Find<Egg>("bad");
		// The same speed 0.8 twice: the first hit only cracks the egg, the second destroys it,
		// spawns the sliz and counts one broken egg.
		Hit("bad", 0.8f);
		Engine.Step(10);
		Assert.True(egg.eggTresch.GetComponent<SpriteRenderer>().enabled);
		Assert.NotNull(GameObject.Find("bad"));
		Hit("bad", 0.8f);
		Engine.Step(10);
		Assert.Null(GameObject.Find("bad"));
		Assert.NotNull(GameObject.Find("eggSliz(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt(Egg.COUNT_BROKEN_EGGS));
		Assert.Equal(new[] { "EGG_DIE" }, notes);
	}

	[Fact]
	public void AnEggLongUnderWaterDrownsAndAFireBlowBurnsOneBothStayDeadOnTheLevel() {
		Play(5);
		Listen(Egg.EGG_DIE);
		// With a value of 20 the bad egg is expected to drown within the 200 frames; with 1000 the
		// good egg is not.
		Find<Egg>("bad").liveInWater = 20;
		Find<Egg>("good").liveInWater = 1000;
		Egg burnt = MakeEgg<Egg>("third", 0, 2);
		GameObject water = new GameObject("water");
		water.AddComponent<BoxCollider2D>().size = new Vector2(20, 4);
		water.AddComponent<SpriteRenderer>();
		water.AddComponent<ClassWaterDisaster>();
		GameObject blow = new GameObject("fireBlow");
		blow.AddComponent<CircleCollider2D>().isTrigger = true;
		blow.AddComponent<ClassBlowFire>();
		// One frame lets the new water and fire objects start before the blow touches the third
		// egg.
		Engine.Step();
		Engine.Touch(blow, burnt.gameObject);
		Engine.Step(200);

		// Two deaths, drowned and burnt. Both eggs stay in the scene showing their skeletons: the
		// drowned one with its eyes faded, the burnt one in black.
		Assert.Equal(new[] { "EGG_DIE", "EGG_DIE" }, notes);
		Assert.Equal(2, PlayerPrefs.GetInt(Egg.COUNT_BROKEN_EGGS));
		Egg drowned = Find<Egg>("bad");
		Assert.True(drowned.tSkelet.activeSelf);
		Assert.True(drowned.transform.Find("glaza").GetComponent<SpriteRenderer>().material.color.a < 0.05f);
		Assert.NotNull(GameObject.Find("third"));
		Assert.True(burnt.tSkelet.activeSelf);
		Assert.Equal(Color.black, burnt.tSkelet.GetComponent<SpriteRenderer>().material.color);
	}

	[Fact]
	public void TheScoreStartsWithTheFirstDisasterCountsDownAndStopsAtALoss() {
		Play(5);
		ClassScores scores = Find<ClassScores>("scores");
		Assert.False(scores.picAndText.activeSelf);
		StartFire();
		// The score panel appears only once a disaster is used, and after 110 frames it reads 990.
		Engine.Step(110);
		Assert.True(scores.picAndText.activeSelf);
		Assert.Equal("990", scores.textScores.text);
		// Breaking the good egg is a loss; 100 more frames leave the score where it stopped.
		Hit("good", 2);
		Engine.Step(100);
		Assert.Equal("990", scores.textScores.text);
	}

	[Fact]
	public void BreakingTheLastAngryEggWinsSavesTheScoreAndOpensTheCompleteSlider() {
		Play(5);
		// Signing in first lets the score report run; its console line is captured through output.
		Social.localUser.Authenticate(_ => { });
		Console.SetOut(output);
		Hit("bad", 2);
		Engine.Step(60);
		// These PlayerPrefs keys are a prefix plus the level number. A win with no disaster used
		// saves 1000 and opens level 6.
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.PassedLevel + 5));
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.NoSkipLevel + 5));
		Assert.Equal(1000, PlayerPrefs.GetInt(ClassScores.LEVEL_SCORES + 5));
		Assert.Equal(6, PlayerPrefs.GetInt(ClassIconLevel.NumLevelReadyForOpen));
		Assert.Contains("ClassScores onReportScore: True", output.ToString());
		// The complete slider is not there after 60 frames but is by 115, after the good egg
		// starts laughing.
		Assert.Null(GameObject.Find("sliderCompleteLevel(Clone)"));
		Engine.Step(55);
		Assert.True(Plays("good", ClassEggAnimation.EggAnimSmeh));
		Assert.NotNull(GameObject.Find("sliderCompleteLevel(Clone)"));
	}

	[Fact]
	public void BreakingAGoodEggLosesAndTheDialogsOkResetsTheLevel() {
		Play(5);
		GameObject level = GameObject.Find("level");
		Hit("good", 2);
		// Steps until the broken good egg is destroyed, however many frames that takes.
		do {
			Engine.Step();
		} while (GameObject.Find("good") != null);
		Assert.NotNull(GameObject.Find("sound_levelLose"));
		Engine.Step(50);
		Assert.True(Plays("bad", ClassEggAnimation.EggAnimSmeh));
		Engine.Step(100);
		// After the lose sound and the bad egg's laugh, the yes/no dialog shows the picture for
		// breaking a good egg.
		ClassSliderYesNo dialog = Find<ClassSliderYesNo>("PanelMove");
		Assert.True(dialog.picNoBreakGood.activeSelf);
		Engine.Step(50);
		dialog.clickOk();
		Engine.Step(60);
		Assert.Equal(1, ClassLevelController.CountReset);
		Assert.NotNull(GameObject.Find("level"));
		// OK reloads build index 5 with new objects, so the old level object is gone and
		// CountReset is 1.
		Assert.NotSame(level, GameObject.Find("level"));
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void AStandstillAfterTheLastDisasterMakesBadEggsLaughThenResetsTheLevel() {
		Play(5);
		GameObject level = GameObject.Find("level");
		StartFire();
		// The fire icon is removed once its fire is dropped.
		Assert.Null(GameObject.Find("fire"));
		Engine.Step(170);
		// The bad eggs are expected to start laughing between frame 170 and frame 185 after the
		// fire, and the level resets after 250 more.
		Assert.False(Plays("bad", ClassEggAnimation.EggAnimSmeh));
		Engine.Step(15);
		Assert.True(Plays("bad", ClassEggAnimation.EggAnimSmeh));
		Engine.Step(250);
		Assert.Equal(1, ClassLevelController.CountReset);
		Assert.NotSame(level, GameObject.Find("level"));
	}

	[Fact]
	public void PauseStopsTimeAndClosingResumesWithTheHudKept() {
		Play(5);
		ClassLevelMenu.m_Instance.onClickPause();
		Engine.Step();
		// Pause sets Time.timeScale to 0 and flags both the controller and every egg as paused.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ClassLevelController.LevelController.isPause);
		Assert.True(Find<Egg>("bad").isPause);
		ClassSliderPause slider = Find<ClassSliderPause>("sliderPause(Clone)");
		Engine.Step(50);
		Assert.True(slider.coins\u0421ounter.activeSelf);
		slider.clickClose();
		Engine.Step(50);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ClassLevelController.LevelController.isPause);
		Assert.Null(GameObject.Find("sliderPause(Clone)"));
		Button pause = Find<Button>("butPause");
		Assert.True(pause.enabled);
		// Closing restores time scale 1, removes the slider and leaves the pause button enabled
		// and fully opaque.
		Assert.Equal(1f, pause.image.color.a, 3);
	}

	[Theory]
	[InlineData("clickSelector", "Selector", "")]
	[InlineData("clickWardrobe", "Shop", "WARDROBE")]
	[InlineData("clickShopCoins", "Shop", "COINTS")]
	[InlineData("clickNextFromPause", "Level_6", "")]
	[InlineData("clickReset", "Level_5", "")]
	public void PauseButtonsGoWhereTheCodeSendsThem(string button, string scene, string shopTab) {
		Play(5);
		ClassLevelMenu.m_Instance.onClickPause();
		Engine.Step(50);
		// SendMessage calls the handler named in each data row. For a key that was never set,
		// PlayerPrefs.GetString returns "", so rows without a shop tab expect "".
		GameObject.Find("sliderPause(Clone)").SendMessage(button);
		Engine.Step(20);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Assert.Equal(shopTab, PlayerPrefs.GetString(ClassShopScroll.PREFS_NAME_OPEN));
		// Every way out of the pause slider is expected to restore normal time.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ResetsReloadTheLevelAndPastLevel3TheSecondOneOffersTheSkipOnce() {
		Play(5);
		Find<Button>("reset").onClick.Invoke();
		Engine.Step(40);
		Assert.Equal(1, ClassLevelController.CountReset);
		// After the reload there is one angry egg again, so the count is rebuilt from the new
		// scene rather than added to.
		Assert.Equal(1, Egg.CountAngryEggsOnLevel);
		Find<Button>("reset").onClick.Invoke();
		Engine.Step(30);
		// On level 5 the second reset shows the dialog, but only after more than 30 frames. It
		// offers the skip, records the first-reset flag and sets CountReset back to 0.
		Assert.Null(GameObject.Find("sliderYesNo(Clone)"));
		Engine.Step(20);
		Assert.True(Find<ClassSliderYesNo>("PanelMove").picSkip.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassLevelController.IS_WAS_FIRST_RESET));
		Assert.Equal(0, ClassLevelController.CountReset);
	}

	[Fact]
	public void TheRewardedVideoFromTheLevelsButtonSkipsTheLevel() {
		Play(5);
		ClassAdMobeReward.Instance.loadAds();
		// 160 frames after loading the ad, the skip button is expected to be interactable.
		Engine.Step(160);
		ClassShowAdsButton button = Find<ClassShowAdsButton>("butSkip");
		Assert.True(button.but.interactable);
		button.OnPointerClick(new PointerEventData(null));
		Engine.Step(3);
		// A skipped level counts as passed but not as passed without a skip, and no score is saved
		// for it.
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.PassedLevel + 5));
		Assert.Equal(0, PlayerPrefs.GetInt(ClassIconLevel.NoSkipLevel + 5));
		Assert.False(PlayerPrefs.HasKey(ClassScores.LEVEL_SCORES + 5));
		Assert.NotNull(GameObject.Find("sliderCompleteLevel(Clone)"));
	}

	[Fact]
	public void ASkipKeepsAWonLevelUnskippedAndAWinKeepsAHigherSavedScore() {
		Play(5);
		// Earlier records: passed without a skip and a score of 2000. A skip must not clear the
		// first, and a win must not lower the second.
		PlayerPrefs.SetInt(ClassIconLevel.NoSkipLevel + 5, 1);
		PlayerPrefs.SetInt(ClassScores.LEVEL_SCORES + 5, 2000);
		ClassLevelController.LevelController.levelWinFromSkip();
		ClassLevelController.LevelController.levelPassed();
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.NoSkipLevel + 5));
		Assert.Equal(2000, PlayerPrefs.GetInt(ClassScores.LEVEL_SCORES + 5));
	}

	[Fact]
	public void TheCompleteSliderOfLevel10UnlocksItsAchievementAndNextShowsTheAdAndGoesToTheSelector() {
		Play(10);
		ClassAdMobeInterlevelAds.Instance.addCountInterLevelHappened(); // a level completed earlier
		ClassLevelController.LevelController.levelWinFromGame();
		Engine.Step(110);
		// Winning level 10 is expected to set the ten-levels achievement bit by the time the
		// complete slider is up.
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.BIT_10_LEVELS));
		Find<ClassSliderCompleteLevel>("sliderCompleteLevel(Clone)").clickNextFromComplete();
		Engine.Step(20);
		Assert.True(ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel);
		// Next after a completed level shows the interlevel ad, moves NumLevel to 11 and goes to
		// the Selector, not straight to the next level.
		Assert.Equal(11, ClassLevelController.NumLevel);
		Assert.Equal("Selector", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ThePassedIconOfLevel100FinishesTheGame() {
		// No level is loaded here; a lone level icon is built by hand with level 100 marked open
		// and passed.
		Engine.Reset();
		Make.Camera();
		PlayerPrefs.SetInt(ClassIconLevel.OpenLevel + 100, 1);
		PlayerPrefs.SetInt(ClassIconLevel.PassedLevel + 100, 1);
		GameObject go = new GameObject("icon");
		ClassIconLevel icon = go.AddComponent<ClassIconLevel>();
		icon.numLevel = 100;
		icon.textLevelOpen = Add<Text>(go, "open");
		icon.textLevelPassed = Add<Text>(go, "passed");
		icon.textscores = Add<Text>(go, "scores");
		icon.picCurrent = Make.Obj("current", go);
		icon.picSvet = Make.Obj("svet", go);
		icon.picClose = Make.Obj("close", go);
		icon.picOpen = Make.Obj("openPic", go);
		icon.picPassed = Make.Obj("passedPic", go);
		// One frame lets the icon start. For a passed level 100 it is expected to switch to the
		// game-over music and store the game-over flag and a maximum of 100 levels.
		Engine.Step();
		Assert.Equal("musGameOver", Find<AudioSource>("ClassMusic").clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.IS_GAMEOVER));
		Assert.Equal(100, PlayerPrefs.GetInt(ClassIconLevel.MAX_LEVELS));
	}
}
