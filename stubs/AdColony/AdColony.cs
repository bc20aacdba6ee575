// Stand-in for the AdColony video ad SDK: a video that is shown prints and finishes at once.
// noFill reports no video available, as when no ad is there to fill.
using System;

public static class AdColony
{
	public static bool noFill;

	public static event Action<bool> OnVideoFinished;

	public static void Configure(string version, string appId, string[] zoneIds) { }

	public static bool IsVideoAvailable(string zoneId) { return !noFill; }

	public static void ShowVideoAd(string zoneId)
	{
		Console.WriteLine("[ad] AdColony video shown");
		OnVideoFinished?.Invoke(true);
	}
}
