/*
 * Starts the app at launch. Awake sets the frame rate, attaches handlers for the VPrizes init
 * result, sets the ad credentials for each store and starts the ads, fills in defaults on first
 * run, starts VPrizes and an analytics session, and counts launches. Start applies the saved mute
 * settings. Whichever init handler runs caches the main ads and loads the Menu scene, and on
 * success remote variables override the ad switches first.
 */
using UnityEngine;
using System.Collections;
using VPrizes;

public class Boot : MonoBehaviour {

	/// <summary>
	/// Keeps the most recent push token, which is also saved in PlayerPrefs under "pt".
	/// </summary>
	string pushDeviceToken = string.Empty;
	bool canTapToStart = false;

	/// <summary>
	/// Keeps the token in this field, in PlayerPrefs and in VPrizes, so the token is still
	/// available on later launches.
	/// </summary>
	void remoteRegistrationSucceeded(string deviceToken){
		pushDeviceToken = deviceToken;
		PlayerPrefs.SetString("pt", deviceToken);
		VPrizes.VPrizes.SetPushNotificationId(deviceToken);
	}

	void InitNotifications()
	{
	}
	
	void initSucceed(){
		// These are the defaults when the server sends nothing: main and game-over ads on, banners
		// off. Each value is replaced only when GetVar returns a non-null value for its key.
		int varMainAds = 1;
		int varGoAds = 1;
		int varBannerAds = 0;
		
		if(VPrizes.VPrizes.GetVar("mainads") != null)
			varMainAds = VPrizes.VPrizes.GetVarInt("mainads");

		if(VPrizes.VPrizes.GetVar("goads") != null)
			varGoAds = VPrizes.VPrizes.GetVarInt("goads");

		// This value goes straight into PlayerPrefs instead of being passed to SetAds.
		if(VPrizes.VPrizes.GetVar("timestoshowgoads") != null)
			PlayerPrefs.SetInt("timestoshowgoads",VPrizes.VPrizes.GetVarInt("timestoshowgoads"));

		if(VPrizes.VPrizes.GetVar("bannerads") != null)
			varBannerAds = VPrizes.VPrizes.GetVarInt("bannerads");

		
		
		// The third argument is always 1, whatever the remote variables say.
		AdsManager.SetAds(varMainAds,varGoAds,1,varBannerAds);//Adds, Go Adds

		AdsManager.CacheMainAds();
		
		StartCoroutine(DelayedLoad());
		MenuLoad();
	}

	void initFailed(){
		// With no remote config, maxvideosperday becomes 5 when it is missing (GetInt returns 0)
		// or not positive.
		if(PlayerPrefs.GetInt("maxvideosperday") <=0){
			PlayerPrefs.SetInt("maxvideosperday",5);
		}

		AdsManager.CacheMainAds();
		
		StartCoroutine(DelayedLoad());
		MenuLoad();
	}
	
	void OnDisable () {
		// Removes the handlers added in Awake, so a disabled Boot no longer receives init results.
		VPrizes.VPrizes.initSucceedEvent -= initSucceed;
		VPrizes.VPrizes.initFailedEvent -= initFailed;
	}

	bool CheckInternetConnection(){
		return ( Application.internetReachability != NetworkReachability.NotReachable ) && Network.player.ipAddress.ToString() != "127.0.0.1";
	}

	void Awake(){
		Application.targetFrameRate = 60;
		
		NotificationCenterBinding.Register();
		InitNotifications();
		
		// The handlers are attached before Init is called at the end of Awake.
		VPrizes.VPrizes.initSucceedEvent += initSucceed;
		VPrizes.VPrizes.initFailedEvent += initFailed;
		
		VPrizes.VPrizes.SetPlatform(VPrizesPlatform.GooglePlay);
		
		AdsManager.ChartboostIOS_ID = "YOUR_CHARTBOOST_IOS_APP_ID";
		AdsManager.ChartboostIOS_SECRET = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
		AdsManager.ChartboostGOOGLEPLAY_ID = "YOUR_CHARTBOOST_GOOGLEPLAY_APP_ID";
		AdsManager.ChartboostGOOGLEPLAY_SECRET = "YOUR_CHARTBOOST_GOOGLEPLAY_APP_SIGNATURE";
		AdsManager.ChartboostAMAZONSTORE_ID = "YOUR_CHARTBOOST_AMAZON_APP_ID";
		AdsManager.ChartboostAMAZONSTORE_SECRET = "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE";
		
		AdsManager.AppLovinSECRET = "YOUR_APPLOVIN_SDK_KEY";

		// The ad app and zone IDs depend on currentStore, and any other store value leaves them
		// unchanged.
		if(VPrizes.VPrizes.currentStore == VPrizesPlatform.AmazonStore){
			AdsManager.AdColonyID = "YOUR_ADCOLONY_AMAZON_APP_ID";
			AdsManager.AdColonyZoneId1 = "YOUR_ADCOLONY_AMAZON_ZONE_ID";
		}
		else if(VPrizes.VPrizes.currentStore == VPrizesPlatform.GooglePlay){
			AdsManager.AdColonyID = "YOUR_ADCOLONY_GOOGLE_APP_ID";
			AdsManager.AdColonyZoneId1 = "YOUR_ADCOLONY_GOOGLE_ZONE_ID";
		}
		else if(VPrizes.VPrizes.currentStore == VPrizesPlatform.iOS){
			AdsManager.AdColonyID = "YOUR_ADCOLONY_IOS_APP_ID";
			AdsManager.AdColonyZoneId1 = "YOUR_ADCOLONY_IOS_ZONE_ID";
		}

		AdsManager.Init();
		
		// GetInt returns 0 for a missing key, so this branch resets the counters and turns every
		// ad type on.
		if(PlayerPrefs.GetInt("firstrun") == 0){
			PlayerPrefs.SetInt("timestoshowgoads",1);
			PlayerPrefs.SetInt("timesgameover",0);
			
			AdsManager.SetAds(1,1,1,1);
		}

		VPrizes.VPrizes.SetBundleVersion("1.02");
		VPrizes.VPrizes.Init("YOUR_VPRIZES_APP_KEY","YOUR_VPRIZES_APP_SECRET",VPrizes.VPrizes.currentStore);

		// Counts launches, so a stored 4 becomes 5.
		int times = PlayerPrefs.GetInt("playedtimes");
		times++;
		PlayerPrefs.SetInt("playedtimes",times);
		
		FlurryAnalyticsAndroid.startSession("YOUR_FLURRY_API_KEY");
	}

	// Use this for initialization
	void Start () {
		// Sets music to 0.35, then mutes music or sound effects wherever the saved flag equals 1.
		SoundManager.SetVolumeMusic(0.35f);
		
		if(PlayerPrefs.GetInt("musicoff") == 1)
			SoundManager.MuteMusic(true);
		
		if(PlayerPrefs.GetInt("soundoff") == 1)
			SoundManager.MuteSFX(true);
	}
	

	void MenuLoad(){
		// Sets the "fromboot" flag, then loads Menu right away.
		PlayerPrefs.SetInt("fromboot",1);
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Does the same as MenuLoad, but waits 0.1 seconds before loading.
	/// </summary>
	IEnumerator DelayedLoad(){
		PlayerPrefs.SetInt("fromboot",1);
	
		yield return new WaitForSeconds(0.1f);
	
		Application.LoadLevel("Menu");
	}
}
