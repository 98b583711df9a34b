// Stand-in for NGUI's helpers: BetterList<T>, NGUITools, NGUIMath, NGUIText (alignment), no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size;
	public delegate int CompareFunc(T left, T right);

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; ++i) yield return buffer[i]; }
	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

	void Grow()
	{
		T[] b = new T[buffer == null ? 32 : Math.Max(buffer.Length << 1, 32)];
		if (buffer != null && size > 0) Array.Copy(buffer, b, size);
		buffer = b;
	}

	public void Add(T item) { if (buffer == null || size == buffer.Length) Grow(); buffer[size++] = item; }
	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		if (index < 0 || index >= size) { Add(item); return; }
		Array.Copy(buffer, index, buffer, index + 1, size - index);
		buffer[index] = item; ++size;
	}
	public void Clear() { size = 0; }
	public void Release() { size = 0; buffer = null; }
	public bool Contains(T item) { return IndexOf(item) >= 0; }
	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		for (int i = 0; i < size; ++i) if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return i;
		return -1;
	}
	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}
	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size) return;
		--size;
		Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}
	public T Pop()
	{
		if (buffer == null || size == 0) return default(T);
		T v = buffer[--size];
		buffer[size] = default(T);
		return v;
	}
	public T[] ToArray() { T[] a = new T[size]; if (size > 0) Array.Copy(buffer, a, size); return a; }
	public void Sort(CompareFunc comparer)
	{
		if (size < 2) return;
		// stable insertion sort, as the list is small
		for (int i = 1; i < size; ++i)
		{
			T v = buffer[i]; int j = i - 1;
			while (j >= 0 && comparer(buffer[j], v) > 0) { buffer[j + 1] = buffer[j]; --j; }
			buffer[j + 1] = v;
		}
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	/// <summary>
	/// Plays nothing and returns null whatever the clip, volume and pitch, unlike NGUI, which plays
	/// the clip through an AudioSource scaled by soundVolume and returns that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip) { return null; }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		Attach(parent, go);
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T w = AddChild<T>(go);
		w.depth = depth;
		return w;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite s = AddWidget<UISprite>(go);
		s.atlas = atlas;
		s.spriteName = spriteName;
		return s;
	}

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	public static void Destroy(UnityEngine.Object obj) { if (obj != null) UnityEngine.Object.Destroy(obj); }
	public static void DestroyImmediate(UnityEngine.Object obj) { if (obj != null) UnityEngine.Object.DestroyImmediate(obj); }

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }
	public static void SetActive(GameObject go, bool state, bool compatibilityMode) { if (go != null) go.SetActive(state); }
	public static void SetActiveSelf(GameObject go, bool state) { if (go != null) go.SetActive(state); }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) t.GetChild(i).gameObject.SetActive(state);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static string GetHierarchy(GameObject obj)
	{
		if (obj == null) return "";
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "\\" + path;
		return path;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & mask) != 0) return cam;
		foreach (Camera c in Camera.allCameras) if (c != null && (c.cullingMask & mask) != 0) return c;
		// With no camera rendering the layer, this stub returns Camera.main (null if there is
		// none), where NGUI returns null; NGUI also tries the UICamera cameras before Camera.main.
		return cam;
	}

	/// <summary>
	/// Empty in this stub; NGUI tells the UIRect components under the object that their parent
	/// changed.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go) { }

	public static bool IsChild(Transform parent, Transform child)
	{
		for (; child != null; child = child.parent) if (child == parent) return true;
		return false;
	}

	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	// Calls the named message method on every behaviour of every object (NGUI's Broadcast).
	public static void Broadcast(string funcName) { Broadcast(funcName, null); }
	public static void Broadcast(string funcName, object param)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) Send(go, funcName, param);
	}

	// Sends the message (no parameter or one) to the components of the object, as SendMessage does; no receiver is fine.
	internal static void Send(GameObject go, string funcName, object param)
	{
		if (go != null) go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUIMath
{
	public static float SpringLerp(float strength, float deltaTime)
	{
		// Closed form with no cap on deltaTime; NGUI limits a step to one second and applies the
		// spring in one-millisecond increments, so results differ slightly.
		return 1f - Mathf.Exp(-strength * deltaTime);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	// Bounds of the widgets under content, in the space of relativeTo.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled || !w.gameObject.activeInHierarchy) continue;
			foreach (Vector3 wc in w.worldCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(wc);
				if (!any) { min = max = p; any = true; }
				else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
		}
		Bounds b = new Bounds(min, Vector3.zero);
		if (any) b.SetMinMax(min, max);
		return b;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
	public enum SymbolStyle { None, Normal, Colored }

	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		var sb = new System.Text.StringBuilder();
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			// Drops any bracketed run of at most ten characters, such as "[ff0000]" or "[b]", not
			// only the markup NGUI's parser recognises.
			if (c == '[')
			{
				int end = text.IndexOf(']', i);
				if (end > i && end - i <= 9) { i = end; continue; }
			}
			sb.Append(c);
		}
		return sb.ToString();
	}

	public static string EncodeColor(Color c)
	{
		Color32 c32 = c;
		return c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2");
	}
}
