// Stand-in for the Unity player's services that the scripts call: PlayerPrefs (kept in the text
// file named by PLAYERPREFS), Application, the device's network report, Resources, Debug, Input,
// WWW, and the plain assets and components (Material, Renderer, AudioSource, AudioClip, TextAsset,
// GUISkin, Rigidbody). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath {
			get {
				return Environment.GetEnvironmentVariable("PLAYERPREFS")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racing-playerprefs");
			}
		}

		// Lines of key, type and value, separated by tabs.
		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ (kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString())));
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate;
		// The device's connection: connected by default, settable for an offline run.
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public struct NetworkPlayer
	{
		public string ipAddress;
	}

	public static class Network
	{
		// The address the device reports for itself; never contacted. "127.0.0.1" means offline to the scripts.
		public static string deviceAddress = "192.0.2.10";
		public static NetworkPlayer player { get { return new NetworkPlayer { ipAddress = deviceAddress }; } }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// The file in the program's Resources folder whose name, less its last extension, is path.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(dir)
				? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
			return file == null ? null : new TextAsset { objName = path, text = File.ReadAllText(file) };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { objName = name; }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public void Play() { }
		public void Stop() { }
	}

	public class GUISkin : Object { }

	public class Rigidbody : Component { }
}
