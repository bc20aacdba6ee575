// Stand-ins for the Prime31 native plug-ins: Flurry analytics (prints the events it would send),
// Etcetera's web view (prints the address) and the push notification service (answers at once with
// a device token, sent to the scene's objects as the native side's message is).
using System;
using UnityEngine;

public static class FlurryAnalyticsAndroid
{
	public static void startSession(string apiKey)
	{
		Console.WriteLine("[analytics] session started");
	}

	public static void logEvent(string eventName)
	{
		Console.WriteLine("[analytics] " + eventName);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		logEvent(eventName);
	}
}

public static class EtceteraAndroid
{
	public static void showWebView(string url)
	{
		Console.WriteLine("[url] " + url);
	}
}

public static class NotificationCenterBinding
{
	public static void Register()
	{
		string token = Guid.NewGuid().ToString("N");
		Console.WriteLine("[push] registered, device token " + token);
		Engine.SendToAll("remoteRegistrationSucceeded", token);
	}
}
