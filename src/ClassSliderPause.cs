/*
 * The in-game pause slider. Start pauses the game and hides the level-menu buttons and the coin
 * counter; the counter appears once the slider stops in the center. Closing hides the counter and
 * restores the buttons, but the game resumes only when the slider reaches home. The scene-leaving
 * buttons resume the game first, and the shop buttons record the current level in
 * NumLevelIfWardrobeFromGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassSliderPause : ClassBaseMenuSlider {

	/// <summary>
	/// Level number saved before a shop is opened from a level; it stays 0 until then.
	/// </summary>
	public static int NumLevelIfWardrobeFromGame = 0;

	public Text debugConsol;
	public GameObject coinsСounter;


    public ClassSliderPause () {

	}
		
	public override void Start() {
		base.Start ();

		debugConsol.gameObject.SetActive (ClassFlags.IsShowDebug);

	    SetPauseResumeGameToAll (true);
	    ClassLevelMenu.HideShowAllButtons (false);

		coinsСounter.SetActive (false);
	}

	/// <summary>
	/// Buttons come back immediately, but the game stays paused until stopedInHome.
	/// </summary>
	public override void clickClose() {
		
		base.clickClose ();

		coinsСounter.SetActive (false);

		ClassLevelMenu.HideShowAllButtons (true);
	}


	/** вызывается когда слайдер остановился у нижней границы экрана */
	public override void stopedInHome() {
		// Resuming waits for the slide-out to finish and happens before the base handler runs.
		SetPauseResumeGameToAll (false);

		base.stopedInHome ();
	}

	public override void stopedInCenter() {
		base.stopedInCenter ();

		coinsСounter.SetActive (true);
	}





	/// <summary>
	/// Resumes the game before asking the level controller to change screen.
	/// </summary>
	public virtual void clickSelector() {
		SetPauseResumeGameToAll (false);
		ClassLevelController.LevelController.SELECTOR ();
	}

	public virtual void clickReset() {

		ClassLevelController.LevelController.RESET_LEVEL ();

    }

	public virtual void clickWardrobe() {

		ClassLinks.Analytic_CkickWardrobe_PAUSE();

		NumLevelIfWardrobeFromGame = ClassLevelController.NumLevel;

		SetPauseResumeGameToAll (false);
		ClassLevelController.SHOP_WARDROBE ();
	}

	public virtual void clickShopCoins() {

		NumLevelIfWardrobeFromGame = ClassLevelController.NumLevel;

		SetPauseResumeGameToAll (false);
		ClassLevelController.SHOP_COINTS ();
	}



	public void clickNextFromPause() {
		ClassLevelController.LevelController.NEXT_LEVEL_FROM_PAUSE ();
	}








    public override void destroy() {
        base.destroy();

    }


}
