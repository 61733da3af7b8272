/*
 * Resets saved game progress when the player confirms the clear-progress slider. clickOk writes
 * zero to the five per-level PlayerPrefs keys for levels 1 through ClassFlags.CountLevels. It then
 * zeroes the purchase, coin, wardrobe, achievement-counter and one-time-flag keys, clears the
 * in-memory open-all flag and reloads the "Selector" scene. The class inherits its slide behaviour
 * from ClassBaseMenuSlider and adds only this action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassSliderClearProgress : ClassBaseMenuSlider
{
	public ClassSliderClearProgress ()
	{

	}

	public override void Start ()
	{
		base.Start ();
	}

	public void clickOk ()
	{
		// Per-level keys are a prefix plus the level number, so with CountLevels 3 this writes 15
		// keys, OpenLevel+"1" through NoSkipLevel+"3"; keys for levels above CountLevels are left
		// as they were.
		for (int i = 1; i <= ClassFlags.CountLevels; i++) {
			PlayerPrefs.SetInt (ClassIconLevel.OpenLevel + i, 0);
			PlayerPrefs.SetInt (ClassIconLevel.PassedLevel + i, 0);
			PlayerPrefs.SetInt (ClassScores.LEVEL_SCORES + i, 0);
            PlayerPrefs.SetInt(ClassIconLevel.MaxScoreLevel + i, 0);
            PlayerPrefs.SetInt(ClassIconLevel.NoSkipLevel + i, 0);
        }
   
		// Purchase flags are zeroed along with progress, so the remove-ads product and all eight
		// wardrobe sets read as not bought afterwards.
		PlayerPrefs.SetInt (ClassIconSliderRemoveads.NAME_REMOVEADS + ClassIconSliderRemoveads.IS_BUY, 0);
		PlayerPrefs.SetInt (ClassCoins.SAVE_COINS, 0);

        PlayerPrefs.SetInt(ClassIconSliderWardrobe.KING + ClassIconSliderWardrobe.IS_BUY, 0);
        PlayerPrefs.SetInt(ClassIconSliderWardrobe.PIRATES + ClassIconSliderWardrobe.IS_BUY, 0);
        PlayerPrefs.SetInt(ClassIconSliderWardrobe.NINJAS + ClassIconSliderWardrobe.IS_BUY, 0);
        PlayerPrefs.SetInt(ClassIconSliderWardrobe.SPORTSMEN + ClassIconSliderWardrobe.IS_BUY, 0);
        PlayerPrefs.SetInt(ClassIconSliderWardrobe.FASHION + ClassIconSliderWardrobe.IS_BUY, 0);
        PlayerPrefs.SetInt(ClassIconSliderWardrobe.DEFAULT + ClassIconSliderWardrobe.IS_BUY, 0);
        PlayerPrefs.SetInt(ClassIconSliderWardrobe.ROCKERS + ClassIconSliderWardrobe.IS_BUY, 0);
        PlayerPrefs.SetInt(ClassIconSliderWardrobe.CLOWNS + ClassIconSliderWardrobe.IS_BUY, 0);

        PlayerPrefs.SetInt (Egg.COUNT_BROKEN_EGGS, 0);
		PlayerPrefs.SetInt (ClassAchievements.USE_EPIDEMIC, 0);
		PlayerPrefs.SetInt (ClassAchievements.USE_FLOOD, 0);
		PlayerPrefs.SetInt (ClassAchievements.USE_LANDSLIDE, 0);
		PlayerPrefs.SetInt (ClassAchievements.USE_SWARM, 0);
		PlayerPrefs.SetInt (ClassAchievements.USE_WIND, 0);

		PlayerPrefs.SetInt (ClassIconLevel.IsStoryWas, 0);
		PlayerPrefs.SetInt (ClassIconLevel.IS_GAMEOVER, 0);

		PlayerPrefs.SetInt (ClassIconLevel.NumLevelReadyForOpen, 0);
		PlayerPrefs.SetInt (ClassLevelController.IS_WAS_FIRST_RESET, 0);

		PlayerPrefs.SetInt (ClassIconSliderWardrobe.WARDROBE_WAS_SELECTED, 0);
		PlayerPrefs.SetInt (ClassSliderSettings.SHOW_DEBUG, 0);
		PlayerPrefs.SetInt (ClassShopScroll.WARDROBE_SELECTED_WAS, 0);

		PlayerPrefs.SetInt (ClassIconLevel.MAX_LEVELS, 0);

		// This static flag lives in memory, not in PlayerPrefs, so it has to be cleared
		// separately; the scene load comes last so the Selector scene starts from the zeroed
		// values.
		ClassFlags.IsOpenAllLevels = false;
		ClassFade.LoadLevel ("Selector", true);
	}





}
