using System;
using System.Reflection;
using LordeTec;
using UnityEngine;

// Each test starts the game as a new process would: the engine emptied, the game's plain singletons
// (ScriptSingleton<T>, GlobalInstance, GlobalGameData …) and the lobby's static models made anew when next asked for,
// and the handlers that screens of earlier tests left on static events and delegates taken off.
internal static class TestWorld
{
	const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	static System.Collections.Generic.Dictionary<FieldInfo, object> initialValues;

	internal static void Reset()
	{
		UnityHost.Reset();
		if (initialValues == null)
		{
			initialValues = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(AppInstance).Assembly.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(statics))
						if (!f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)))
							try { initialValues[f] = f.GetValue(null); } catch (TypeInitializationException) { }
		}
		foreach (System.Collections.Generic.KeyValuePair<FieldInfo, object> v in initialValues)
			v.Key.SetValue(null, v.Value);   // static numbers, flags and texts as the game loaded them (e.g. ClientSocket's time-outs)
		foreach (Type t in typeof(AppInstance).Assembly.GetTypes())
		{
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(ScriptSingleton<>) && b.GetGenericArguments()[0] == t)
					b.GetField("_instant", statics).SetValue(null, null);
			if (t.IsGenericTypeDefinition || !t.IsClass)
				continue;
			foreach (FieldInfo f in t.GetFields(statics))
				if (!f.IsLiteral && !f.IsInitOnly && (f.FieldType == t || typeof(Delegate).IsAssignableFrom(f.FieldType) && Subscribed((Delegate)f.GetValue(null))))
					f.SetValue(null, null);   // the hand-written singletons (GlobalInstance, GlobalGameData, PAM …) and subscribed handlers
		}
		foreach (FieldInfo f in typeof(UIModelManager).GetFields(statics))
			f.SetValue(null, null);
		ScriptSingleton<PlayerSetting>.Instant.GetServerIp();   // the setting that points the client at this machine
	}

	// A handler some object added (not a lambda the class itself set up when it was loaded).
	static bool Subscribed(Delegate d)
	{
		if (d == null)
			return false;
		foreach (Delegate h in d.GetInvocationList())
			if (h.Target != null && !h.Target.GetType().Name.StartsWith("<>c"))
				return true;
		return false;
	}
}
