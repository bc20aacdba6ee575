/*
 * Routes interstitial, rewarded video and banner ad requests to Chartboost, AppLovin or AdColony
 * through static methods, chosen by integer codes that are passed in or stored in PlayerPrefs
 * under "mainads", "gads", "goads" and "bannerads". Init subscribes to SDK events and starts the
 * SDKs when a connection is found; cache methods then warm an ad and show methods display it.
 * Failure callbacks set static flags so a later show request moves to another network. Video shows
 * mute sound through videoAdFinishCallback, and a completion event unmutes it. All state is static
 * and shared across the game.
 */
using UnityEngine;
using ChartboostSDK;

public class AdsManager : MonoBehaviour {

    public static string ChartboostIOS_ID;
    public static string ChartboostIOS_SECRET;
    public static string ChartboostGOOGLEPLAY_ID;
    public static string ChartboostGOOGLEPLAY_SECRET;
    public static string ChartboostAMAZONSTORE_ID;
    public static string ChartboostAMAZONSTORE_SECRET;

    /// <summary>
    /// Must be assigned before Init; an empty value makes Init skip AppLovin setup.
    /// </summary>
    public static string AppLovinSECRET;

    public static string XplodeHANDLE;
    public static string XplodeSECRET;

    /// <summary>
    /// A null AdColonyID makes Init skip AdColony setup; AdColonyZoneId1 is the one zone
    /// configured, and the same zone ShowAdColonyVideo checks and shows.
    /// </summary>
    public static string AdColonyID;
    public static string AdColonyZoneId1;
    
	/// <summary>
	/// Cache methods set this and show methods clear it.
	/// </summary>
	private static bool isLoadingCache = false;
    /// <summary>
    /// Marks a Chartboost interstitial cache in progress, so didFailToLoadInterstitial can tell a
    /// cache failure apart and start the AppLovin fallback.
    /// </summary>
    private static bool isLoadingCacheChartBoost = false;
    private static bool isLoadingCacheAppLovin = false;
	
	/// <summary>
	/// ShowChartboost reads this once: it shows an AppLovin interstitial and clears the flag.
	/// </summary>
	private static bool chartboostCacheFailed = false;
    /// <summary>
    /// CacheChartboostVideo resets this; while it is true, ShowChartboostVideo goes to AdColony
    /// instead.
    /// </summary>
    private static bool chartboostVideoCacheFailed = false;

    /// <summary>
    /// Holds the code from the last CacheCustomAds call, for ShowCustomAds.
    /// </summary>
    private static int customAds = 0;
	
	/// <summary>
	/// Each throttled network waits retryTime seconds of Time.time between show attempts. The -1000
	/// start lets the first attempt through, e.g. at Time.time 3, 3 &gt;= -1000 + 10.
	/// </summary>
	private static float retryTime = 10;
	private static float lastTimeTryChartboost = -1000;
	private static float lastTimeTryAppLovin = -1000;
	private static float lastTimeTryRevMob = -1000;
	
	/// <summary>
	/// Reachability only reports that a route exists. A loopback local address is also counted as
	/// offline.
	/// </summary>
	private static bool CheckInternetConnection()
	{
		bool internetStatus = false;
        if (Application.internetReachability != NetworkReachability.NotReachable)
			internetStatus = true;
		if (Network.player.ipAddress.ToString() == "127.0.0.1")
			internetStatus = false;
		
		return internetStatus;
	}
		
	/// <summary>
	/// When offline, handlers are not subscribed and no SDK is configured for as long as Init is
	/// not called again.
	/// </summary>
	public static void Init()
	{
        if (CheckInternetConnection())
        {
            Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
            Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
            Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;

            if (AppLovinSECRET != string.Empty)
            {
                AppLovin.SetSdkKey(AppLovinSECRET);
                AppLovin.InitializeSdk();
            }

            if (AdColonyID != null)
            {
                AdColony.OnVideoFinished += AdColonyOnVideoFinished;
                AdColony.Configure("1.00", AdColonyID, new string[] { AdColonyZoneId1 });
            }
        }
	}
    
    /// <summary>
    /// Sends unmute before finish, undoing the mute that the show methods send; nothing is sent
    /// while no callback object is registered.
    /// </summary>
    static void VideoDidFinished()
    {        
        if (videoAdFinishCallback != null)
        {
            videoAdFinishCallback.SendMessage("VideoAdUnMuteSound");
            videoAdFinishCallback.SendMessage("VideoAdDidFinished");
        }
    }


    /// <summary>
    /// Only a fully shown AdColony video triggers the reward messages.
    /// </summary>
    private static void AdColonyOnVideoFinished(bool ad_was_shown)
    {
        if (ad_was_shown)
        {            
            // Reward the user for watching the ad to completion
            VideoDidFinished();
        }
    }

    #region Yodo1 Xplode Ad

    public static void CacheXplode()
    {        
	}
    public static void CacheXplode(string where)
    {
         
    }
    public static void ShowXplode()
    {
         
    }
    public static void ShowXplode(string where)
    {  
    }
    #endregion

    #region VIDEO ADS

    /// <summary>
    /// Codes are 1 Chartboost, 2 AppLovin and 5 AdColony; any other value does nothing. ShowVideoAd
    /// uses the same codes.
    /// </summary>
    public static void CacheVideoAd(int adnetwork)
    {
        if (adnetwork == 1)
            CacheChartboostVideo();
        else if (adnetwork == 2)
            CacheAppLovinVideo();
        else if (adnetwork == 5)
            CacheAdColonyVideo();
    }

    public static void ShowVideoAd(int adnetwork)
    {
        if (adnetwork == 1)
            ShowChartboostVideo();
        else if (adnetwork == 2)
            ShowAppLovinVideo();
        else if (adnetwork == 5)
            ShowAdColonyVideo();
    }

    /// <summary>
    /// Falls back to AppLovin when the zone has no video ready, so a Chartboost video failure
    /// passes from Chartboost to AdColony to AppLovin. videoAdFinishCallback must be assigned
    /// before any show call, because this sends to it directly.
    /// </summary>
    public static void ShowAdColonyVideo()
    {
        if (AdColony.IsVideoAvailable(AdColonyZoneId1))
        {
            videoAdFinishCallback.SendMessage("VideoAdMuteSound");
            AdColony.ShowVideoAd(AdColonyZoneId1);
        }
        else
        {
            AdsManager.ShowAppLovinVideo();
        }
    }

	/// <summary>
	/// Last step of the video chain: it loads and shows at once, with no further fallback.
	/// </summary>
	public static void ShowAppLovinVideo()
	{
        videoAdFinishCallback.SendMessage("VideoAdMuteSound");
        AppLovin.LoadRewardedInterstitial();
        AppLovin.ShowRewardedInterstitial();
	}

    /// <summary>
    /// Clearing the flag first trusts the new attempt; didFailToLoadRewardedVideo sets it again and
    /// preloads AppLovin.
    /// </summary>
    public static void CacheChartboostVideo()
    {
        chartboostVideoCacheFailed = false;
        Chartboost.cacheRewardedVideo(CBLocation.ItemStore);
    }

    public static void CacheAppLovinVideo()
    {
        AppLovin.LoadRewardedInterstitial();
    }

    public static void CacheAdColonyVideo()
    {

    }

    public static void ShowChartboostVideo()
    {
        if (!chartboostVideoCacheFailed)
        {
            videoAdFinishCallback.SendMessage("VideoAdMuteSound");
            Chartboost.showRewardedVideo(CBLocation.ItemStore);
        }
        else
        {
            ShowAdColonyVideo();
        }
    }
    #endregion
    #region Interstitial Ads
    /// <summary>
    /// After a failed cache it shows AppLovin once, regardless of the throttle. Otherwise
    /// Chartboost is shown at most once per retryTime, e.g. calls at 20s and 25s show only the
    /// first, since 25 &lt; 20 + 10.
    /// </summary>
    public static void ShowChartboost()
    {
        isLoadingCacheChartBoost = false;
        if (chartboostCacheFailed)
        {
            chartboostCacheFailed = false;
            AppLovin.ShowInterstitial();
        }
        else
        {
		
            if (Time.time >= (lastTimeTryChartboost + retryTime))
            {			
                lastTimeTryChartboost = Time.time;
                Chartboost.showInterstitial(CBLocation.Default);
            }

        }
	}
	
	public static void CacheChartboostAd()
	{
		isLoadingCacheChartBoost = true;
		Chartboost.cacheInterstitial(CBLocation.Default);
	}
	
    private static void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        VideoDidFinished();
    }

    private static void didCacheRewardedVideoEvent(string location)
    {
        chartboostVideoCacheFailed = true;
        AppLovin.LoadRewardedInterstitial();
    }
    
    private static void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        chartboostVideoCacheFailed = true;
        CacheAppLovinVideo();
    }
    
    /// <summary>
    /// The flag is always set, but the AppLovin cache is started only when the failure follows
    /// CacheChartboostAd.
    /// </summary>
    private static void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        chartboostCacheFailed = true;
        if (isLoadingCacheChartBoost)
        {
            CacheAppLovinAd();		
        }
        isLoadingCacheChartBoost = false;
    }
    public static void CacheAppLovinAd()
    {
    }	
	#endregion

	/// <summary>
	/// Throttled separately from Chartboost. When no interstitial is ready after the preload it
	/// falls to ShowChartboost, which applies its own throttle and may still show AppLovin through
	/// the failure flag.
	/// </summary>
	public static void ShowAppLovin()
	{
        if (Time.time >= (lastTimeTryAppLovin + retryTime))
        {			
            lastTimeTryAppLovin = Time.time;
            isLoadingCache = false;
            AppLovin.PreloadInterstitial();
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
            }
            else
            {			
                ShowChartboost();
            }
        }
    }

	/// <summary>
	/// Only code 2 shows a banner (an AppLovin banner); every other stored value shows none.
	/// </summary>
	public static void ShowBanner()
	{
		if(PlayerPrefs.GetInt("bannerads") == 2)
		{   
			AppLovin.SetAdPosition(-10000,-50000);
			AppLovin.ShowAd();
        }
		else if(PlayerPrefs.GetInt("bannerads") == 3)
		{			
		}
    }
    /// <summary>
    /// Leaves "goads" and "gads" untouched. PlayerPrefs.GetInt returns 0 for a missing key, which
    /// matches no branch, so those slots show nothing.
    /// </summary>
    public static void SetFirstRunAds(int mainAds, int bannerads)
    {
        PlayerPrefs.SetInt("mainads", mainAds);
        PlayerPrefs.SetInt("bannerads", bannerads);
    }
    public static void SetAds(int mainAds, int gameoverAds, int gameplayAds, int bannerads)
    {
        PlayerPrefs.SetInt("mainads", mainAds);
        PlayerPrefs.SetInt("goads", gameoverAds);
        PlayerPrefs.SetInt("gads", gameplayAds);
        PlayerPrefs.SetInt("bannerads", bannerads);
    }
	#region Custom Ads
    /// <summary>
    /// Codes are 1 Chartboost, 2 AppLovin and 4 Xplode; code 3 only sets isLoadingCache.
    /// </summary>
    public static void CacheCustomAds(int adtype)
    {
        customAds = adtype;
        if (adtype == 1)
        {
			isLoadingCache = true;
            CacheChartboostAd();
        }
        else if (adtype == 2)
        {            
            isLoadingCache = true;
            CacheAppLovinAd();
        }
        else if (adtype == 3)
        {
            isLoadingCache = true;
        }
        else if (adtype == 4)
        {
            isLoadingCache = true;
            CacheXplode();
        }
    }

    /// <summary>
    /// Reads the stored code on each call, so a SetAds change applies to the next cache.
    /// </summary>
    public static void CacheMainAds()
    {
        if (PlayerPrefs.GetInt("mainads") == 2)
        {
            CacheAppLovinAd();
        }
        else if (PlayerPrefs.GetInt("mainads") == 1)
        {
			isLoadingCache = true;
            CacheChartboostAd();
        }
        else if (PlayerPrefs.GetInt("mainads") == 3)
        {
            isLoadingCache = true;
        }
        else if (PlayerPrefs.GetInt("mainads") == 4)
        {
            isLoadingCache = true;
            CacheXplode("mainads");
        }
    }

    public static void CacheGamePlayAds()
    {
        if (PlayerPrefs.GetInt("gads") == 2)
        {
            CacheAppLovinAd();
        }
        else if (PlayerPrefs.GetInt("gads") == 1)
        {
			isLoadingCache = true;
            CacheChartboostAd();
        }
        else if (PlayerPrefs.GetInt("gads") == 3)
        {
            isLoadingCache = true;
        }
        else if (PlayerPrefs.GetInt("gads") == 4)
        {
            isLoadingCache = true;
            CacheXplode("gads");
        }
    }

    public static void CacheGameOverAds()
    {
        if (PlayerPrefs.GetInt("goads") == 2)
        {
            CacheAppLovinAd();
        }
        else if (PlayerPrefs.GetInt("goads") == 1)
        {
			isLoadingCache = true;
            CacheChartboostAd();
        }
        else if (PlayerPrefs.GetInt("goads") == 3)
        {
            isLoadingCache = true;
        }
        else if (PlayerPrefs.GetInt("goads") == 4)
        {
            isLoadingCache = true;
            CacheXplode("goads");
        }
    }

    /// <summary>
    /// Uses the code remembered by CacheCustomAds; with no earlier cache, customAds is 0 and
    /// nothing is shown.
    /// </summary>
    public static void ShowCustomAds()
    {
        isLoadingCache = false;
        if (customAds == 2)
        {
            ShowAppLovin();
        }
        else if (customAds == 1)
        {
			ShowChartboost();
        }
        else if (customAds == 3)
        {
        }
        else if (customAds == 4)
        {
            ShowXplode();
        }
    }

    public static void ShowGamePlayAds()
    {
        isLoadingCache = false;
        if (PlayerPrefs.GetInt("gads") == 2)
        {
            ShowAppLovin();
        }
        else if (PlayerPrefs.GetInt("gads") == 1)
        {
			ShowChartboost();
        }
        else if (PlayerPrefs.GetInt("gads") == 3)
        {
        }
        else if (PlayerPrefs.GetInt("gads") == 4)
        {
            ShowXplode("gads");
        }
    }
    /// <summary>
    /// There is no branch for code 3, so that value shows nothing.
    /// </summary>
    public static void ShowMainAds()
    {
        isLoadingCache = false;
        Debug.Log("Showing main ads");
        if (PlayerPrefs.GetInt("mainads") == 2)
        {
            ShowAppLovin();
        }
        else if (PlayerPrefs.GetInt("mainads") == 1)
        {
            ShowChartboost();
        }
        else if (PlayerPrefs.GetInt("mainads") == 4)
        {
            ShowXplode("mainads");
        }
    }

    /// <summary>
    /// Checking 1 before 2 changes nothing, since a stored code matches only one branch.
    /// </summary>
    public static void ShowGameOverAds()
    {
        isLoadingCache = false;
        if (PlayerPrefs.GetInt("goads") == 1)
        {
			ShowChartboost();
        }
        else if (PlayerPrefs.GetInt("goads") == 2)
        {
            ShowAppLovin();
        }
        else if (PlayerPrefs.GetInt("goads") == 4)
        {
            ShowXplode("goads");
        }
    }

	/// <summary>
	/// Same dispatch as ShowGamePlayAds, with the branches in a different order.
	/// </summary>
	public static void ShowGameplayAds()
	{
			isLoadingCache = false;
			if (PlayerPrefs.GetInt("gads") == 1)
			{
				ShowChartboost();
			}
			else if (PlayerPrefs.GetInt("gads") == 2)
			{
				ShowAppLovin();
			}
			else if (PlayerPrefs.GetInt("gads") == 4)
			{
				ShowXplode("gads");
			}
	}
    #endregion

    /// <summary>
    /// Receives VideoAdMuteSound, VideoAdUnMuteSound and VideoAdDidFinished through SendMessage.
    /// Its scripts must define these methods, because SendMessage by default logs an error when no
    /// receiver is found.
    /// </summary>
    public static GameObject videoAdFinishCallback;
}
