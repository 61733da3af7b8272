/*
 * The level-complete slider, built on the pause slider. When it stops in the center it counts an
 * inter-level ad opportunity and grants the 10/50/100-level achievements. It also updates egg
 * achievements and leaderboards, hides the coin counter for levels up to 3 and in kids mode, and
 * plays the eggcellent animation. Each button that leaves the slider first calls
 * showInterLevelAds, which shows at most one ad per slider instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public class ClassSliderCompleteLevel : ClassSliderPause {

	public Button butReset;
	public Button butNext;
	public Button butSelector;
	public GameObject eggxellent;
	public AudioClip soundFanfar;

	private bool isShowedAds = false;

    public override void Start() {
		base.Start ();

		if ((ClassFlags.IsKids == false) && (ClassLevelController.NumLevel > 3)) {
			
		} 


    }



	/// <summary>
	/// Opens the leaderboard UI only for an authenticated user and not when ClassFlags.IsXiaomi is
	/// set; the cast expects Social.Active to be a PlayGamesPlatform.
	/// </summary>
	public void onClickBrokenEggs() {

		if (Social.localUser.authenticated == false) {
			return;
		}
		if (ClassFlags.IsXiaomi) {
			return;
		}

		(Social.Active as GooglePlayGames.PlayGamesPlatform).SetDefaultLeaderboardForUI("LEADERBOARD_ID_PLACEHOLDER");
		Social.ShowLeaderboardUI ();
	}

	/// <summary>
	/// Adds the fanfare sound on top of the base waitABit step.
	/// </summary>
	public override void waitABit() {
		base.waitABit ();

		ClassSound.InitByAudioClipAndPlay(soundFanfar, 1, true, false);
	}

	public override void stopedInCenter() {
		base.stopedInCenter ();

		ClassAdMobeInterlevelAds.Instance.addCountInterLevelHappened ();



		if (ClassLevelController.NumLevel == 10) {
			ClassAchievements.MakeAchiByName (ClassAchievements.BIT_10_LEVELS);
		}
		if (ClassLevelController.NumLevel == 50) {
			ClassAchievements.MakeAchiByName (ClassAchievements.BIT_50_LEVELS);
		}
		if (ClassLevelController.NumLevel == 100) {
			ClassAchievements.MakeAchiByName (ClassAchievements.BIT_100_LEVELS);
		}

		ClassAchievements.UpdateAchievementsForBrokenEggsAndLeaderboards ();



		if (ClassLevelController.NumLevel <= 3) {
			// This runs after base.stopedInCenter, which in ClassSliderPause turns the counter on,
			// so the counter ends up hidden for these levels.
			coinsСounter.SetActive (false);
		}

		if (ClassFlags.IsKids) {
			coinsСounter.SetActive (false);
		}

		waitPlayAnimEggcellent ();

	}



	public void showInterLevelAds() {


		// The flag is per instance, so whichever button is pressed first triggers the ad and later
		// presses on the same slider skip it.
		if (isShowedAds == false) {
			
			ClassAdMobeInterlevelAds.Instance.showAds (ClassLevelController.NumLevel);

			isShowedAds = true;
		}

	}



	private void waitPlayAnimEggcellent() {

		eggxellent.GetComponent<ClassEggcellent>().playAnimate ();
	}

	private void playNext() {
	}

	private void playSelector() {
	}

	public void clickNextFromComplete() {

		showInterLevelAds ();

		ClassLevelController.LevelController.NEXT_LEVEL_FROM_COMPLETE ();
	}

	public void clickSocialFromComplete() {
		showInterLevelAds ();
		print ("ClassSliderCompleteLevel clickSocialFromComplete");
	}

	public override void clickReset() {
		showInterLevelAds ();

		base.clickReset ();
	}

	public override void clickWardrobe() {
		showInterLevelAds ();

		base.clickWardrobe ();
	}

	public override void clickShopCoins() {
		showInterLevelAds ();

		base.clickShopCoins ();
	}

	public override void destroy() {
		base.destroy ();


	}





}
