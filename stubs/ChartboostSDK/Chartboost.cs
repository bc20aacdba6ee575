// Stand-in for the Chartboost ad SDK: caching and showing print what a person would see; a rewarded
// video that is shown completes at once. noFill makes every load fail, as when no ad is there to fill.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation ItemStore = new CBLocation("Item Store");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost
	{
		public static bool noFill;

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheInterstitial(CBLocation location)
		{
			Console.WriteLine("[ad] Chartboost caches an interstitial at " + location);
			if (noFill) didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (noFill) didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
			else Console.WriteLine("[ad] Chartboost interstitial shown at " + location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Console.WriteLine("[ad] Chartboost caches a rewarded video at " + location);
			if (noFill) didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (noFill) {
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Console.WriteLine("[ad] Chartboost rewarded video shown at " + location);
			// The reward passed is always 0 here, whereas the real SDK passes the reward amount
			// configured for the video.
			didCompleteRewardedVideo?.Invoke(location, 0);
		}

		public static void cacheMoreApps(CBLocation location)
		{
			Console.WriteLine("[ad] Chartboost caches more apps at " + location);
		}

		public static void showMoreApps(CBLocation location)
		{
			Console.WriteLine("[ad] Chartboost more apps shown at " + location);
		}
	}
}
