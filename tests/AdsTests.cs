/*
 * Checks that AdsManager sends each cache and show call to the ad network that its numeric code
 * names, and that it falls back to another network when one reports no fill. Results are read from
 * the captured log through Output and Count. Both tests first wait ten seconds after boot, past
 * the moment when boot shows its own Chartboost interstitial.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void AdsAreCachedAndShownByNetworkCode()
	{
		Host.Start();
		Host.Wait(10);
		AdsManager.CacheVideoAd(2);
		Assert.Contains("[ad] AppLovin loads a rewarded video", Output);

		PlayerPrefs.SetInt("bannerads", 2);
		AdsManager.ShowBanner();
		Assert.Contains("[ad] AppLovin banner shown", Output);
		AdsManager.SetAds(2, 1, 1, 0);
		AdsManager.ShowMainAds();
		Assert.Contains("[ad] AppLovin interstitial shown", Output);
		AdsManager.ShowGameOverAds();
		// The count is two: the interstitial boot shows, as BootTests expects, plus this game-over
		// one.
		Assert.Equal(2, Count("[ad] Chartboost interstitial shown"));
		// Chartboost is tried once every ten seconds.
		AdsManager.ShowGameplayAds();
		AdsManager.CacheCustomAds(1);
		AdsManager.ShowCustomAds();
		Assert.Equal(2, Count("[ad] Chartboost interstitial shown"));
		Host.Wait(10);
		// Ten seconds later, custom ads get through to Chartboost and the count reaches three.
		AdsManager.ShowCustomAds();
		Assert.Equal(3, Count("[ad] Chartboost interstitial shown"));
	}

	[Fact]
	public void WhenANetworkHasNoAdTheNextOneStandsIn()
	{
		Host.Start();
		Host.Wait(10);
		Chartboost.noFill = true;
		AdsManager.CacheMainAds();
		AdsManager.ShowMainAds();
		Assert.Contains("[ad] AppLovin interstitial shown", Output);

		AdsManager.CacheVideoAd(1);
		Assert.Contains("[ad] AppLovin loads a rewarded video", Output);
		AdsManager.ShowVideoAd(1);
		Assert.Contains("[ad] AdColony video shown", Output);
		// A finished rewarded video pays 200 into the cash.
		Assert.Equal(200, Cash);
		AdColony.noFill = true;
		AdsManager.ShowVideoAd(1);
		Assert.Contains("[ad] AppLovin rewarded video shown", Output);

		Chartboost.noFill = false;
		AppLovin.noFill = true;
		AdsManager.SetAds(1, 1, 2, 0);
		AdsManager.ShowGamePlayAds();
		// The gameplay slot names code 2, AppLovin, which now has no fill, so Chartboost shows
		// instead. With the boot interstitial the count is two.
		Assert.Equal(2, Count("[ad] Chartboost interstitial shown"));
	}
}
