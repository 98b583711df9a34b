using System;
using System.Reflection;
using LordeTec;
using UnityEngine;
using Xunit;

// Each test starts the game as a new process would: the engine emptied, the game's plain singletons
// (ScriptSingleton<T>, GlobalInstance, GlobalGameData …) and the lobby's static models made anew when next asked for,
// and the handlers that screens of earlier tests left on static events and delegates taken off.
internal static class TestWorld
{
	const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	static System.Collections.Generic.Dictionary<FieldInfo, object> initialValues;
	// the static classes' caches (CueModel's cues, TableUtil's sorted tables, the library's and missions' lists): each made
	// anew (an empty collection as the class loads it, or null) as in a new process
	static System.Collections.Generic.Dictionary<FieldInfo, Type> initialCaches = new System.Collections.Generic.Dictionary<FieldInfo, Type>();

	internal static void Reset()
	{
		UnityHost.Reset();
		// Initial values are taken once, at the first reset, and reused for every later test.
		if (initialValues == null)
		{
			initialValues = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(AppInstance).Assembly.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(statics))
						if (!f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)
							|| f.FieldType.IsArray && f.FieldType.GetElementType().IsPrimitive) && t != typeof(TableUtil))   // TableUtil's counts go with its sorted lists, which stay
							try { initialValues[f] = f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null); } catch (TypeInitializationException) { }
						else if (t.IsAbstract && t.IsSealed && !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType && f.FieldType != typeof(string)
							&& !typeof(Delegate).IsAssignableFrom(f.FieldType))
							try { initialCaches[f] = Fresh(f.GetValue(null)); } catch (TypeInitializationException) { }
		}
		foreach (System.Collections.Generic.KeyValuePair<FieldInfo, object> v in initialValues)
			v.Key.SetValue(null, v.Value is Array a ? a.Clone() : v.Value);   // static numbers, flags and texts as the game loaded them (e.g. ClientSocket's time-outs, RankingMenuController's loaded tabs)
		foreach (Type t in typeof(AppInstance).Assembly.GetTypes())
		{
			// Each closed ScriptSingleton<T> has its own _instant, so it is cleared through every
			// class that derives from it with itself as T.
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(ScriptSingleton<>) && b.GetGenericArguments()[0] == t)
					b.GetField("_instant", statics).SetValue(null, null);
			// Open generic types and non-classes have no static fields that can be read or set
			// here.
			if (t.IsGenericTypeDefinition || !t.IsClass)
				continue;
			foreach (FieldInfo f in t.GetFields(statics))
				if (!f.IsLiteral && !f.IsInitOnly && (f.FieldType == t || typeof(Delegate).IsAssignableFrom(f.FieldType) && Subscribed((Delegate)f.GetValue(null))))
					f.SetValue(null, null);   // the hand-written singletons (GlobalInstance, GlobalGameData, PAM …) and subscribed handlers
		}
		// Every UIModelManager static field is nulled, so each model is built again by Load.
		foreach (FieldInfo f in typeof(UIModelManager).GetFields(statics))
			f.SetValue(null, null);
		foreach (System.Collections.Generic.KeyValuePair<FieldInfo, Type> c in initialCaches)
			c.Key.SetValue(null, c.Value == null ? null : Activator.CreateInstance(c.Value));
		ScriptSingleton<PlayerSetting>.Instant.GetServerIp();   // the setting that points the client at this machine
	}

	// The lobby as the program builds it (start/LobbyScene.view through Start.Scenes), entered by a logged-in player
	// ("Me", serial 1001) coming from the given scene; beforeScene: what the login gave before the lobby loads.
	internal static UIControllerManager EnterLobby(Action beforeScene = null, AGSceneManager.SceneType from = AGSceneManager.SceneType.GameScene)
	{
		UiKitTests.StartLobby();
		Profile me = NetData.Instant.AccountProfile;
		me.account.serialID = 1001;
		me.account.nickName = "Me";
		me.account.grade = 101;
		me.account.lv = 1;
		me.money.Coin = 100000;
		me.account.equippedcharSerial = new System.Collections.Generic.List<long> { 0, 0, 0 };   // three empty character slots
		NetworkSession.Instant.On_rs_server_features(new MDPacket(LoginFeatures));
		MonoSingleton<DepthManager>.Instant.Initialize();   // as GlobalInstance's singletons start
		PAM.Instant.Initialize();
		ScriptSingleton<FirebaseManager>.Instant.Initialize();
		NetData.Instant.SerializeOptions();
		GlobalGameData.Instant.matchType = LordeTec.MatchType.Null;
		// Runs after the profile and features are set but before any scene change, so it can
		// override them; the grade test sets 103 here.
		if (beforeScene != null)
			beforeScene();
		// The scene left is entered first, so the lobby is reached coming from it.
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(from);
		Start.Scenes.Register();
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
		UnityHost.RunFrames(1);
		return UIControllerManager.Instant;
	}

	// The server's features as the login gives them (the server stand-in's default script, rs_server_features in the answers
	// to rq_uid_login), written once by the stand-in as it sends them, for the session's handler.
	static readonly byte[] LoginFeatures = EncodeLoginFeatures();

	static byte[] EncodeLoginFeatures()
	{
		string script = NetworkSessionTests.DefaultScript();
		// The first login answer that carries rs_server_features is used; a script without one
		// fails at once.
		foreach (System.Text.Json.JsonElement answer in System.Text.Json.JsonDocument.Parse(script).RootElement.GetProperty("rq_uid_login").EnumerateArray())
			if (answer.TryGetProperty("rs_server_features", out System.Text.Json.JsonElement features))
				return new GameServerStandIn.GameServer(script, null, null).Encode("rs_server_features", features);
		throw new InvalidOperationException("the default script's login gives no rs_server_features");
	}

	// A tap as NGUI's camera gives it: only a control that is shown (active in the hierarchy, its collider on) is hit, and
	// the click message goes to every script on its object. The user waits for the control to show (its screen moving in).
	internal static void Tap(this Component control)
	{
		// The path is only for the assertion messages below.
		string path = control.name;
		for (Transform t = control.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		// If the control never shows within the limit, the assertion below reports its path.
		UnityHost.RunUntil(() => control.gameObject.activeInHierarchy, 300);
		Assert.True(control.gameObject.activeInHierarchy, "a tap on a hidden control: " + path);
		Collider collider = control.GetComponent<Collider>();
		Collider2D collider2D = control.GetComponent<Collider2D>();
		// A control with no collider counts as hittable.
		Assert.True((collider == null || collider.enabled) && (collider2D == null || collider2D.enabled), "a tap on a control whose collider is off: " + path);
		// DontRequireReceiver: a control with no OnClick handler is no error.
		control.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// What a static field holds when its class loads: nothing, or a new object of that type (an empty collection, a model).
	static Type Fresh(object value)
	{
		return value == null || value.GetType().GetConstructor(Type.EmptyTypes) == null ? null : value.GetType();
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
