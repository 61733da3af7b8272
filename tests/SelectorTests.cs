/*
 * Drives the level map, the scene fades and the story scene through scripted scenarios. Each test
 * resets Engine and builds the scene list, then steps frames and checks the active scene,
 * PlayerPrefs keys and object state. The helpers Selector, Icon, Part and Story build the scenes
 * from bare GameObjects, so they are called after the reset and before stepping. Go wraps a click
 * with a twenty-step wait and a check of the scene name. Static flags that tests change
 * (ClassFlags, the ad singletons, ClassLevelController.NumLevel) are put back in finally blocks,
 * so later tests start from the same state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SelectorTests {
	[Fact]
	public void FadeRemembersTheSceneLeftForTheShopsWayBack() {
		Engine.Reset();
		Make.BuildList();
		// Loads by build index with false as the second argument. A single Step is enough for the
		// assertion below, whereas the loads by name with true get twenty steps.
		ClassFade.LoadLevelByInd(5, false);
		Engine.Step();
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);

		// Time is stopped to show that the fade still finishes with timeScale at zero, and that it
		// sets timeScale back to 1, as asserted after the loads.
		Time.timeScale = 0;
		ClassFade.LoadLevel("Shop", true);
		// This second request comes while the Shop fade is running and is dropped: after twenty
		// steps Shop, not Menu, is active.
		ClassFade.LoadLevel("Menu", true);
		Engine.Step(20);
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);
		// The scene left was opened by index 5, so the fade keeps that index in NumLastLevel and
		// leaves NameLastLevel empty.
		Assert.Equal(string.Empty, ClassFade.NameLastLevel);
		Assert.Equal(5, ClassFade.NumLastLevel);

		// Loading the empty NameLastLevel still lands on build index 5, which is how the shop's
		// way back reaches a level that was opened by index.
		ClassFade.LoadLevel(ClassFade.NameLastLevel, true);
		Engine.Step(20);
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);

		ClassFade.LoadLevel("Menu", true);
		Engine.Step(20);
		ClassFade.LoadLevel("Shop", true);
		Engine.Step(20);
		// Menu was loaded by name before the shop, so this time NameLastLevel holds Menu and the
		// same call returns there.
		ClassFade.LoadLevel(ClassFade.NameLastLevel, true);
		Engine.Step(20);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Icon maps its flags onto these key prefixes by position. It therefore takes at most three
	/// flags, and a flag left out leaves its key unset.
	/// </summary>
	static readonly string[] Ready = { ClassIconLevel.OpenLevel, ClassIconLevel.PassedLevel, ClassIconLevel.NoSkipLevel };

	static void Go(System.Action click, string scene) {
		click();
		// Twenty steps are given for the fade before the active scene's name is checked.
		Engine.Step(20);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
	}

	/// <summary>The Selector scene: camera, menu canvas and the map that holds the icons.</summary>
	static ClassSelectorScroll Selector(out ClassSelectorCanvasMenu canvas) {
		// The scene is loaded only when another one is active. After a Go into Selector, the map
		// and canvas are rebuilt in the scene already showing.
		if (SceneManager.GetActiveScene().name != "Selector") {
			SceneManager.LoadScene("Selector");
			Engine.Step();
		}
		Make.Camera();
		canvas = new GameObject("Canvas").AddComponent<ClassSelectorCanvasMenu>();
		ClassSelectorScroll map = new GameObject("map").AddComponent<ClassSelectorScroll>();
		map.maxY = -20;
		return map;
	}

	/// <summary>A level icon as the map's prefab holds it; flags are OpenLevel, PassedLevel, NoSkipLevel.</summary>
	static ClassIconLevel Icon(Transform map, int n, float y, params int[] flags) {
		for (int i = 0; i < flags.Length; i++) {
			// Each key is a prefix with the level number appended. For example, Icon(map, 3, 2, 1,
			// 1, 0) sets OpenLevel, PassedLevel and NoSkipLevel for level 3 to 1, 1 and 0.
			PlayerPrefs.SetInt(Ready[i] + n, flags[i]);
		}
		GameObject go = new GameObject("icon" + n);
		// Parenting without keeping the world position makes y an offset inside the map, so
		// scrolling the map moves the icon with it.
		go.transform.SetParent(map, false);
		go.transform.localPosition = new Vector3(0, y, 0);
		go.AddComponent<BoxCollider2D>();
		ClassIconLevel icon = go.AddComponent<ClassIconLevel>();
		icon.numLevel = n;
		icon.picClose = new GameObject("close");
		icon.picCurrent = new GameObject("current");
		icon.picSvet = new GameObject("svet");
		icon.picOpen = new GameObject("open");
		icon.picPassed = new GameObject("passed");
		icon.imageOpen = icon.picOpen.AddComponent<Image>();
		icon.imagePassed = icon.picPassed.AddComponent<Image>();
		icon.textLevelOpen = Make.Text();
		icon.textLevelPassed = Make.Text();
		icon.textscores = Make.Text();
		return icon;
	}

	[Fact]
	public void PlayShowsTheMenuAdOnceAndOpensTheLevelMap() {
		Engine.Reset();
		Make.BuildList();
		try {
			SceneManager.LoadScene("Menu");
			Engine.Step();
			Make.Camera();
			ClassCanvasMainMenu menu = new GameObject("Canvas").AddComponent<ClassCanvasMainMenu>();
			menu.textDebug = Make.Text();
			// The menu ad is created and loaded before Play, so the shown flag checked after Play
			// can be set.
			ClassAdMobeMenu.Instance.init();
			ClassAdMobeMenu.Instance.loadAds();
			Engine.Step();
			Go(menu.onClickPlay, "Selector");
			Assert.True(ClassAdMobeMenu.IsAdMobeWasShowInMainMenu);

			// The map would show a menu ad not yet shown; this one stays unshown.
			ClassAdMobeMenu.Instance.loadAds();
			Selector(out _);
			Engine.Step(60);
			Assert.True(ClassAdMobeMenu.Instance.menuAd.IsLoaded());
		} finally {
			// The shown flag and the ad are static state, reset here so that later tests start
			// with no menu ad.
			ClassAdMobeMenu.IsAdMobeWasShowInMainMenu = false;
			ClassAdMobeMenu.Instance.menuAd = null;
		}
	}

	[Fact]
	public void LevelMapShowsEachLevelsStateAndScores() {
		Engine.Reset();
		Make.BuildList();
		try {
			Transform map = Selector(out _).transform;
			// NumCurrentLevel makes level 2 current, so its icon needs only the OpenLevel flag.
			PlayerPrefs.SetInt(ClassIconLevel.NumCurrentLevel, 2);
			PlayerPrefs.SetInt(ClassScores.LEVEL_SCORES + 1, 700);
			PlayerPrefs.SetInt(ClassScores.LEVEL_SCORES + 100, 300);
			// The flags per icon are: level 1 (0,1,1) passed, level 2 (1) open, level 3 (1,1,0)
			// open and passed but with NoSkipLevel 0, level 4 none, and level 100 all three.
			ClassIconLevel passed = Icon(map, 1, 0, 0, 1, 1), current = Icon(map, 2, 1, 1), skipped = Icon(map, 3, 2, 1, 1, 0);
			ClassIconLevel closed = Icon(map, 4, 3), last = Icon(map, 100, 4, 1, 1, 1);
			Text total = Make.Text("total");
			new GameObject("scores").AddComponent<ClassTimerScoresSelector>().textTimer = total;
			Engine.Step(2);

			Assert.True(passed.picPassed.activeSelf);
			Assert.Equal("700", passed.textscores.text);
			Assert.False(current.textscores.gameObject.activeSelf);
			Assert.True(current.picOpen.activeSelf && current.picCurrent.activeSelf);
			Assert.True(skipped.picClose.activeSelf && skipped.textLevelOpen.enabled);
			Assert.True(closed.picClose.activeSelf);
			Assert.False(closed.textLevelOpen.enabled);
			// The total adds up every LEVEL_SCORES key that was set: 700 for level 1 plus 300 for
			// level 100 gives 1000.
			Assert.Equal("1000", total.text);
			// Passing the last level ends the game once.
			Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.IS_GAMEOVER));
			Assert.Equal(100, PlayerPrefs.GetInt(ClassIconLevel.MAX_LEVELS));
			Assert.Equal("musGameOver", GameObject.Find("ClassMusic").GetComponent<AudioSource>().clip.name);

			// With every level forced open, a new icon with no flags shows as passed and gets its
			// NoSkipLevel key written as 1. The flag is cleared in finally.
			ClassFlags.IsOpenAllLevels = true;
			ClassIconLevel any = Icon(map, 5, 5);
			Engine.Step();
			Assert.True(any.picPassed.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.NoSkipLevel + 5));

			// A skipped level looks closed but can be played.
			skipped.clickSelect();
			Engine.Step(20);
			// The skipped icon loads the scene whose build index equals its level number.
			Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		} finally {
			ClassFlags.IsOpenAllLevels = false;
		}
	}

	[Fact]
	public void LevelReadyForOpenPlaysTheUnlockAndBecomesCurrent() {
		Engine.Reset();
		Make.BuildList();
		ClassSelectorScroll map = Selector(out _);
		GameObject salute = Make.Prefab("openLevelSalute");
		salute.AddComponent<ClassSaluteOpenIcon>();
		PlayerPrefs.SetInt(ClassIconLevel.NumCurrentLevel, 1);
		// Level 2 is marked ready to open while level 1 is current. Level 2's icon sits at map y 3
		// and has no flags.
		PlayerPrefs.SetInt(ClassIconLevel.NumLevelReadyForOpen, 2);
		ClassIconLevel first = Icon(map.transform, 1, 0, 1, 1, 1), next = Icon(map.transform, 2, 3);
		next.openLevelSalute = salute;
		// After 62 steps the unlock is under way: the icon still shows closed while a clone of the
		// salute prefab is in the scene. Twelve more steps finish it.
		Engine.Step(62);
		Assert.True(next.picClose.activeSelf);
		Assert.NotNull(GameObject.Find("openLevelSalute(Clone)"));

		Engine.Step(12);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.OpenLevel + 2));
		// Finishing the unlock makes level 2 current, writes its OpenLevel key and clears
		// NumLevelReadyForOpen to 0.
		Assert.Equal(2, PlayerPrefs.GetInt(ClassIconLevel.NumCurrentLevel));
		Assert.Equal(0, PlayerPrefs.GetInt(ClassIconLevel.NumLevelReadyForOpen));
		Assert.True(next.picOpen.activeSelf && next.picCurrent.activeSelf);
		Assert.False(first.picCurrent.activeSelf);
		// The map scrolls so that the new current icon sits at world y 0: its local y of 3 plus
		// the map's -3.
		Assert.Equal(-3f, map.transform.position.y, 3);
	}

	[Fact]
	public void OpenIconStartsItsLevelButNotWhenClosedOrEndingADrag() {
		Engine.Reset();
		Make.BuildList();
		try {
			Transform map = Selector(out _).transform;
			// Level 1 is current, so it is open without flags. Level 2, two units up the map, has
			// no flags and stays closed.
			PlayerPrefs.SetInt(ClassIconLevel.NumCurrentLevel, 1);
			Icon(map, 1, 0);
			ClassIconLevel closed = Icon(map, 2, 2);
			Engine.Step(2);
			// Tapping the closed icon loads nothing, so Selector is still active after the wait.
			Go(closed.clickSelect, "Selector");

			// Press on level 1, drag the map down 1.75 units, hold, release on the icon.
			Engine.Mouse(new Vector3(640, 360), true);
			Engine.Step();
			Engine.Mouse(new Vector3(640, 200), true);
			Engine.Step(2);
			Go(() => Engine.Mouse(new Vector3(640, 200), false), "Selector");
			// Releasing after a drag starts no level, and the map keeps the 1.75 units it was
			// dragged.
			Assert.Equal(-1.75f, map.position.y, 3);

			// Icon 1 moved down with the map and is now under the pointer at y 200. A press and
			// release without movement opens it: build index 1, with NumLevel set to 1.
			Engine.Mouse(new Vector3(640, 200), true);
			Engine.Step();
			Engine.Mouse(new Vector3(640, 200), false);
			Engine.Step(20);
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(1, ClassLevelController.NumLevel);
		} finally {
			// NumLevel is static and would otherwise carry level 1 into later tests.
			ClassLevelController.NumLevel = 0;
		}
	}

	[Fact]
	public void BackButtonsReturnToTheMenuOrToWhereTheShopWasOpened() {
		Engine.Reset();
		Make.BuildList();
		Selector(out ClassSelectorCanvasMenu canvas);
		Engine.Step();
		// From the level map, the wardrobe button opens the shop, and the shop's menu button leads
		// back to Selector, where it was opened.
		Go(canvas.onClickWardrobe, "Shop");
		Go(new GameObject("Canvas").AddComponent<ClassShopCanvasMenu>().onClickMenu, "Selector");
		// Selector is already active, so only its objects are rebuilt to get a fresh canvas.
		Selector(out canvas);
		Engine.Step();
		Go(canvas.onClickMenu, "Menu");

		// Build index 5 is opened directly, so the shop's way back must then lead to that scene's
		// name, Level_5.
		SceneManager.LoadScene(5);
		Engine.Step();
		Go(ClassLevelController.SHOP_COINTS, "Shop");
		// The shop's tabs are the shop tests' concern: the scroll is here only for its back button.
		ClassShopScroll scroll = new GameObject("scroll").AddComponent<ClassShopScroll>();
		// A disabled component gets no Start or Update calls from Unity, while its clickMenu can
		// still be called.
		scroll.enabled = false;
		Go(scroll.clickMenu, "Level_5");
		Go(ClassLevelController.SHOP_WARDROBE, "Shop");
		// The wardrobe canvas's menu button goes to Menu rather than back to Level_5.
		Go(new GameObject("Canvas").AddComponent<ClassWardRobeCanvasMenu>().onClickMenu, "Menu");
	}

	static T Part<T>(float x, float y, float pause) where T : ClassBasePartStory {
		GameObject go = new GameObject(typeof(T).Name);
		// The CanvasRenderer is also where the part's alpha is read back in the story test.
		go.AddComponent<RectTransform>();
		go.AddComponent<CanvasRenderer>();
		go.transform.position = new Vector3(x, y, 0);
		T part = go.AddComponent<T>();
		// The delay before the part comes in; Story gives the first part 0.5 and the others 5.
		part.pauseStart = pause;
		return part;
	}

	/// <summary>The story scene: music, four parts and the next button (last).</summary>
	static ClassBasePartStory[] Story() {
		Make.BuildList();
		Make.Camera();
		// The music clip is loaded from Resources, and the story test reads its name back from the
		// ClassMusic object.
		new GameObject("story").AddComponent<ClassStory>().soundMus = Resources.Load("Sounds/musMenu") as AudioClip;
		ClassBasePartStory button = Part<ClassPartStoryButton>(0, -3, 5);
		button.gameObject.AddComponent<Button>();
		button.gameObject.AddComponent<ClassButStoryNext>();
		// The order matters: tests index 0 to 3 as story parts 1 to 4, and index 4 as the next
		// button.
		return new[] { Part<ClassPartStory1>(1, 1, 0.5f), Part<ClassPartStory2>(1, 2, 5), Part<ClassPartStory3>(2, -1, 5), Part<ClassPartStory4>(0, 0, 5), button };
	}

	[Fact]
	public void StoryPartsComeInAfterTheirPauseAndAPressBringsThemAllHome() {
		Engine.Reset();
		// Marking the story as already seen changes when the next button starts.
		PlayerPrefs.SetInt(ClassIconLevel.IsStoryWas, 1);
		ClassBasePartStory[] parts = Story();
		Engine.Step();
		// After one step the parts wait off screen: part 1 left of x -9, part 2 above y 5 and part
		// 3 right of x 9.
		Assert.True(parts[0].transform.position.x < -9 && parts[1].transform.position.y > 5 && parts[2].transform.position.x > 9);
		Engine.Step(100);
		// Part 1, with its 0.5 pause, has reached its placed position (1, 1, 0). Part 2, with a
		// pause of 5, is still above the screen.
		Assert.Equal(new Vector3(1, 1, 0), parts[0].transform.position);
		Assert.Equal("musMenu", GameObject.Find("ClassMusic").GetComponent<AudioSource>().clip.name);
		// Seen before: the next button comes after 1 s, not its own pause.
		Assert.True(ClassPartStoryButton.IsButtonStartMove);
		Assert.True(parts[1].transform.position.y > 5);

		Engine.Mouse(new Vector3(100, 100), true);
		// Ten steps after a press, every part has its placed position, scale and full alpha, even
		// though their pauses had not run out.
		Engine.Step(10);
		Assert.Equal(new Vector3(1, 2, 0), parts[1].transform.position);
		Assert.Equal(new Vector3(2, -1, 0), parts[2].transform.position);
		Assert.Equal(Vector3.one, parts[3].transform.localScale);
		Assert.Equal(1f, parts[3].GetComponent<CanvasRenderer>().GetAlpha());
	}

	[Fact]
	public void StoryNextButtonMarksTheStorySeenAndGoesToTheLevelMap() {
		Engine.Reset();
		// IsStoryWas is not set here, so the story counts as unseen until the next button is
		// clicked.
		ClassBasePartStory[] parts = Story();
		Engine.Step();
		Engine.Mouse(new Vector3(640, 100), true);
		Engine.Step();
		Engine.Mouse(new Vector3(640, 100), false);
		// The click is sent straight to the button's handler with an empty event, after the mouse
		// press and release.
		parts[4].GetComponent<ClassButStoryNext>().OnPointerClick(new PointerEventData(null));
		Engine.Step(10);
		// Part 2 is still above the screen ten steps later, unlike after the press in the
		// story-parts test.
		Assert.True(parts[1].transform.position.y > 5);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.IsStoryWas));
		// The change to Selector follows within another ten steps.
		Engine.Step(10);
		Assert.Equal("Selector", SceneManager.GetActiveScene().name);
	}
}
