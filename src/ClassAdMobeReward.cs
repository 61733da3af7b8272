using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Rewarded video: its reward is the skip of the running level (levelWinFromSkip); outside a level
/// it gives nothing. No ad in kids mode (there the skip is given without one). Remove-ads stops the
/// menu and interlevel ads only: this video is shown when the player asks for it.
/// </summary>
public class ClassAdMobeReward {
	private static ClassAdMobeReward m_instance;

	private string idAd = "ca-app-pub-0000000000000000/0000000000";

	private RewardBasedVideoAd videoAd;
	private bool isNeedShowWhenLoaded;

	public static ClassAdMobeReward Instance {
		get {
			if (m_instance == null) {
				m_instance = new ClassAdMobeReward();
			}
			return m_instance;
		}
	}

	public bool isAdsLoaded {
		get {
			return isAdsAllowed() && RewardBasedVideoAd.Instance.IsLoaded();
		}
	}

	/// <summary>
	/// The video ad is one shared object; its events are hooked once.
	/// </summary>
	public void init() {
		if (videoAd != RewardBasedVideoAd.Instance) {
			videoAd = RewardBasedVideoAd.Instance;
			videoAd.OnAdLoaded += adLoaded;
			videoAd.OnAdRewarded += adRewarded;
			videoAd.OnAdClosed += adClosed;
		}
	}

	public void loadAds() {
		init();

		if (isAdsAllowed() && !videoAd.IsLoaded()) {
			videoAd.LoadAd(new AdRequest.Builder().Build(), idAd);
		}
	}

	/// <summary>
	/// isShowWhenLoaded: if no ad is loaded yet, true asks for one and shows it once it loads;
	/// false (the ads button, enabled only while an ad is loaded) then does nothing.
	/// </summary>
	public void ShowVideoAd(bool isShowWhenLoaded) {
		init();

		if (ClassFlags.IsKids) {
			giveReward();
			return;
		}

		if (isAdsLoaded) {
			videoAd.Show();
		} else if (isShowWhenLoaded) {
			isNeedShowWhenLoaded = true;
			loadAds();
		}
	}

	private void adLoaded(object sender, EventArgs args) {
		if (isNeedShowWhenLoaded) {
			isNeedShowWhenLoaded = false;
			ShowVideoAd(false);
		}
	}

	private void adRewarded(object sender, Reward reward) {
		Debug.Log("ClassAdMobeReward reward " + reward.Amount + " " + reward.Type);
		giveReward();
	}

	private void adClosed(object sender, EventArgs args) {
		loadAds();
	}

	private void giveReward() {
		if (ClassLevelController.LevelController != null) {
			ClassLevelController.LevelController.levelWinFromSkip();
		}
	}

	private bool isAdsAllowed() {
		return !ClassFlags.IsKids;
	}
}
