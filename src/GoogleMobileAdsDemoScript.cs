using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The ads object made in Loading_Start: a bottom banner, an interstitial between runs and the
/// rewarded videos, whose prize follows the static Reward code set by the button that asked.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {

	/// <summary>
	/// 0 gives 500 XP, 1 gives 5 coins, 2 gives 5 coins for the one-time gift, 3 refuels the car
	/// and 4 doubles the XP of a won run.
	/// </summary>
	public static int Reward;

	public string AppId;
	public string BannerId;
	public string InterstitialId;
	public string RewardedId;

	BannerView bannerView;
	bool bannerShown;
	InterstitialAd interstitial;
	RewardBasedVideoAd rewardBasedVideo;

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		MobileAds.Initialize (AppId);
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		RequestInterstitial ();
		RequestRewardBasedVideo ();
	}

	void OnDestroy () {
		if (rewardBasedVideo != null) {
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		}
	}

	AdRequest CreateAdRequest () {
		return new AdRequest.Builder ().Build ();
	}

	void RequestInterstitial () {
		interstitial = new InterstitialAd (InterstitialId);
		interstitial.LoadAd (CreateAdRequest ());
	}

	void RequestRewardBasedVideo () {
		rewardBasedVideo.LoadAd (CreateAdRequest (), RewardedId);
	}

	/// <summary>
	/// Makes the bottom banner once and shows it; a player who bought Remove_ads gets none.
	/// </summary>
	public void Banner_Bottom_Open () {
		if (PlayerPrefs.GetInt ("Remove_ads") == 1)
			return;
		if (bannerView == null) {
			bannerView = new BannerView (BannerId, AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.LoadAd (CreateAdRequest ());
		}
		bannerView.Show ();
		bannerShown = true;
	}

	/// <summary>
	/// Called every frame in play: the banner is shown only when it is not showing.
	/// </summary>
	public void CallBanner () {
		if (!bannerShown) {
			Banner_Bottom_Open ();
		}
	}

	public void ShowBannerAds () {
		if (bannerView != null && PlayerPrefs.GetInt ("Remove_ads") != 1) {
			bannerView.Show ();
			bannerShown = true;
		}
	}

	public void HideBannerAds () {
		if (bannerView != null) {
			bannerView.Hide ();
		}
		bannerShown = false;
	}

	public void Show_I () {
		if (PlayerPrefs.GetInt ("Remove_ads") == 1)
			return;
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
		RequestInterstitial ();
	}

	public void Show_R () {
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		} else {
			RequestRewardBasedVideo ();
		}
	}

	public void MoreGamesLink () {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void RateUsLink () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.drivingschool");
	}

	void HandleRewardBasedVideoClosed (object sender, EventArgs args) {
		RequestRewardBasedVideo ();
	}

	void HandleRewardBasedVideoRewarded (object sender, GoogleMobileAds.Api.Reward args) {
		Splash splash = FindObjectOfType<Splash> ();
		if (Reward == 0) {
			PlayerPrefs.SetInt ("School_Total_XP", PlayerPrefs.GetInt ("School_Total_XP") + 500);
			splash.UpdateXP ();
		} else if (Reward == 1) {
			PlayerPrefs.SetInt ("School_Total_Coins", PlayerPrefs.GetInt ("School_Total_Coins") + 5);
			splash.UpdateCoins ();
		} else if (Reward == 2) {
			PlayerPrefs.SetInt ("School_Total_Coins", PlayerPrefs.GetInt ("School_Total_Coins") + 5);
			PlayerPrefs.SetInt ("GetCoins", 12345);
			splash.UpdateCoins ();
			splash.Gifts ();
		} else if (Reward == 3) {
			PlayArea.instance.ReFuelGame ();
		} else if (Reward == 4) {
			PlayArea.instance.EarnedXP ();
		}
	}
}
