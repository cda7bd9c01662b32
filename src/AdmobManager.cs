using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System;

/// <summary>
/// Singleton that loads banner, interstitial and rewarded video ads once and survives scene loads;
/// instance is overwritten by each new Awake, not guarded.
/// </summary>
public class AdmobManager : MonoBehaviour {

	public static AdmobManager instance = null;
	private BannerView bannerView;
	private InterstitialAd interstitial;
	/// <summary>
	/// Static because RewardBasedVideoAd.Instance is a single shared object, so every AdmobManager
	/// subscribes to the same events.
	/// </summary>
	private static RewardBasedVideoAd rewardBasedVideo;

	string adUnitIdBanner = "YOUR_BANNER_AD_UNIT_ID";
	string adUnitIdInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	string adUnitIdRewardVideo = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	/// <summary>
	/// Set from ad SDK callbacks and read in Update on the main thread, so Unity UI calls happen
	/// only from Update and never from the callback thread.
	/// </summary>
	static bool isAdWatched = false,isAdSkipped = false,isVideoFinished = false;

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad (this.gameObject);
		// Ads must be created here, before OnEnable runs, because OnEnable subscribes to
		// bannerView and interstitial and would throw on null.
		this.RequestBanner ();
		this.RequestInterstitial ();
		this.RequestRewardBasedVideo ();
		this.RequestNativeExpressAdView ();
	}

	// Use this for initialization
	void Start () {
	}

    private void OnEnable()
    {
        // Called when the Ad is loaded.

        this.bannerView.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.OnAdOpening += HandleOnAdOpening;
        // Called when the user returned from the app after an ad click.
        this.bannerView.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;


        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += HandleOnAdLoadedInterstitial;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoadInterstitial;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening += HandleOnAdOpeningInterstitial;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleOnAdClosedInterstitial;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplicationInterstitial;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    private void OnDisable()
    {
        // Destroy runs before the handlers are removed; the unsubscribing lines still reach the
        // same objects since the fields keep their references.
        bannerView.Destroy();
        interstitial.Destroy();
        // Called when the Ad is loaded.

        this.bannerView.OnAdLoaded -= HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.OnAdOpening -= HandleOnAdOpening;
        // Called when the user returned from the app after an ad click.
        this.bannerView.OnAdClosed -= HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.OnAdLeavingApplication -= HandleOnAdLeavingApplication;


        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded -= HandleOnAdLoadedInterstitial;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoadInterstitial;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening -= HandleOnAdOpeningInterstitial;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed -= HandleOnAdClosedInterstitial;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication -= HandleOnAdLeavingApplicationInterstitial;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    // Update is called once per frame
    void Update () {
	// Each flag is cleared before acting so one reward or one skip triggers exactly one call, even
	// across frames.
	if (isAdWatched) {
			isAdWatched = false;
			MainScreen.instace.RewardSnakeAndLadderUser ();
		}
		if(isAdSkipped)
		{
			isAdSkipped = false;
			MainScreen.instace.VideoSkipped ();	
		}
	}


	private void RequestBanner()
	{
		// A banner replaced after a failed load is destroyed, and the new one gets the handlers
		// that OnEnable gave the first, so it is shown on load and retried on failure.
		BannerView previousBanner = bannerView;
		bannerView = new BannerView (adUnitIdBanner,AdSize.SmartBanner, AdPosition.Bottom);
		if (previousBanner != null) {
			previousBanner.Destroy ();
			bannerView.OnAdLoaded += HandleOnAdLoaded;
			bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
			bannerView.OnAdOpening += HandleOnAdOpening;
			bannerView.OnAdClosed += HandleOnAdClosed;
			bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
		}
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd (request);
	}
	/// <summary>
	/// Also called after every show and every failure, because an interstitial can be shown only
	/// once and a fresh object must be loaded for the next show.
	/// </summary>
	private void RequestInterstitial()
	{
		// Initialize an InterstitialAd. A replaced one is destroyed, and the new one gets the
		// handlers that OnEnable gave the first.
		InterstitialAd previousInterstitial = this.interstitial;
		this.interstitial = new InterstitialAd (adUnitIdInterstitial);
		if (previousInterstitial != null) {
			previousInterstitial.Destroy ();
			this.interstitial.OnAdLoaded += HandleOnAdLoadedInterstitial;
			this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoadInterstitial;
			this.interstitial.OnAdOpening += HandleOnAdOpeningInterstitial;
			this.interstitial.OnAdClosed += HandleOnAdClosedInterstitial;
			this.interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplicationInterstitial;
		}
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		this.interstitial.LoadAd (request);
	}
	/// <summary>
	/// Reuses the shared instance; LoadAd is called again after each close so a video is ready for
	/// the next request.
	/// </summary>
	private void RequestRewardBasedVideo()
	{
		// Create an empty ad request.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		AdRequest request = new AdRequest.Builder().Build();
		// Load the rewarded video ad with the request.
		rewardBasedVideo.LoadAd (request, adUnitIdRewardVideo);
	}

	private void RequestNativeExpressAdView()
	{
	}


	#region  Banner ad callback

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		print("OnAdLoaded event received.");
		// Banner is shown as soon as it loads, so a HideBanner call made before loading finishes
		// is undone here.
		this.bannerView.Show ();
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("Interstitial Failed to load: " + args.Message);
		// Retries immediately with no delay or limit, so a lasting failure keeps requesting.
		this.RequestBanner ();
	}

	public void HandleOnAdOpening(object sender, EventArgs args)
	{
		print("AdOpening");
	}

	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		print("AdClosed");

	}
	public void HandleOnAdLeavingApplication(object sender, EventArgs args)
	{
		print("LeavingApplication");
	}


	#endregion


	#region  Intertial ad callback

	public void HandleOnAdLoadedInterstitial(object sender, System.EventArgs args)
	{
		print("OnAdLoaded event received.");
	}

	public void HandleOnAdFailedToLoadInterstitial(object sender, AdFailedToLoadEventArgs args)
	{
		print("Interstitial Failed to load: " + args.Message);
		// Retries immediately with no delay or limit, like the banner.
		RequestInterstitial ();
	}

	public void HandleOnAdOpeningInterstitial(object sender, EventArgs args)
	{
		print("AdOpening");
	}

	public void HandleOnAdClosedInterstitial(object sender, EventArgs args)
	{
		print("AdClosed");

	}
	public void HandleOnAdLeavingApplicationInterstitial(object sender, EventArgs args)
	{
		print("LeavingApplication");
	}
	#endregion


	#region  Rewarded Video ad callback

	/// <summary>
	/// Reward arrives before Closed; isVideoFinished tells the Closed handler the video was
	/// completed, not skipped.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		isAdWatched = true;
		isVideoFinished = true;
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{

	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)
	{
	}
	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{ 
	}

	/// <summary>
	/// Closed without a prior reward counts as a skip; after a reward the flag is reset so the next
	/// video starts fresh.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		if (!isVideoFinished) {
			isAdSkipped = true;
		} else {
			isVideoFinished = false;
		}

		RequestRewardBasedVideo ();
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
	}
	#endregion


	#region  NativeExpressAdView ad callback

	public void HandleNativeOnAdLoaded(object sender, System.EventArgs args)
	{
	}

	public void HandleNativeOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		RequestNativeExpressAdView ();
	}

	public void HandleNativeOnAdClosed(object sender, System.EventArgs args){

	}

	public void HandleNativeOnAdLeavingApplication(object sender, System.EventArgs args)
	{
	}
	#endregion



	public void ShowBanner()
	{
		bannerView.Show ();
	}
	public void HideBanner()
	{
		bannerView.Hide ();
	}
	public void ShowInterstitial()
	{
		// If nothing is loaded yet, nothing is shown and a new load is started instead, so callers
		// get no ad this time.
		if (this.interstitial.IsLoaded ()) {
			this.interstitial.Show ();
			this.RequestInterstitial ();
		} else {
			this.RequestInterstitial ();
		}
	}

	public void ShowRewardVideo(){
		// Callers should check IsRewardVideoAdLoaded first; Show with no loaded video plays
		// nothing and raises no reward.
		rewardBasedVideo.Show ();
	}

	public bool IsRewardVideoAdLoaded()
	{
		if (rewardBasedVideo.IsLoaded ()) {
			return true;
		}
		return false;
	}

	public void ShowNativeAd()
	{
	}
	public void HideNativeAd()
	{
	}
}
