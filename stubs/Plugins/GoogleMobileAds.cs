// Stand-in for the Google Mobile Ads Unity plugin (v3, not the real SDK): no network; a load succeeds at the next frame, Show opens the ad and closes it at the next frame, a rewarded ad pays when it closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class MobileAds {
		// Nothing to start without a network.
		public static void Initialize(string appId) {
		}
	}

	public class AdRequest {
		private AdRequest() {
		}

		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class Reward : EventArgs {
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class InterstitialAd {
		private bool isLoaded;
		private bool isDestroyed;

		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			Engine.NextFrame(() => isLoaded = !isDestroyed);
		}

		public bool IsLoaded() {
			return isLoaded;
		}

		// An interstitial shows once; a new one is made and loaded for the next show.
		public void Show() {
			if (!isLoaded) {
				return;
			}
			isLoaded = false;
			if (OnAdOpening != null) {
				OnAdOpening(this, EventArgs.Empty);
			}
			Engine.NextFrame(() => {
				if (!isDestroyed && OnAdClosed != null) {
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}

		public void Destroy() {
			isDestroyed = true;
			isLoaded = false;
		}
	}

	public class RewardBasedVideoAd {
		private static RewardBasedVideoAd instance;
		private bool isLoaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		static RewardBasedVideoAd() {
			Engine.OnReset += () => instance = null;
		}

		private RewardBasedVideoAd() {
		}

		public static RewardBasedVideoAd Instance {
			get {
				if (instance == null) {
					instance = new RewardBasedVideoAd();
				}
				return instance;
			}
		}

		public void LoadAd(AdRequest request, string adUnitId) {
			Engine.NextFrame(() => {
				isLoaded = true;
				if (OnAdLoaded != null) {
					OnAdLoaded(this, EventArgs.Empty);
				}
			});
		}

		public bool IsLoaded() {
			return isLoaded;
		}

		// Watched to the end: one unit of the ad unit's (unnamed) reward, then closed.
		public void Show() {
			if (!isLoaded) {
				return;
			}
			isLoaded = false;
			Engine.NextFrame(() => {
				if (OnAdRewarded != null) {
					OnAdRewarded(this, new Reward { Type = string.Empty, Amount = 1 });
				}
				if (OnAdClosed != null) {
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}
	}
}
