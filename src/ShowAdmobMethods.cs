/*
 * Loads AdMob banner, interstitial and rewarded video ads at start and keeps one instance alive
 * across scene loads. Start reads the inspector flags, picks the iOS or Android unit key by
 * platform and calls the static request methods. The ad objects, the banner position and the keys
 * sit in static fields, so the static event handlers can reach them. When an interstitial closes
 * it is destroyed and requested again; when a rewarded video closes it is reloaded. The show
 * methods display an ad only if it has finished loading.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ShowAdmobMethods : MonoBehaviour
{

	/// <summary>
	/// Prefix on every log line so ad messages can be told apart in the console.
	/// </summary>
	private const string AD_TAG = "AdMob >> ";
	public string AdmobBannerKeyAndroid;
	public string AdmobInterstitialKeyAndroid;
	public string AdmobRewardedVideoKeyAndroid;
	public string AdmobBannerKeyIos;
	public string AdmobInterstitialKeyIos;
	public string AdmobRewardedVideoKeyIos;
	
	/// <summary>
	/// Each flag decides whether Start requests that ad format at all.
	/// </summary>
	public bool shouldRequestBanner;
	public bool shouldRequestInterstitial;
	public bool shouldRequestRewardedVideo;
	/// <summary>
	/// Static so the static handlers below can destroy, reload or show these ads.
	/// </summary>
	public static  InterstitialAd interstitial;
	public static BannerView bannerView;
	public static RewardBasedVideoAd rewardedVideoAd;

	/// <summary>
	/// Set in the inspector; Start copies it into bannerLocation because RequestBanner is static
	/// and reads only that field.
	/// </summary>
	public BannerPostion bannerPosition;
	/// <summary>
	/// Saved by Start so HandleInterstitialClosed can request a new interstitial with the same key.
	/// </summary>
	public static string Adkey;
	/// <summary>
	/// Saved by Start and reused by RewardedVideoAdClosed for the reload.
	/// </summary>
	public static string rewardkey;
	public static BannerPostion bannerLocation;
	private static ShowAdmobMethods _instance;
	

	
	/// <summary>
	/// If Awake has not registered an instance yet, the scene is searched for one, which is then
	/// kept across scene loads.
	/// </summary>
	public static ShowAdmobMethods instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ShowAdmobMethods>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// The first instance registers itself and persists; any later copy, for example from reloading
	/// a scene, destroys its own GameObject, so only one stays.
	/// </summary>
	void Awake ()
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if(this != _instance) {
			Destroy (gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		// On iOS the iOS keys are passed here, elsewhere the Android keys.
		bool ios = Application.platform == RuntimePlatform.IPhonePlayer;
		if (shouldRequestBanner) {
			bannerLocation = bannerPosition;
			RequestBanner(ios ? AdmobBannerKeyIos : AdmobBannerKeyAndroid);
		}
		
		if (shouldRequestInterstitial) {
			Adkey = ios ? AdmobInterstitialKeyIos : AdmobInterstitialKeyAndroid;
			RequestInterstitial (Adkey);
		}
		
		if (shouldRequestRewardedVideo) {
			rewardkey = ios ? AdmobRewardedVideoKeyIos : AdmobRewardedVideoKeyAndroid;
			RequestRewardedVideo(rewardkey);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static void LogDebug(string message)
	{
		Debug.Log (message);
		
	}

	/// <summary>
	/// bannerLocation must be set before this is called, as Start does; Top and Bottom choose where
	/// the smart-size banner is placed.
	/// </summary>
	public static void RequestBanner(string key)
	{
		switch (bannerLocation) {
		case BannerPostion.Top:
			bannerView = new BannerView (key, AdSize.SmartBanner, AdPosition.Top);
			break;
		case BannerPostion.Bottom:
			bannerView = new BannerView (key, AdSize.SmartBanner, AdPosition.Bottom);
			break;
		default:
			break;
		}
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	/// <summary>
	/// Each call builds a new InterstitialAd and replaces the static reference, then attaches the
	/// handlers to that new object.
	/// </summary>
	public static void RequestInterstitial(string key)
	{
		interstitial = new InterstitialAd(key);
		
		AdRequest request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
		
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
	}
	/// <summary>
	/// Rewarded video uses the single shared RewardBasedVideoAd instance; the unit key goes to
	/// LoadAd rather than to a constructor.
	/// </summary>
	public static void RequestRewardedVideo(string key)
	{
		
		AdRequest request = new AdRequest.Builder().Build();
		rewardedVideoAd = RewardBasedVideoAd.Instance;
		
		rewardedVideoAd.OnAdLoaded += RewardedVideoAdLoaded;
		rewardedVideoAd.OnAdFailedToLoad += RewardedVideoAdFailedToLoad;
		rewardedVideoAd.OnAdOpening += RewardedVideoAdOpening;
		rewardedVideoAd.OnAdClosed += RewardedVideoAdClosed;
		rewardedVideoAd.OnAdLeavingApplication += RewardedVideoAdLeavingApplication;
		rewardedVideoAd.OnAdStarted += RewardedVideoAdStarted;
		rewardedVideoAd.OnAdRewarded += RewardedVideoAdRewarded;
		
		
		rewardedVideoAd.LoadAd(request, key);
	}

	/// <summary>
	/// Forwards to ShowAdmobInterstitial.
	/// </summary>
	public void checkMethod(){
		ShowAdmobInterstitial ();
	}
	
	/// <summary>
	/// If the ad has not loaded yet, nothing is shown and no new request is made.
	/// </summary>
	public void ShowAdmobInterstitial()
	{
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}

	/// <summary>
	/// Shows the rewarded video only once loaded; otherwise the call does nothing.
	/// </summary>
	public void ShowAdmobRewardedVideo()
	{
		if (rewardedVideoAd.IsLoaded()) {
			rewardedVideoAd.Show();
		}
    }
	
	public static void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		LogDebug(AD_TAG + "HandleInterstitialLoaded event received.");
	
	}
	
	public static void HandleInterstitialFailedToLoad(object sender, 
	           AdFailedToLoadEventArgs args)
	{
		LogDebug(AD_TAG + "HandleInterstitialFailedToLoad event received with message: "
		        + args.Message);
		
	}
	
	public static void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		LogDebug(AD_TAG+ "HandleInterstitialOpened event received");
	}
	
	public static void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		LogDebug(AD_TAG + "HandleInterstitialClosing event received");
	}
	
	public static void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		LogDebug(AD_TAG + "HandleInterstitialClosed event received");
		// This keeps one interstitial ready after each close, using the key saved in Start. The
		// closed one is destroyed first, so its native ad and handlers are released.
		interstitial.Destroy();
		RequestInterstitial(Adkey);
	}
	
	public static void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		LogDebug(AD_TAG + "HandleInterstitialLeftApplication event received");
	}
	
	
	
	//----------------------Rewarded-Video Methods-------------
	
	
	public static void RewardedVideoAdLeavingApplication(object sender, System.EventArgs args)
	{
		LogDebug(AD_TAG + "RewardedVideoAdLeavingApplication event received.");
	}
	
	
	/// <summary>
	/// Loads the next video into the same shared instance with the saved key, so a video can be
	/// ready for the next show call.
	/// </summary>
	public static void RewardedVideoAdClosed(object sender, System.EventArgs args)
	{
		LogDebug(AD_TAG + "RewardedVideoAdClosed event received.");
		rewardedVideoAd.LoadAd(new AdRequest.Builder().Build(), rewardkey);
	}
	
	public static void RewardedVideoAdOpening(object sender, System.EventArgs args)
	{
		LogDebug (AD_TAG + "RewardedVideoAdOpening event received.");
	}
	
	
	
	public static void RewardedVideoAdLoaded(object sender, System.EventArgs args)
	{
		LogDebug (AD_TAG + "RewardedVideoAdLoaded event received.");
	} 
	
	public static void RewardedVideoAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		LogDebug (AD_TAG + "Rewarded Video Failed to load: " + args.Message);
	}
	public static void RewardedVideoAdStarted(object sender, System.EventArgs args)
	{
		LogDebug (AD_TAG + "RewardedVideoAdStarted event received.");
	}
	/// <summary>
	/// Logs the amount carried by the reward.
	/// </summary>
	public static void RewardedVideoAdRewarded(object sender, Reward reward)
	{
		LogDebug(AD_TAG + "RewardedVideoAdStarted event received with reward : "
		         + reward.Amount);
	}
	 	




}
