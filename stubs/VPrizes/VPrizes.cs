// Stand-in for the VPrizes remote-variables service: Init reads key=value lines from the file named
// by VPRIZES_VARS (initSucceedEvent), or fails when it can't be read (initFailedEvent).
using System;
using System.Collections.Generic;
using System.IO;

namespace VPrizes
{
	public enum VPrizesPlatform { GooglePlay, AmazonStore, iOS, tstore }

	public class VPrizes
	{
		public static event Action initSucceedEvent;
		public static event Action initFailedEvent;

		public static VPrizesPlatform currentStore;
		public static string pushNotificationId;
		static readonly Dictionary<string, string> vars = new Dictionary<string, string>();

		public static void SetPlatform(VPrizesPlatform platform) { currentStore = platform; }
		public static void SetBundleVersion(string version) { }
		public static void SetPushNotificationId(string id) { pushNotificationId = id; }

		public static void Init(string appKey, string appSecret, VPrizesPlatform platform)
		{
			currentStore = platform;
			vars.Clear();
			string file = Environment.GetEnvironmentVariable("VPRIZES_VARS");
			string[] lines;
			try {
				lines = File.ReadAllLines(file);
			} catch (Exception) {
				initFailedEvent?.Invoke();
				return;
			}
			foreach (string line in lines) {
				int eq = line.IndexOf('=');
				if (eq > 0) vars[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			initSucceedEvent?.Invoke();
		}

		public static string GetVar(string name) { return vars.TryGetValue(name, out string v) ? v : null; }

		public static int GetVarInt(string name) { return int.TryParse(GetVar(name), out int v) ? v : 0; }
	}
}
