using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, stand-ins and game statics, with its own PlayerPrefs file.
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		Environment.SetEnvironmentVariable("VPRIZES_VARS", Path.Combine(AppContext.BaseDirectory, "vars.txt"));
		foreach (Assembly assembly in new[] { typeof(Engine).Assembly, typeof(CashManager).Assembly })
			foreach (Type type in assembly.GetTypes()) {
				if (type.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				type.TypeInitializer?.Invoke(null, null);
			}
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}
}
