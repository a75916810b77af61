// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): banner, interstitial and rewarded video; nothing is fetched.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public static class MobileAds {
		public static string AppId;
		static MobileAds() { Engine.Resetting += () => { AppId = null; }; }
		public static void Initialize(string appId) { AppId = appId; }
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize(-1, -2);
		public AdSize(int width, int height) { }
	}

	public enum AdPosition { Bottom }

	public class Reward : EventArgs { }

	public class BannerView {
		public static int ShowCalls;
		static BannerView() { Engine.Resetting += () => { ShowCalls = 0; }; }

		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }

		public void LoadAd(AdRequest request) { }

		public void Show() {
			ShowCalls++;
			Engine.Print("Ad: banner shown (" + position + ")");
		}

		public void Hide() { }
	}

	/// <summary>A full-screen ad: Show shows the loaded ad, which the player closes at once; it must be loaded again for the next one.</summary>
	public class InterstitialAd {
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		public void Show() {
			if (!loaded) { Engine.Print("Ad: interstitial not loaded"); return; }
			loaded = false;
			Engine.Print("Ad: interstitial shown");
		}
	}

	/// <summary>The rewarded video: Show plays the loaded video through and rewards; load again for the next one.</summary>
	public class RewardBasedVideoAd {
		static RewardBasedVideoAd instance;
		static RewardBasedVideoAd() { Engine.Resetting += () => { instance = null; }; }
		public static RewardBasedVideoAd Instance { get { if (instance == null) instance = new RewardBasedVideoAd(); return instance; } }

		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;

		RewardBasedVideoAd() { }

		public void LoadAd(AdRequest request, string adUnitId) {
			loaded = true;
		}

		public bool IsLoaded() { return loaded; }

		public void Show() {
			if (!loaded) { Engine.Print("Ad: rewarded video not loaded"); return; }
			loaded = false;
			Engine.Print("Ad: rewarded video played");
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
