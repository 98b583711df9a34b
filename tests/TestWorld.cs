using System;
using System.Reflection;
using LordeTec;
using UnityEngine;

// Each test starts the game as a new process would: the engine emptied, and the game's plain singletons
// (ScriptSingleton<T>, GlobalInstance) and the lobby's static models made anew when next asked for.
internal static class TestWorld
{
	internal static void Reset()
	{
		UnityHost.Reset();
		const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (Type t in typeof(AppInstance).Assembly.GetTypes())
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(ScriptSingleton<>) && b.GetGenericArguments()[0] == t)
					b.GetField("_instant", statics).SetValue(null, null);
		typeof(GlobalInstance).GetField("_instant", statics).SetValue(null, null);
		foreach (FieldInfo f in typeof(UIModelManager).GetFields(statics))
			f.SetValue(null, null);
	}
}
