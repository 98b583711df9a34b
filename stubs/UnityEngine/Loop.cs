// Stand-in for Unity's player loop: messages, Start/Update/LateUpdate/FixedUpdate, coroutines, Invoke, Destroy, scene loading, Time,
// and the small host API (UnityHost) with which start/ and the tests run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame, waitTick;
		internal float waitUntil;
		internal bool done;
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal Func<bool> doneWhen;
		public bool isDone => doneWhen == null || doneWhen();
		/// <summary>
		/// In this stub progress jumps straight from 0 to 1, with no fractional values in between
		/// as Unity reports while loading.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		/// <summary>
		/// Nothing in this AsyncOperation reads allowSceneActivation, so setting it false does not
		/// hold isDone at false. Unity, by contrast, parks the operation at 0.9 progress until
		/// activation is allowed.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// This is just the current deltaTime, with none of the smoothing over past frames that
		/// Unity applies.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Frame does not read maximumDeltaTime, so a long step runs every fixed update it spans.
		/// Unity caps the time advanced in one frame at this value.
		/// </summary>
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		/// <summary>
		/// Frame advances this by each frame's step rather than reading the wall clock as Unity
		/// does. It therefore counts simulated time even when frames run faster or slower than real
		/// time.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad => time - Engine.levelLoadTime;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float fixedUnscaledDeltaTime => fixedDeltaTime;
	}

	internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal float at, repeat; internal int frame; }

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static int assetMode, tick;
		internal static bool inFrame;
		internal static string pendingLevel;
		internal static float levelLoadTime;

		// ---- messages ----
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}
		// A message: a method taking no parameter (one, when the message carries an argument).
		internal static object Call(MonoBehaviour mb, string name, object arg = null)
		{
			var m = FindMethod(mb.GetType(), name);
			return m == null || (arg == null && m.GetParameters().Length > 0) ? null : CallNamed(mb, name, arg, false);
		}
		internal static object CallNamed(MonoBehaviour mb, string name, object arg, bool logMissing)
		{
			var m = FindMethod(mb.GetType(), name);
			if (m == null) { if (logMissing) Debug.LogError(mb.GetType().Name + ": method '" + name + "' not found"); return null; }
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
		}
		internal static void Report(Exception e)
		{
			UnityHost.Errors.Add(e);
			Debug.LogException(e);
			if (UnityHost.ThrowExceptions) throw new Exception("Unhandled exception in script", e);
		}

		// ---- enable/disable ----
		internal static void Refresh(GameObject go)
		{
			if (go.isAsset || go.m_destroyed) return;
			foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour mb && mb.m_go == go) RefreshOne(mb);
			foreach (var ch in go.transform.children.ToArray()) Refresh(ch.gameObject);
		}
		internal static void RefreshOne(MonoBehaviour mb)
		{
			var go = mb.m_go;
			if (go == null || go.isAsset || mb.m_destroyed) return;
			if (go.activeInHierarchy && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			bool act = go.activeInHierarchy, want = act && mb.m_enabled && !mb.m_destroyed;
			if (want && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
			else if (!want && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			if (!act) StopCoroutines(mb, c => true);
		}

		// ---- destroy ----
		internal static void Destroy(Object o, float t)
		{
			if ((object)o == null || o.m_destroyed) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.m_destroyed) return;
			if (o is GameObject go)
			{
				var tree = go.Tree(true).ToList();
				foreach (var g in tree) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				foreach (var g in tree)
				{
					foreach (var c in g.comps.ToArray()) DestroyComponent(c);
					g.m_destroyed = true;
					objects.Remove(g);
				}
				go.transform.m_parent?.children.Remove(go.transform);
				go.transform.m_parent = null;
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component comp) { DestroyComponent(comp); comp.m_go?.comps.Remove(comp); }
			else o.m_destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				StopCoroutines(mb, x => true);
				invokes.RemoveAll(i => i.owner == mb);
				if (mb.awoken) Call(mb, "OnDestroy");
				behaviours.Remove(mb);
			}
			c.m_destroyed = true;
		}
		static void ProcessDestroys(bool all)
		{
			var due = pendingDestroy.Where(p => all || p.Value <= Time.time).ToList();
			pendingDestroy.RemoveAll(p => due.Contains(p));
			foreach (var p in due) DestroyNow(p.Key);
		}

		// ---- scenes ----
		internal static void LoadLevel(string name)
		{
			if (inFrame) { pendingLevel = name; return; }
			foreach (var g in objects.ToArray()) if (!g.m_destroyed && g.transform.parent == null && !g.persistent) DestroyNow(g);
			Application.loadedLevelName = name;
			levelLoadTime = Time.time;
			if (scenes.TryGetValue(name, out var build)) build();
			else Debug.LogError("Level '" + name + "' has no builder registered (UnityHost.RegisterScene)");
		}

		internal static List<Object> Find(Type type, bool includeInactive)
		{
			var r = new List<Object>();
			foreach (var g in objects.ToArray())
			{
				if (g.m_destroyed || (!includeInactive && !g.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(g)) r.Add(g);
				foreach (var c in g.comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			return r;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.m_go == null || (!mb.m_go.isAsset && !mb.m_go.activeInHierarchy))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, methodName = name, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (var c in coroutines) if (c.owner == mb && which(c)) c.done = true;
		}
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { co.done = true; Report(e); return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator e2 && !(y is WWW)) { co.stack.Push(e2); continue; }
				if (y is Coroutine c && c.done) continue;
				co.wait = y; co.waitFrame = Time.frameCount; co.waitTick = tick;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				return;
			}
		}
		enum Stage { Fixed, Update, End }
		static bool Ready(Coroutine co, Stage s)
		{
			switch (co.wait)
			{
				case Coroutine c: return c.done;
				case WaitForFixedUpdate _: return s == Stage.Fixed && tick > co.waitTick;
				case WaitForEndOfFrame _: return s == Stage.End && tick > co.waitTick;
				case WaitForSeconds _: return s == Stage.Update && Time.frameCount > co.waitFrame && Time.time >= co.waitUntil;
				case WWW w: return s == Stage.Update && w.isDone;
				case AsyncOperation a: return s == Stage.Update && a.isDone;
				default: return s == Stage.Update && Time.frameCount > co.waitFrame;
			}
		}
		static void RunCoroutines(Stage s)
		{
			tick++;
			foreach (var co in coroutines.ToArray())
				if (!co.done && !co.owner.m_destroyed && Ready(co, s)) Step(co);
			coroutines.RemoveAll(c => c.done);
		}
		internal static bool WaitingOnNetwork() => coroutines.Any(c => !c.done && c.wait is WWW w && !w.isDone);

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
			=> invokes.Add(new Invocation { owner = mb, method = name, at = Time.time + time, repeat = repeat, frame = Time.frameCount });
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.owner.m_destroyed) { invokes.Remove(i); continue; }
				if (Time.frameCount <= i.frame || Time.time < i.at || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				CallNamed(i.owner, i.method, null, true);
			}
		}

		// ---- the frame ----
		static void Pass(string message)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.live && mb.started && !mb.m_destroyed) Call(mb, message);
		}
		internal static void Frame(float step)
		{
			if (inFrame) throw new InvalidOperationException("RunFrames called from inside a frame");
			var clock = System.Diagnostics.Stopwatch.StartNew();
			inFrame = true;
			try
			{
				Time.frameCount++;
				Time.unscaledDeltaTime = step;
				Time.unscaledTime += step;
				Time.realtimeSinceStartup += step;
				float dt = step * Time.timeScale;
				if (WaitingOnNetwork())
				{
					var tasks = coroutines.Where(c => !c.done && c.wait is WWW w && !w.isDone).Select(c => ((WWW)c.wait).task).Where(t => t != null).ToArray();
					if (tasks.Length > 0) Task.WaitAny(tasks, Math.Max(1, (int)(step * 1000)));
				}
				Input.BeginFrame();

				foreach (var mb in behaviours.ToArray())
					if (mb.live && !mb.started && !mb.m_destroyed)
					{
						mb.started = true;
						if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
					}

				float target = Time.time + dt;
				while (Time.fixedTime + Time.fixedDeltaTime <= target + 1e-6f && Time.fixedDeltaTime > 0)
				{
					Time.fixedTime += Time.fixedDeltaTime;
					Time.time = Time.fixedTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Pass("FixedUpdate");
					RunCoroutines(Stage.Fixed);
				}
				Time.time = target;
				Time.deltaTime = dt;

				Pass("Update");
				RunInvokes();
				RunCoroutines(Stage.Update);
				Animator.Advance(dt);
				Pass("LateUpdate");
				RunCoroutines(Stage.End);
				ProcessDestroys(false);
				behaviours.RemoveAll(b => b.m_destroyed);
			}
			finally { inFrame = false; }
			if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; LoadLevel(l); }
			if (UnityHost.Realtime)
			{
				int rest = (int)(step * 1000 - clock.ElapsedMilliseconds);
				if (rest > 0) Thread.Sleep(rest);
			}
		}

		internal static void Reset()
		{
			while (objects.Any(g => !g.m_destroyed && g.transform.parent == null))   // and what an OnDestroy made meanwhile
				foreach (var g in objects.ToArray()) if (!g.m_destroyed && g.transform.parent == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); scenes.Clear(); Animator.playing.Clear();
			pendingLevel = null; inFrame = false; levelLoadTime = 0;
			Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.fixedTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
			Application.loadedLevelName = ""; Application.HostQuitRequested = false;
		}
	}

	/// <summary>The host's side of the player: run frames, register scene builders, reset (start/ and tests only).</summary>
	public static class UnityHost
	{
		public const float DefaultStep = 1f / 30f;
		/// <summary>Exceptions thrown by scripts (messages, coroutines, Invoke) — logged, and kept here.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>When true, a script exception is rethrown out of RunFrames instead of only being logged.</summary>
		public static bool ThrowExceptions { get; set; }
		/// <summary>When true, each frame lasts at least its step in real time (for runs against a real server).</summary>
		public static bool Realtime { get; set; }

		public static void RunFrames(int n, float step = DefaultStep) { for (int i = 0; i < n; i++) Engine.Frame(step); }
		/// <summary>Runs frames until the condition holds (checked before each frame); false if maxFrames ran out.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000, float step = DefaultStep)
		{
			for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Engine.Frame(step); }
			return condition();
		}
		public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;
		public static void LoadScene(string name) => Application.LoadLevel(name);
		public static bool QuitRequested => Application.HostQuitRequested;
		/// <summary>Destroys everything, clears scenes, pending work, time and errors.</summary>
		public static void Reset() { Engine.Reset(); Errors.Clear(); Input.Reset(); AssetSource.ClearCache(); AndroidBilling.Reset(); }
		public static IList<string> AssetRoots => AssetSource.Roots;
		public static string DataRoot { get => Application.DataRoot; set => Application.DataRoot = value; }
		public static TextWriter Log { get => Debug.Writer; set => Debug.Writer = value; }
		public static GameObject[] RootObjects => Engine.objects.Where(g => !g.m_destroyed && g.transform.parent == null).ToArray();
		public static void PressKey(KeyCode key) => Input.Press(key);
		public static void Click(Vector3 screenPosition) { Input.mousePosition = screenPosition; Input.Press(KeyCode.Mouse0); }
		public static void SendApplicationPause(bool paused) { foreach (var mb in Engine.behaviours.ToArray()) if (!mb.m_destroyed && mb.awoken) Engine.Call(mb, "OnApplicationPause", paused); }
		public static void SendApplicationQuit() { foreach (var mb in Engine.behaviours.ToArray()) if (!mb.m_destroyed && mb.awoken) Engine.Call(mb, "OnApplicationQuit"); PlayerPrefs.Save(); }
	}
}
