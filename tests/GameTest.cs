using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, stand-ins and game statics, with its own PlayerPrefs file,
// and plays through the scenes the example builds.
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	static Dictionary<FieldInfo, object> initial;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		Environment.SetEnvironmentVariable("VPRIZES_VARS", Path.Combine(AppContext.BaseDirectory, "vars.txt"));
		if (initial == null) {
			initial = new Dictionary<FieldInfo, object>();
			foreach (Assembly assembly in new[] { typeof(Engine).Assembly, typeof(CashManager).Assembly })
				foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)) {
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral) initial[f] = f.GetValue(null);
				}
		}
		// Static state goes back to how it was at the first start; kept collections are emptied.
		foreach (var pair in initial)
			if (!pair.Key.IsInitOnly) pair.Key.SetValue(null, pair.Value);
			else pair.Value?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(pair.Value, null);
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}

	protected string Output { get { return output.ToString(); } }
	protected int Count(string text) { return Output.Split(text).Length - 1; }

	protected static void Tap(string name) { Assert.Null(Host.Tap(name)); }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	protected static float Cash { get { return CashManager.instance.GetCash(); } }
	protected static Player Car { get { return GameManager.instance.player1; } }

	protected static void Garage()
	{
		Host.Start();
		Tap("btnPlay");
	}

	// From the start to a race in the mode whose button is given; the tutorial is skipped when it was done.
	protected static void Race(string modeButton, bool tutorialDone = true)
	{
		foreach (string mode in new[] { "Traffic", "DragRace", "ZigZag", "FuelPower" }) PlayerPrefs.SetInt("tut" + mode, tutorialDone ? 1 : 0);
		Garage();
		Tap("btnChoose");
		Tap(modeButton);
		Host.Wait(0.1f);
	}

	protected static List<Player> Obstacles()
	{
		return Engine.Live().Where(g => g.activeInHierarchy && g.GetComponent<Player>() is Player p && p.isCPU)
			.Select(g => g.GetComponent<Player>()).ToList();
	}

	// Drives as a player would: changes lane when an obstacle comes near in the lane ahead.
	protected static void Drive(float seconds)
	{
		for (float t = 0; t < seconds && GameManager.instance.gameState == GameState.Playing; t += 0.05f) {
			Vector3 me = Car.GetPosition();
			if (Car.playerDirection == 0 && Obstacles().Any(o => Math.Abs(o.GetPosition().x - me.x) < 1 && o.GetPosition().z > me.z && o.GetPosition().z - me.z < 35))
				Tap(me.x > 0 ? "btnLeft" : "btnRight");
			Host.Wait(0.05f);
		}
	}

	protected static void WaitFor(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += 0.1f) Host.Wait(0.1f);
		Assert.True(condition());
	}
}
