using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial ad shown once a run when the player leaves the main menu (Play or the level map).
/// None in kids mode, after remove-ads is bought, or with IsShowAdsInMainMenu off; then menuAd
/// stays null and the preloader does not wait for it.
/// </summary>
public class ClassAdMobeMenu {
	public static bool IsAdMobeWasShowInMainMenu = false;

	private static ClassAdMobeMenu m_instance;

	private string idAd = "ca-app-pub-0000000000000000/0000000000";

	public InterstitialAd menuAd;

	public static ClassAdMobeMenu Instance {
		get {
			if (m_instance == null) {
				m_instance = new ClassAdMobeMenu();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Start of a run: the menu ad has not been shown yet.
	/// </summary>
	public void init() {
		IsAdMobeWasShowInMainMenu = false;
	}

	public void loadAds() {
		if (menuAd != null) {
			menuAd.Destroy();
			menuAd = null;
		}

		if (isAdsAllowed()) {
			menuAd = new InterstitialAd(idAd);
			menuAd.OnAdOpening += adOpening;
			menuAd.LoadAd(new AdRequest.Builder().Build());
		}
	}

	/// <summary>
	/// Shows the ad only if it has loaded; callers retry until IsAdMobeWasShowInMainMenu is set.
	/// </summary>
	public void showAds() {
		if (menuAd != null && isAdsAllowed() && menuAd.IsLoaded()) {
			menuAd.Show();
		}
	}

	private void adOpening(object sender, EventArgs args) {
		IsAdMobeWasShowInMainMenu = true;
	}

	private bool isAdsAllowed() {
		return ClassFlags.IsShowAdsInMainMenu && !ClassFlags.IsKids && ClassIconSliderRemoveads.GetIsRemoveAdsWasBuy() == 0;
	}
}
