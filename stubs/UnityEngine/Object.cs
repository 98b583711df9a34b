// Stand-in for Unity's object model: Object, Component, Behaviour, MonoBehaviour, the attributes and small enums the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal static int nextId;
		internal int id = ++nextId;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get => m_name; set => m_name = value; }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => id;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

		public static implicit operator bool(Object o) => (object)o != null && !o.m_destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.m_destroyed;
			if (an) return b.m_destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DestroyObject(Object obj) => Engine.Destroy(obj, 0f);
		public static void DestroyObject(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the root of a child object as persistent, whereas Unity applies
			// DontDestroyOnLoad only to root GameObjects and components on them, and warns for any
			// other object.
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, null);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, null);
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Cloner.Instantiate(original, parent, worldPositionStays, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, null, false, Tuple.Create(position, rotation));
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Instantiate(original, parent, false, Tuple.Create(position, rotation));
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type) => Engine.Find(type, false).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find(typeof(T), false).ConvertAll(o => (T)o).ToArray();
	}

	public class Component : Object
	{
		internal GameObject m_go;
		public GameObject gameObject => m_go;
		public Transform transform => m_go?.transform;
		public override string name { get => m_go != null ? m_go.name : base.name; set { if (m_go != null) m_go.name = value; else base.name = value; } }
		public string tag { get => m_go.tag; set => m_go.tag = value; }
		public bool CompareTag(string t) => m_go.CompareTag(t);
		public T GetComponent<T>() => m_go.GetComponent<T>();
		public Component GetComponent(Type type) => m_go.GetComponent(type);
		public Component GetComponent(string type) => m_go.GetComponent(type);
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public Component[] GetComponents(Type type) => m_go.GetComponents(type);
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_go.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => m_go.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_go.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_go.GetComponentsInParent<T>(includeInactive);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => m_go.SendMessage(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.SendMessageUpwards(methodName, value, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set { if (m_enabled == value) return; m_enabled = value; if (this is MonoBehaviour mb) Engine.RefreshOne(mb); }
		}
		public bool isActiveAndEnabled => m_enabled && m_go != null && m_go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		public bool useGUILayout { get; set; }
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var r = Engine.CallNamed(this, methodName, value, true) as IEnumerator;
			if (r == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, r, methodName);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.root == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		public bool IsInvoking() => Engine.invokes.Exists(i => i.owner == this);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == this && i.method == methodName);
	}

	public class MissingReferenceException : Exception { public MissingReferenceException() { } public MissingReferenceException(string message) : base(message) { } }
	public class UnityException : Exception { public UnityException() { } public UnityException(string message) : base(message) { } }
	public class MissingComponentException : Exception { public MissingComponentException(string message) : base(message) { } }

	public interface ISerializationCallbackReceiver { void OnBeforeSerialize(); void OnAfterDeserialize(); }

	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	/// <summary>
	/// Space, Range, TextArea, Multiline, ContextMenu and AddComponentMenu all ignore their
	/// constructor arguments here, whereas Unity keeps them in public fields, such as
	/// RangeAttribute.min and max.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}

namespace UnityEditor
{
	public static class EditorApplication { public static bool isPlaying { get; set; } public static bool isPaused { get; set; } }
}
