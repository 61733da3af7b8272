/*
 * Tests the shop's tabs, coin packs, costumes, remove-ads product and confirm dialog, and how the
 * ad singletons act once ads are removed. BuildShop puts together the Shop scene after a load has
 * made Shop active, and OpenShop does both. The scene has three tab panels holding three coin
 * packs, three costumes and one remove-ads icon, and ClassShopScroll is wired to them. Icons are
 * pressed through OnPointerUp with one shared empty PointerEventData. The dialog comes from a
 * sliderYesNo prefab and is found by its PanelMove object. Engine.StorePays decides whether store
 * purchases succeed, and coins and ownership are read back from ClassCoins and PlayerPrefs.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests {
	/// <summary>
	/// One empty pointer event, with no EventSystem, serves as the tap for every handler.
	/// </summary>
	static readonly PointerEventData Tap = new PointerEventData(null);

	/// <summary>
	/// Holds the built objects so that tests can press icons and check panels without looking them
	/// up.
	/// </summary>
	class Shop {
		public ClassShopScroll scroll;
		public GameObject coins, wardrobe, noAds;
		public Text connecting;
		public ClassIconSliderCoints[] packs = new ClassIconSliderCoints[3];
		public ClassIconSliderWardrobe[] costumes = new ClassIconSliderWardrobe[3];
		public ClassIconSliderRemoveads noAdsIcon;
	}

	/// <summary>A UI button: Image, Button and the child "Image" the shop tints.</summary>
	static Button Btn(string name, GameObject parent = null) {
		GameObject go = Make.Obj(name, parent);
		go.AddComponent<CanvasRenderer>();
		go.AddComponent<Image>();
		Make.Obj("Image", go).AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	static Text Label(GameObject parent) {
		return Make.Obj("text", parent).AddComponent<Text>();
	}

	/// <summary>Icons sit 3 units apart along the panel, numbered from 1.</summary>
	static T Icon<T>(GameObject panel, int num, int cost) where T : ClassIconButSliderShop {
		GameObject go = Btn("icon" + num, panel).gameObject;
		// Unity requires this tag to be defined in the project before it can be assigned.
		go.tag = "sliderButShop";
		// Icon 1 sits at local x 0, icon 2 at 3 and icon 3 at 6. The panel x that centres icon n
		// on world x 0 is therefore -(n - 1) * 3.
		go.transform.localPosition = new Vector3((num - 1) * 3, 0, 0);
		foreach (string child in new[] { "picGalIconWardrobe", "imageBuy", "imagePrice" }) {
			// These children are found by name. The remove-ads test looks up picGalIconWardrobe
			// and imageBuy to check the bought state.
			Make.Obj(child, go);
		}
		T icon = go.AddComponent<T>();
		icon.numIcon = num;
		icon.realCost = cost;
		return icon;
	}

	static void YesNoPrefab() {
		GameObject root = Make.Prefab("sliderYesNo");
		root.AddComponent<ClassSliderYesNoMain>();
		GameObject move = Make.Obj("PanelMove", Make.Obj("Canvas", root));
		ClassSliderYesNo s = move.AddComponent<ClassSliderYesNo>();
		s.mainParent = root;
		s.panel = Make.Obj("fon", move);
		s.panel.AddComponent<CanvasRenderer>();
		s.textMain = Label(move);
		s.butOk = Btn("ok", move);
		s.butClose = Btn("close", move);
		s.picNoBreakGood = Make.Obj("picNoBreakGood", move);
		s.picSkip = Make.Obj("picSkip", move);
		s.soundSliderStart = s.soundSliderOver = Make.Clip();
	}

	static ClassSliderYesNo Dialog() {
		GameObject move = GameObject.Find("PanelMove");
		// Null means no dialog is open, which tests use to check that a press asked nothing.
		return move == null ? null : move.GetComponent<ClassSliderYesNo>();
	}

	/// <summary>The Shop scene: the scroll, first in the scene, three tab panels with their icons and the tab buttons.</summary>
	static Shop BuildShop() {
		Make.Camera();
		GameObject go = Make.Obj("shopScroll");
		YesNoPrefab();
		Shop s = new Shop();
		s.connecting = Make.Text("connecting");

		s.coins = Make.Obj("panelCoints");
		ClassSliderCoints sliderCoins = s.coins.AddComponent<ClassSliderCoints>();
		sliderCoins.textConnecting = s.connecting;
		sliderCoins.soundPurhOk = sliderCoins.soundMoneyOk = sliderCoins.soundSliderFail = sliderCoins.soundPurchFalse = Make.Clip();
		for (int i = 0; i < 3; i++) {
			// Pack costs are 100, 200 and 300. Pack 2, at index 1, is the one the tests buy, and
			// it takes 10 coins to 210.
			ClassIconSliderCoints pack = s.packs[i] = Icon<ClassIconSliderCoints>(s.coins, i + 1, 100 * (i + 1));
			pack.idProduct = "coins_" + (i + 1);
			pack.textFieldValueCost = Label(pack.gameObject);
		}

		s.wardrobe = Make.Obj("panelWardrobe");
		s.wardrobe.AddComponent<ClassSliderWardrobe>();
		// With 100 coins, costume 1 costs nothing, costume 2 leaves 50, and costume 3 at 300 is
		// more than the 50 left.
		int[] costs = { 0, 50, 300 };
		for (int i = 0; i < 3; i++) {
			s.costumes[i] = Icon<ClassIconSliderWardrobe>(s.wardrobe, i + 1, costs[i]);
			s.costumes[i].displayName = Label(s.costumes[i].gameObject);
		}

		// The same restore button is given to both the remove-ads icon and the scroll.
		Button restore = Btn("butRestore");
		s.noAds = Make.Obj("panelRemoveAds");
		s.noAds.AddComponent<ClassSliderRemoveAds>();
		ClassIconSliderRemoveads noAds = s.noAdsIcon = Icon<ClassIconSliderRemoveads>(s.noAds, 1, 0);
		noAds.idProduct = "remove_ads";
		noAds.butFon = Btn("butFon", noAds.gameObject);
		noAds.imageNoAds = Btn("imageNoAds", noAds.gameObject).gameObject;
		noAds.butRestore = restore;
		noAds.textFieldValueCost = Label(noAds.gameObject);

		// The collider gives the scroll a 20 by 10 area that catches the swipe in the tab test.
		go.AddComponent<BoxCollider2D>().size = new Vector2(20, 10);
		// The scroll component is added only after every panel and icon exists, and then its
		// fields are wired.
		ClassShopScroll scroll = s.scroll = go.AddComponent<ClassShopScroll>();
		scroll.movePanelCoints = s.coins;
		scroll.movePanelWardrobe = s.wardrobe;
		scroll.movePanelRemoveAds = s.noAds;
		scroll.butCoints = Btn("butCoints");
		scroll.butWardRobe = Btn("butWardRobe");
		scroll.butRemoveAds = Btn("butRemoveAds");
		scroll.butRestore = restore;
		scroll.textConnecting = s.connecting;
		scroll.debugConsol = Make.Text("debug");
		return s;
	}

	/// <summary>A shop button's static (SHOP_COINTS/WARDROBE/NOADS) loads the Shop, whose scene is then built.</summary>
	static Shop OpenShop(Action button) {
		Engine.Reset();
		Make.BuildList();
		// The static loads the Shop scene. The scene objects are built only once Shop is active,
		// so they belong to it.
		button();
		Engine.Step(20);
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		return BuildShop();
	}

	static void Press(ClassIconButSliderShop icon, int frames = 100) {
		// Only the pointer-up handler is called. The default of 100 steps leaves time for the
		// store and any dialog before assertions.
		icon.OnPointerUp(Tap);
		Engine.Step(frames);
	}

	[Fact]
	public void ShopOpensTheAskedTabSwitchesTabsSnapsASwipeAndGoesBack() {
		Engine.Reset();
		Make.BuildList();
		// The shop is entered from the level map so that clickMenu later has Selector to return
		// to.
		ClassFade.LoadLevel("Selector");
		Engine.Step(20);
		Make.Camera();
		new GameObject("canvas").AddComponent<ClassSelectorCanvasMenu>().onClickWardrobe();
		Engine.Step(20);
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		Shop s = BuildShop();
		Engine.Step(5);

		Assert.Equal(ClassShopScroll.WARDROBE, s.scroll.nameOpenMode);
		Assert.True(s.wardrobe.activeSelf && !s.coins.activeSelf && !s.noAds.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassShopScroll.WARDROBE_SELECTED_WAS));
		// The panel opens at x -3, which puts icon 2 (local x 3) at world x 0.
		Assert.Equal(-3f, s.wardrobe.transform.position.x, 3);

		// Drag 2 units left: icon 3 is then nearest the centre and the panel snaps to it.
		Engine.Mouse(new Vector3(640, 360), true);
		Engine.Step();
		Engine.Mouse(new Vector3(496, 360), true);
		Engine.Step();
		Engine.Mouse(new Vector3(496, 360), false);
		Engine.Step(50);
		// After the drag the panel is at -5, so icon 2 is at world -2 and icon 3 at 1. Icon 3 is
		// nearer, so the panel snaps to -6 and WARDROBE stores 3.
		Assert.Equal(-6f, s.wardrobe.transform.position.x, 2);
		Assert.Equal(3, PlayerPrefs.GetInt(ClassShopScroll.WARDROBE));

		s.scroll.clickCoints();
		Engine.Step(5);
		Assert.True(s.coins.activeSelf && !s.wardrobe.activeSelf);
		Assert.Equal(ClassShopScroll.COINTS, s.scroll.nameOpenMode);

		// clickMenu returns to Selector, the scene the shop was opened from.
		s.scroll.clickMenu();
		Engine.Step(20);
		Assert.Equal("Selector", SceneManager.GetActiveScene().name);
		// The sliders' OnDestroy clears their statics, so nothing points at the left shop.
		Assert.Null((object)ClassSliderCoints.SliderCoints);
		Assert.Null((object)ClassSliderWardrobe.SliderWardrobe);
	}

	[Fact]
	public void CoinPackFailsUnpaidAndAddsItsCoinsWhenPaid() {
		Shop s = OpenShop(ClassLevelController.SHOP_COINTS);
		// A coin label with ClassBuyCoins is added so that the shown count can be checked after
		// buying.
		ClassCoins.Instance.setCoins(10);
		Text label = Make.Text("coins");
		label.gameObject.AddComponent<ClassBuyCoins>().countCoins = label;
		Engine.Step();
		// On its first step the coin tab shows the connecting text. Five steps later the store has
		// started, the text is hidden and the packs are shown.
		Assert.Equal("CONNECTING TO STORE...", s.connecting.text);
		Engine.Step(5);
		Assert.True(Purchaser.IsInitialized);
		Assert.False(s.connecting.gameObject.activeSelf);
		Assert.True(s.packs[1].gameObject.activeSelf);

		// Unpaid: the store does not pay, so the coins stay at 10 and no dialog opens.
		Press(s.packs[1]);
		Assert.Equal(10, ClassCoins.Instance.getCoins());
		Assert.Null(Dialog());

		Engine.StorePays = true;
		Press(s.packs[1]);
		// Paid: pack 2 adds 200, so 10 becomes 210 both in SAVE_COINS and on the label.
		Assert.Equal(210, PlayerPrefs.GetInt(ClassCoins.SAVE_COINS));
		Assert.Equal("210", label.text);
		Assert.Null(Dialog());
	}

	[Fact]
	public void CostumeIsWornWhenOwnedBoughtWithCoinsOrSendsToTheCoinTab() {
		Shop s = OpenShop(ClassLevelController.SHOP_WARDROBE);
		ClassCoins.Instance.setCoins(100);
		Engine.Step(5);

		// Costume 2 is not owned. The tap opens a confirm dialog after 45 steps, and nothing
		// changes until Ok.
		s.costumes[1].OnPointerUp(Tap);
		Engine.Step(45);
		Assert.Equal("Confirm your\npurchase.", Dialog().textMain.text);
		Assert.False(PlayerPrefs.HasKey(ClassIconSliderWardrobe.NAME_WARDROBE));
		Dialog().clickOk();
		Engine.Step(50);
		// Ok wears ROCKERS, marks it bought, takes its 50 coins (100 to 50) and sets USE_WARDROBE.
		Assert.Equal(ClassIconSliderWardrobe.ROCKERS, PlayerPrefs.GetString(ClassIconSliderWardrobe.NAME_WARDROBE));
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconSliderWardrobe.ROCKERS + ClassIconSliderWardrobe.IS_BUY));
		Assert.Equal(50, ClassCoins.Instance.getCoins());
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_WARDROBE));

		s.costumes[0].OnPointerUp(Tap);
		// Costume 1 costs 0 and is worn at once, with no dialog.
		Assert.Equal(ClassIconSliderWardrobe.DEFAULT, PlayerPrefs.GetString(ClassIconSliderWardrobe.NAME_WARDROBE));
		Assert.Null(Dialog());
		s.costumes[1].OnPointerUp(Tap);
		Assert.Equal(ClassIconSliderWardrobe.ROCKERS, PlayerPrefs.GetString(ClassIconSliderWardrobe.NAME_WARDROBE));
		// Costume 2 is owned now, so wearing it again costs nothing.
		Assert.Equal(50, ClassCoins.Instance.getCoins());

		s.costumes[2].OnPointerUp(Tap);
		Engine.Step(45);
		// Costume 3 costs 300 against 50 coins, so the dialog reports too little money.
		Assert.Equal("Not enough\n money.", Dialog().textMain.text);
		Dialog().clickOk();
		Engine.Step(50);
		// Ok on this dialog switches to the coin tab and leaves the worn costume and the coins as
		// they were.
		Assert.Equal(ClassShopScroll.COINTS, s.scroll.nameOpenMode);
		Assert.Equal(ClassIconSliderWardrobe.ROCKERS, PlayerPrefs.GetString(ClassIconSliderWardrobe.NAME_WARDROBE));
		Assert.Equal(50, ClassCoins.Instance.getCoins());

		// Each dialog's close took the icon's closeYesNo off again: a later close reaches no destroyed icon.
		Engine.Reset();
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try {
			NotificationCenter.getI.postNotification(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, new GameObject("dialog"));
		} finally {
			// Standard output is restored with auto-flush so that later tests still write to the
			// console.
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		}
		Assert.DoesNotContain("closeYesNo", w.ToString());
	}

	[Fact]
	public void RemoveAdsAndCoinPacksAreBoughtOnlyWhenPaidInAShopFirstOpenedOnTheWardrobeAndAdsThenStop() {
		// Opened on remove-ads, the icon is locked until the store connects, then open to taps.
		Shop first = OpenShop(ClassLevelController.SHOP_NOADS);
		Engine.Step();
		// Before the store connects, the remove-ads background button is not interactable.
		Assert.False(first.noAdsIcon.butFon.interactable);
		Engine.Step(10);
		Assert.False(first.noAdsIcon.isLocked);
		Assert.True(first.noAdsIcon.butFon.interactable);

		// A second shop, opened on the wardrobe, is where the purchases below are made.
		Shop s = OpenShop(ClassLevelController.SHOP_WARDROBE);
		ClassCoins.Instance.setCoins(10);
		// A hundred steps let the store finish connecting while only the wardrobe tab is open.
		Engine.Step(100);
		// The other tabs' icons start only when their tab opens, yet the store knows their products.
		s.scroll.clickRemoveAds();
		Engine.Step(5);
		GameObject tick = s.noAdsIcon.transform.Find("picGalIconWardrobe").gameObject;

		// Unpaid tap, then a restore: a dialog appears within 60 steps and has closed by 45 * 50 =
		// 2250 steps, with remove-ads still not bought and the tick hidden.
		Press(s.noAdsIcon);
		s.noAds.GetComponent<ClassSliderRemoveAds>().startRestore();
		Engine.Step(60);
		Assert.NotNull(Dialog());
		Engine.Step(45 * 50);
		Assert.Null(Dialog());
		Assert.Equal(0, ClassIconSliderRemoveads.GetIsRemoveAdsWasBuy());
		Assert.False(tick.activeSelf);

		s.scroll.clickCoints();
		Engine.Step(5);
		Press(s.packs[1]);
		// The packs act as in the coin test: unpaid leaves 10 coins, and paid gives 210.
		Assert.Equal(10, ClassCoins.Instance.getCoins());
		Engine.StorePays = true;
		Press(s.packs[1]);
		Assert.Equal(210, ClassCoins.Instance.getCoins());

		s.scroll.clickRemoveAds();
		Engine.Step(5);
		// With StorePays still on, remove-ads is bought: its IS_BUY key becomes 1, the tick shows
		// and the buy image hides.
		Press(s.noAdsIcon);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconSliderRemoveads.NAME_REMOVEADS + ClassIconSliderRemoveads.IS_BUY));
		Assert.True(tick.activeSelf);
		Assert.False(s.noAdsIcon.transform.Find("imageBuy").gameObject.activeSelf);

		// The next run's preloader loads no menu ad, and completed levels bring no interlevel ad.
		ClassAdMobeMenu.Instance.init();
		ClassAdMobeMenu.Instance.loadAds();
		ClassAdMobeInterlevelAds.Instance.init();
		ClassAdMobeInterlevelAds.Instance.loadAds();
		// The flag is cleared first so that the assertion below reflects only this showAds call.
		ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel = false;
		Engine.Step();
		ClassAdMobeMenu.Instance.showAds();
		ClassAdMobeInterlevelAds.Instance.addCountInterLevelHappened();
		ClassAdMobeInterlevelAds.Instance.addCountInterLevelHappened();
		// In the interlevel test a second completed level brings an ad; here, with remove-ads
		// bought, two counted levels bring none.
		ClassAdMobeInterlevelAds.Instance.showAds(10);
		Assert.Null(ClassAdMobeMenu.Instance.menuAd);
		Assert.False(ClassAdMobeMenu.IsAdMobeWasShowInMainMenu);
		Assert.False(ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel);
	}

	[Fact]
	public void AdsButtonWakesOnceAVideoHasLoadedAndShowsIt() {
		Engine.Reset();
		Make.Camera();
		// Remove-ads stops only the automatic ads, not the video the player asks for.
		PlayerPrefs.SetInt(ClassIconSliderRemoveads.NAME_REMOVEADS + ClassIconSliderRemoveads.IS_BUY, 1);
		Button but = Btn("butAds");
		Animator anim = but.gameObject.AddComponent<Animator>();
		ClassShowAdsButton ads = but.gameObject.AddComponent<ClassShowAdsButton>();
		ads.fromWhere = ClassLinks.LEVEL;
		Engine.Step();
		// With no reward video loaded, the button starts out not interactable.
		Assert.False(but.interactable);

		ClassAdMobeReward.Instance.init();
		ClassAdMobeReward.Instance.loadAds();
		// Once the reward video has loaded, within 155 steps, the button becomes interactable and
		// its animator runs at speed 1.
		Engine.Step(155);
		Assert.True(but.interactable);
		Assert.Equal(1f, anim.speed);

		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try {
			// Clicking uses up the loaded video, so IsLoaded is false right after. The captured
			// output must show both the click and the reward.
			ads.OnPointerClick(Tap);
			Assert.False(RewardBasedVideoAd.Instance.IsLoaded());
			Engine.Step();
		} finally {
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		}
		Assert.Contains("CLICK_ADS", w.ToString());
		Assert.Contains("ClassAdMobeReward reward", w.ToString());
	}

	/// <summary>Plays level n to its win and returns once the complete slider has stopped in the centre.</summary>
	static ClassSliderCompleteLevel WinLevel(int n) {
		// The level is loaded by build index n, and its objects are then built inside it.
		ClassFade.LoadLevelByInd(n);
		Engine.Step(20);
		Make.Camera();
		Make.Prefab("disasterControler");

		GameObject slider = Make.Prefab("sliderCompleteLevel");
		ClassSliderCompleteLevel complete = slider.AddComponent<ClassSliderCompleteLevel>();
		complete.mainParent = slider;
		complete.panel = Make.Obj("panel", slider);
		complete.panel.AddComponent<CanvasRenderer>();
		complete.debugConsol = Label(slider);
		complete.coinsСounter = Make.Obj("coins", slider);
		complete.eggxellent = Make.Obj("eggxellent", slider);
		complete.eggxellent.AddComponent<Animator>();
		complete.eggxellent.AddComponent<ClassEggcellent>();
		complete.soundFanfar = complete.soundSliderStart = complete.soundSliderOver = Make.Clip();

		GameObject hud = new GameObject("levelMenu");
		Make.Obj("timer", Make.Obj("Canvas", hud)).AddComponent<Text>();
		ClassLevelMenu menu = hud.AddComponent<ClassLevelMenu>();
		menu.enabled = false;
		menu.textLevel = Label(menu.gameObject);
		menu.textLevelBlack = Label(menu.gameObject);
		GameObject level = new GameObject("level");
		level.AddComponent<SpriteRenderer>();
		level.AddComponent<ClassLevelController>();
		Engine.Step(5);
		// The win is triggered directly on the static controller after five steps of set-up.
		ClassLevelController.LevelController.levelWinFromGame();
		Engine.Step(120);
		// The slider on screen is found in the scene rather than taken from the prefab's
		// component, and it must have stopped in the centre.
		ClassSliderCompleteLevel shown = (ClassSliderCompleteLevel)UnityEngine.Object.FindObjectsOfType(typeof(ClassSliderCompleteLevel))[0];
		Assert.True(shown.isStopedInCenterWas);
		return shown;
	}

	[Fact]
	public void InterlevelAdLoadsInTheFirstLevelAndShowsAfterTwoCompletedLevels() {
		Engine.Reset();
		Make.BuildList();
		ClassAdMobeInterlevelAds.Instance.init();

		// First completed level: the interlevel ad makes its first load but is not shown, and Next
		// leads to Selector.
		WinLevel(4).clickNextFromComplete();
		Assert.True(ClassAdMobeInterlevelAds.Instance.isFirstLoadWas);
		Assert.False(ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel);
		Engine.Step(20);
		Assert.Equal("Selector", SceneManager.GetActiveScene().name);

		WinLevel(5).clickNextFromComplete();
		// Second completed level: an ad is shown after it.
		Assert.True(ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel);
		Engine.Step(20);

		// Kids mode: two more completed levels bring no ad.
		ClassFlags.IsKids = true;
		try {
			WinLevel(6).clickSocialFromComplete();
			WinLevel(7).clickSocialFromComplete();
			// With kids mode on, levels 6 and 7 end through the social button and no ad is shown.
			Assert.False(ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel);
		} finally {
			ClassFlags.IsKids = false;
		}
	}
}
