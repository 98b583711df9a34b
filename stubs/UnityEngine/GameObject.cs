// Stand-in for Unity's GameObject: name, tag, layer, active state, components, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool m_active = true, isAsset, persistent;
		readonly Transform m_t;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Type.EmptyTypes) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Engine.assetMode > 0;
			m_t = new Transform { m_go = this };
			comps.Add(m_t);
			if (!isAsset) Engine.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => m_t;
		public GameObject gameObject => this;
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, whereas Unity reports an error when the
		/// tag is not defined in its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool isStatic { get; set; }
		public bool CompareTag(string t) => tag == t;
		public bool activeSelf => m_active;
		public bool activeInHierarchy { get { var p = m_t.parent; return m_active && !m_destroyed && (p == null || p.gameObject.activeInHierarchy); } }
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			Engine.Refresh(this);
		}
		public void SetActiveRecursively(bool state) { foreach (var t in GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(state); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform)) { Debug.LogError("AddComponent: cannot add " + type); return null; }
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			comps.Add(c);
			if (c is MonoBehaviour mb && !isAsset) { Engine.behaviours.Add(mb); Engine.RefreshOne(mb); }
			return c;
		}

		static bool Live(Component c) => !c.m_destroyed;
		public T GetComponent<T>() { foreach (var c in comps) if (c is T t && Live(c)) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c) && Live(c)) return c; return null; }
		public Component GetComponent(string type) { foreach (var c in comps) if (c.GetType().Name == type && Live(c)) return c; return null; }
		public T[] GetComponents<T>() => comps.Where(Live).OfType<T>().ToArray();
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public Component[] GetComponents(Type type) => comps.Where(c => Live(c) && type.IsInstanceOfType(c)).ToArray();

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var ch in m_t.children.ToArray())
				foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) { foreach (var g in Tree(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default(T); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => Tree(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
		public T GetComponentInParent<T>() { for (var t = m_t; t != null; t = t.parent) { if (!t.gameObject.activeInHierarchy) continue; var c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default(T); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			for (var t = m_t; t != null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(t.gameObject.GetComponents<T>());
			return r.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed && Engine.FindMethod(mb.GetType(), methodName) != null) { any = true; Engine.CallNamed(mb, methodName, value, false); }
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		/// <summary>
		/// The options argument is ignored. Each object up the parent chain gets
		/// DontRequireReceiver, so a message that nothing handles is never reported. Unity logs an
		/// error for that case under RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (var t = m_t; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		/// <summary>
		/// As in SendMessageUpwards, options is ignored and an unhandled message goes unreported,
		/// unlike Unity under RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (var g in Tree(false).ToArray()) g.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		// Find: an active object by name, or by path "a/b" (a leading '/' means a root object).
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (var g in Engine.objects.ToArray())
			{
				if (g.m_destroyed || g.name != parts[0] || !g.activeInHierarchy || (rooted && g.m_t.parent != null)) continue;
				if (parts.Length == 1) return g;
				var t = g.m_t.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		/// <summary>
		/// In this stub an undefined tag just matches nothing, which gives an empty array here and
		/// null from FindWithTag. Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.m_destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}
}
