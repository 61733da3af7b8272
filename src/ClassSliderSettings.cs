/*
 * The settings slider, which also hosts eight hidden developer buttons. Start fills the version
 * and build labels and hides them along with the developer buttons; the labels appear when the
 * slider stops in the center and are hidden again on close. Pressing each of the four click_
 * targets at least once, in any order, toggles all eight buttons together and resets the sequence.
 * Each developer action flips a ClassFlags setting or writes PlayerPrefs, then closes the slider.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class ClassSliderSettings : ClassBaseMenuSlider {

	/// <summary>
	/// PlayerPrefs key for the debug flag, stored as 1 or 0; ClassSliderClearProgress resets it to
	/// 0.
	/// </summary>
	public static string SHOW_DEBUG = "SHOW_DEBUG";

	public Button butClear;
	public Button butOpenAll;
	public Button butDebug;
	public Button butEasy;

	public Button butNoAdsLevel;
	public Button butNextLevelNoSelector;
	public Button butNextInPause;
	public Button butVideoMenu;


	public Text textBuild;
	public Text textVersion;



	public override void Start ()
	{
		base.Start ();

		textVersion.text = "v-" + ClassFlags.Version;
		textBuild.text = "b-" + ClassFlags.Build;

		textBuild.gameObject.SetActive (false);
		textVersion.gameObject.SetActive (false);

		butClear.gameObject.SetActive (false);
		butOpenAll.gameObject.SetActive (false);
		butDebug.gameObject.SetActive (false);
		butEasy.gameObject.SetActive (false);

		butNoAdsLevel.gameObject.SetActive (false);
		butNextLevelNoSelector.gameObject.SetActive (false);
		butNextInPause.gameObject.SetActive (false);
		butVideoMenu.gameObject.SetActive (false);

		print ("ClassSliderSettings " + butVideoMenu.gameObject.activeSelf);
	}

    public override void clickClose() {
        base.clickClose();

		textBuild.gameObject.SetActive (false);
		textVersion.gameObject.SetActive (false);;
    }

    public override void stopedInCenter () {
    	base.stopedInCenter ();

        textBuild.gameObject.SetActive (true);
		textVersion.gameObject.SetActive (true);
	}

	public void clickOpenAllLevels() {
		// Writes levels 1 through CountLevels-1 and leaves the last level untouched; with 100
		// levels it writes levels 1 to 99.
		for (int i = 1; i <= ClassFlags.CountLevels-1; i++) {
			PlayerPrefs.SetInt (ClassIconLevel.OpenLevel + i, 1);
			PlayerPrefs.SetInt (ClassIconLevel.PassedLevel + i, 1);
			PlayerPrefs.SetInt (ClassIconLevel.NoSkipLevel + i, 1);
		}

		clickClose();
	}

	public void clickShowDebug() {
		ClassFlags.IsShowDebug = !ClassFlags.IsShowDebug;

		int flag = 0;

		if (ClassFlags.IsShowDebug) {
			flag = 1;
		}

		PlayerPrefs.SetInt (SHOW_DEBUG, flag);

		clickClose();
	}

	public void clickMakeEasy() {
		// IsEasyLevels, and IsShowAdsInInterLevels below, change only in memory; nothing here
		// saves them.
		ClassFlags.IsEasyLevels = !ClassFlags.IsEasyLevels;

		clickClose();
	}

	public void clickNoAdsInLevel() {
		ClassFlags.IsShowAdsInInterLevels = !ClassFlags.IsShowAdsInInterLevels;

		clickClose();
	}

	public void clickNextLevelNoSelector() {
		clickClose();
	}

	public void clickNextInPause() {
		clickClose();
	}


	public void onClickClearProgress() {

		// The prefab must sit in a Resources folder under the name "sliderClearProgress" for the
		// Load to find it.
		Instantiate (Resources.Load("sliderClearProgress"));
	}


	/// <summary>
	/// Each flag stays set until all four are set, so the clicks can come in any order with any gap
	/// between them, and a repeated click counts once.
	/// </summary>
	private bool isClick_1;
	private bool isClick_2;
	private bool isClick_3;
	private bool isClick_4;

	public void click_1() {
		isClick_1 = true;
		testClick ();
		print ("ClassSliderSettings click_1");
	}
	public void click_2() {
		isClick_2 = true;
		testClick ();
	}
	public void click_3() {
		isClick_3 = true;
		testClick ();
	}
	public void click_4() {
		isClick_4 = true;
		testClick ();
	}

	private void testClick() {
		if (isClick_1 && isClick_2 && isClick_3 && isClick_4) {

			// Each button toggles from its own current state, so the eight stay in step because
			// Start hides them all together.
			butClear.gameObject.SetActive (!butClear.IsActive ());
			butOpenAll.gameObject.SetActive (!butOpenAll.IsActive ());
			butDebug.gameObject.SetActive (!butDebug.IsActive ());
			butEasy.gameObject.SetActive (!butEasy.IsActive ());

			butNoAdsLevel.gameObject.SetActive (!butNoAdsLevel.IsActive ());
			butNextLevelNoSelector.gameObject.SetActive (!butNextLevelNoSelector.IsActive ());
			butNextInPause.gameObject.SetActive (!butNextInPause.IsActive ());
			butVideoMenu.gameObject.SetActive (!butVideoMenu.IsActive ());

			// The flags reset after every toggle, so hiding the buttons again takes another full
			// set of four clicks.
			isClick_1 = false;
			isClick_2 = false;
			isClick_3 = false;
			isClick_4 = false;
		}
	}



}
