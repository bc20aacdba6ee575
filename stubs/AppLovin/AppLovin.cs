// Stand-in for the AppLovin ad SDK: loading and showing print what a person would see. noFill
// leaves no interstitial preloaded, as when no ad is there to fill.
using System;

public static class AppLovin
{
	public static bool noFill;
	static bool preloaded;

	public static void SetSdkKey(string key) { }

	public static void InitializeSdk()
	{
		Console.WriteLine("[ad] AppLovin started");
	}

	public static void PreloadInterstitial()
	{
		preloaded = !noFill;
	}

	public static bool HasPreloadedInterstitial() { return preloaded; }

	public static void ShowInterstitial()
	{
		preloaded = false;
		Console.WriteLine("[ad] AppLovin interstitial shown");
	}

	public static void LoadRewardedInterstitial()
	{
		Console.WriteLine("[ad] AppLovin loads a rewarded video");
	}

	public static void ShowRewardedInterstitial()
	{
		Console.WriteLine("[ad] AppLovin rewarded video shown");
	}

	public static void SetAdPosition(float x, float y) { }

	public static void ShowAd()
	{
		Console.WriteLine("[ad] AppLovin banner shown");
	}
}
