/*
 * Starts the game: activates the Play Games platform, initializes mobile ads and the three ad
 * wrappers, applies the debug and kids settings, then opens the Menu scene. Two timers drive the
 * hand-off: loadAds fires after 1 s and waitAdsLoaded after 1.5 s. waitAdsLoaded keeps re-invoking
 * itself once a second until the menu ad is loaded or the retry limit is reached. startMenu counts
 * the launch before loading the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class ClassPreloader : MonoBehaviour {
	public static string COUNT_GAME_LOADED = "COUNT_GAME_LOADED";
	public static string IS_GAME_WAS_LOADED = "IS_GAME_WAS_LOADED";


	public Text textDebug;
	/// <summary>
	/// Counts the one-second retries made while waiting for the menu ad.
	/// </summary>
	int timeStart;

	void Start () {
		gameCenterActivate();

		string idApp = "ca-app-pub-0000000000000000~0000000000";
			GoogleMobileAds.Api.MobileAds.Initialize (idApp);

        ClassButMusic.TestMode();
        ClassButSound.TestMode();

        // GetInt returns 0 for a missing key, so the debug text stays hidden until the setting is
        // stored as 1.
        ClassFlags.IsShowDebug = PlayerPrefs.GetInt(ClassSliderSettings.SHOW_DEBUG) == 1;
        textDebug.gameObject.SetActive(ClassFlags.IsShowDebug);

        ClassAdMobeMenu.Instance.init();
        ClassAdMobeReward.Instance.init();
        ClassAdMobeInterlevelAds.Instance.init();
        
        if (ClassFlags.IsKids) {
			// The flag reads 0 until it is set below, so the unlock runs only once, on the first
			// kids-mode launch.
			if (PlayerPrefs.GetInt (IS_GAME_WAS_LOADED) == 0) {
				openAllLevelsIfKids ();

				PlayerPrefs.SetInt (IS_GAME_WAS_LOADED, 1);
			}
				
			ClassFlags.IsEasyLevels = true;
		}

		textDebug.text += "\nClassPreloader Start";
			
		//ждем время на подгрузку рекламы:
		Invoke ("waitAdsLoaded", 1.5f);
		// Ads start loading at 1 s, half a second before the first check in waitAdsLoaded.
		Invoke ("loadAds", 1);
	}

	private void loadAds(){
		ClassAdMobeMenu.Instance.loadAds();
		ClassAdMobeReward.Instance.loadAds();
	}
	void Awake () {
	}
	private void waitAdsLoaded(){
		if (!ClassFlags.IsWaitLoadAdsInLoading) {
			//если нужно без ожидания рекламы, то сразу меню запускаем
			startMenu ();
			return;
		}

		textDebug.text += "\nClassPreloader waitAdsLoaded";

		if (ClassAdMobeMenu.Instance.menuAd != null) {
			if (!ClassAdMobeMenu.Instance.menuAd.IsLoaded ()) {
				timeStart++;
				// Checks run at 1.5, 2.5 … 5.5 s with counts 1 to 5. The sixth check, at about 6.5
				// s, opens the menu even if no ad has loaded.
				if (timeStart < 6) {
					textDebug.text += "\nЖдём загрузку рекламы: " + timeStart;
					Invoke ("waitAdsLoaded", 1);
				} else {
					startMenu ();
				}
			} else {
				startMenu ();
			}
		} else {
			startMenu ();
		}
	}

	public static int GetCountGameLoaded(){
		return PlayerPrefs.GetInt (COUNT_GAME_LOADED);
	}

	private void openAllLevelsIfKids(){
		//если это киндер, то открываем все 
		for (int i = 2; i <= ClassFlags.CountLevels; i++) {
			PlayerPrefs.SetInt (ClassIconLevel.OpenLevel + i, 1);
			PlayerPrefs.SetInt (ClassIconLevel.NoSkipLevel + i, 0);
			PlayerPrefs.SetInt (ClassIconLevel.PassedLevel + i, 1);
		}
	}

	private void gameCenterActivate(){
		PlayGamesPlatform.Activate();
		
		textDebug.text += "\n UNITY_ANDROID Activate";
		print ("UNITY_ANDROID Activate");
	}

	private void gameCenterAutorisation(){
		textDebug.text += "\n ClassPreloader gameCenterAutorisation... authenticated='" + Social.localUser.authenticated + "'";

		// authenticate user:
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate (ProcessAuthentication);
			textDebug.text += "\nUNITY_ANDROID Authentication!";
			print ("UNITY_ANDROID gameCenterAutorisation");
		}
	}

	void ProcessAuthentication (bool success) {
		if (success) {
			print ("Authenticated ok");
			textDebug.text += "\nAuthenticated ok: user - " + Social.localUser.userName;
		} else{
			textDebug.text += "\nFailed to authenticate";
			print ("Failed to authenticate");
		}
	}

	private void loadAchi(IAchievement[] achievements){
	}
		

	private void startMenu(){
		// A first launch stores 1 here.
		PlayerPrefs.SetInt (COUNT_GAME_LOADED, GetCountGameLoaded () + 1);
		ClassFade.LoadLevel ("Menu", false);
	}
}
