using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial ad between levels: loaded by the first level played, shown from the complete slider
/// past level 3 once at least COUNT_LEVELS_FOR_ADS levels were completed since the last one, then
/// reloaded. None in kids mode, after remove-ads is bought, or with IsShowAdsInInterLevels off.
/// </summary>
public class ClassAdMobeInterlevelAds {
	private static int COUNT_LEVELS_FOR_ADS = 2;

	private static ClassAdMobeInterlevelAds m_instance;

	private string idAd = "ca-app-pub-0000000000000000/0000000000";

	private InterstitialAd interLevelAd;
	private int countInterLevel;

	public bool isFirstLoadWas = false;
	public bool isWasAdsAfterLevel = false;

	public static ClassAdMobeInterlevelAds Instance {
		get {
			if (m_instance == null) {
				m_instance = new ClassAdMobeInterlevelAds();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Start of a run: no level completed and nothing loaded yet.
	/// </summary>
	public void init() {
		countInterLevel = 0;
		isFirstLoadWas = false;
	}

	public void loadAds() {
		if (interLevelAd != null) {
			interLevelAd.Destroy();
			interLevelAd = null;
		}

		if (isAdsAllowed()) {
			isFirstLoadWas = true;

			interLevelAd = new InterstitialAd(idAd);
			interLevelAd.OnAdOpening += adOpening;
			interLevelAd.OnAdClosed += adClosed;
			interLevelAd.LoadAd(new AdRequest.Builder().Build());
		}
	}

	public void addCountInterLevelHappened() {
		countInterLevel++;
	}

	public void showAds(int numLevel) {
		if (!isAdsAllowed() || numLevel <= 3 || countInterLevel < COUNT_LEVELS_FOR_ADS) {
			return;
		}

		if (interLevelAd != null && interLevelAd.IsLoaded()) {
			interLevelAd.Show();
		}
	}

	private void adOpening(object sender, EventArgs args) {
		countInterLevel = 0;
		isWasAdsAfterLevel = true;
	}

	private void adClosed(object sender, EventArgs args) {
		loadAds();
	}

	private bool isAdsAllowed() {
		return ClassFlags.IsShowAdsInInterLevels && !ClassFlags.IsKids && ClassIconSliderRemoveads.GetIsRemoveAdsWasBuy() == 0;
	}
}
