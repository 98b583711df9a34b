// Stand-in for Unity's renderer, camera, physics, animation, particle, texture and mesh types: holders of the values set on them,
// with no drawing, no sound and no physics world.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { if (source == null) return; name = source.name; shader = source.shader; renderQueue = source.renderQueue; foreach (var p in source.props) props[p.Key] = p.Value; }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 3000;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public bool HasProperty(string n) => props.ContainsKey(n);
		T Get<T>(string n, T d) => props.TryGetValue(n, out var v) && v is T t ? t : d;
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetFloat(string n, float f) => props[n] = f;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetInt(string n, int i) => props[n] = (float)i;
		public int GetInt(string n) => (int)Get(n, 0f);
		public void SetVector(string n, Vector4 v) => props[n] = v;
		public Vector4 GetVector(string n) => Get(n, Vector4.zero);
	}
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, so this never returns null; Unity's Shader.Find
		/// returns null when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
		public static int PropertyToID(string name) => name.GetHashCode();
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = Math.Max(1, width); this.height = Math.Max(1, height); this.format = format;
			pixels = new Color[this.width * this.height];
		}
		public TextureFormat format { get; private set; }
		/// <summary>
		/// Always 1, whatever the mipmap argument of the constructor; in Unity a texture created
		/// with mipmaps reports its full mip chain.
		/// </summary>
		public int mipmapCount => 1;
		public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray()); return t; } }
		public static Texture2D blackTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.black, 16).ToArray()); return t; } }
		public Color[] GetPixels() => (Color[])pixels.Clone();
		public Color[] GetPixels(int miplevel) => GetPixels();
		public Color[] GetPixels(int x, int y, int w, int h) { var r = new Color[w * h]; for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j); return r; }
		public void SetPixels(Color[] colors) => SetPixels(colors, 0);
		public void SetPixels(Color[] colors, int miplevel) { if (colors != null) Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		/// <summary>
		/// Coordinates out of range are always clamped here; Unity clamps or repeats them according
		/// to the texture's wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color32[] GetPixels32() => pixels.Select(c => (Color32)c).ToArray();
		public void SetPixels32(Color32[] colors) => SetPixels(colors.Select(c => (Color)c).ToArray());
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
		public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
		// Nothing is drawn, so the screen reads back as black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++) for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) => ReadPixels(source, destX, destY);
		// Takes the size from a PNG header; the image itself is not decoded (the pixels stay blank).
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				if (w > 0 && h > 0 && w <= 8192 && h <= 8192) Resize(w, h);
			}
			// Any data of 24 or more bytes gives true here, even when it is no PNG, and a JPEG
			// leaves the texture's size unchanged; Unity returns false for data it cannot decode.
			return true;
		}
		public bool LoadImage(byte[] data, bool markNonReadable) => LoadImage(data);
		/// <summary>
		/// Both JPG encoders return PNG bytes here and ignore the quality; Unity returns JPEG data.
		/// </summary>
		public byte[] EncodeToJPG() => EncodeToPNG();
		public byte[] EncodeToJPG(int quality) => EncodeToPNG();
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) { Color32 c = pixels[y * width + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var ihdr = new byte[13];
			BE(ihdr, 0, width); BE(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static uint[] crcTable;
		static void Chunk(Stream s, string type, byte[] data)
		{
			if (crcTable == null) { crcTable = new uint[256]; for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; crcTable[n] = c; } }
			var head = new byte[8]; BE(head, 0, data.Length); for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8); s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (var b in head.Skip(4).Concat(data)) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			var cb = new byte[4]; BE(cb, 0, (int)~crc); s.Write(cb, 0, 4);
		}
		private Texture2D() : this(2, 2) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		/// <summary>
		/// Centred on the origin whatever the pivot; Unity's sprite bounds are offset by the pivot.
		/// </summary>
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
			=> new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
	}

	public class AudioClip : Object { public float length { get; set; } public int samples { get; set; } public int channels { get; set; } = 1; public int frequency { get; set; } = 44100; }
	// A clip's animation events: a message sent to the animated object's scripts when the clip's time passes the event's time.
	public class AnimationEvent { public float time { get; set; } public string functionName { get; set; } }
	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		public float length { get; set; }
		public bool legacy { get; set; }
		public AnimationEvent[] events { get => m_events.OrderBy(e => e.time).ToArray(); set { m_events.Clear(); m_events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) => m_events.Add(evt);
	}
	// The clips an Animator's states play (a state plays the clip of its name); the stand-in lets the clips be given.
	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
	public class AnimationCurve
	{
		public Keyframe[] keys { get; set; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length => keys.Length;
		public void AddKey(float time, float value) { var l = keys.ToList(); l.Add(new Keyframe(time, value)); keys = l.OrderBy(k => k.time).ToArray(); }
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		/// <summary>
		/// Gives the same straight line as Linear here, and Evaluate ignores tangents; Unity's
		/// EaseInOut curve eases in and out.
		/// </summary>
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		// Piecewise-linear between the keys (tangents are not kept).
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) { var a = keys[i - 1]; var b = keys[i]; return b.time > a.time ? Mathf.LerpUnclamped(a.value, b.value, (t - a.time) / (b.time - a.time)) : b.value; }
			return keys[keys.Length - 1].value;
		}
	}
	public struct Keyframe { public float time, value, inTangent, outTangent; public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; } }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public int vertexCount => vertices.Length;
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void Clear(bool keepVertexLayout) => Clear();
		/// <summary>
		/// Every normal becomes Vector3.back instead of being computed from the triangles as in
		/// Unity.
		/// </summary>
		public void RecalculateNormals() { normals = vertices.Select(v => Vector3.back).ToArray(); }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(vertices[0], Vector3.zero); foreach (var v in vertices) b.Encapsulate(v); bounds = b;
		}
		public void MarkDynamic() { }
	}
	public class MeshFilter : Component { public Mesh mesh { get; set; } public Mesh sharedMesh { get => mesh; set => mesh = value; } }

	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		public bool enabled { get; set; } = true;
		/// <summary>
		/// True whenever the renderer is enabled and its object is active; in Unity it is true only
		/// while some camera sees the renderer.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set => mats = new[] { value }; }
		public Material material
		{
			// Returns the stored material itself, shared with every other holder, and only makes a
			// new blank one when none is set; Unity's material getter instantiates a copy of the
			// shared material for this renderer.
			get { if (mats.Length == 0 || mats[0] == null) mats = new[] { new Material { name = name + " (Instance)" } }; return mats[0]; }
			set => mats = new[] { value };
		}
		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = value ?? new Material[0]; }
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = value ?? new Material[0]; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		/// <summary>
		/// A zero-size box at the object's position here and in Collider.bounds; Unity gives the
		/// world-space bounds of the rendered mesh or collider shape.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool receiveShadows { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}
	public class LineRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
	}
	public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } = 0.5f; }
	public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
	public class Collider2D : Behaviour { public Vector2 offset { get; set; } public bool isTrigger { get; set; } public Bounds bounds => new Bounds(transform.position, Vector3.zero); }
	public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
	public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion r) => transform.rotation = r;
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) velocity += f / mass; else if (mode == ForceMode.VelocityChange) velocity += f;
			else velocity += (mode == ForceMode.Force ? f / mass : f) * Time.fixedDeltaTime;
		}
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { }
		public bool IsSleeping() => velocity == Vector3.zero && angularVelocity == Vector3.zero;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		Rect viewport = new Rect(0, 0, 1, 1);
		public static Camera main { get { foreach (var c in allCameras) if (c.CompareTag("MainCamera")) return c; return null; } }
		public static Camera current => main;
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		public static int allCamerasCount => allCameras.Length;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = Color.black;
		public Rect rect { get => viewport; set => viewport = value; }
		public Rect pixelRect { get => new Rect(viewport.x * Screen.width, viewport.y * Screen.height, viewport.width * Screen.width, viewport.height * Screen.height); set => viewport = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		public float pixelWidth => pixelRect.width;
		public float pixelHeight => pixelRect.height;
		/// <summary>
		/// Fixed from the screen size when the camera is created; Unity recomputes the aspect from
		/// the camera's pixel rectangle until a value is set.
		/// </summary>
		public float aspect { get; set; } = (float)Screen.width / Screen.height;
		public Texture targetTexture { get; set; }
		public bool useOcclusionCulling { get; set; }

		// Viewport (0..1, z = distance along forward) <-> world, for orthographic and perspective projection.
		Vector2 HalfExtent(float dist)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * dist;
			return new Vector2(h * aspect, h);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			var e = HalfExtent(p.z);
			var local = new Vector3((p.x * 2f - 1f) * e.x, (p.y * 2f - 1f) * e.y, p.z);
			var t = transform; return t.position + t.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var t = transform; var local = Quaternion.Inverse(t.rotation) * (w - t.position);
			var e = HalfExtent(local.z);
			return new Vector3(e.x != 0 ? local.x / e.x * 0.5f + 0.5f : 0.5f, e.y != 0 ? local.y / e.y * 0.5f + 0.5f : 0.5f, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
		public Ray ViewportPointToRay(Vector3 v)
		{
			var near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
		public void Render() { }
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour { public Color color { get; set; } = Color.white; public float intensity { get; set; } = 1f; public float range { get; set; } = 10f; public LightType type { get; set; } = LightType.Point; }

	// No animation data exists: playing is accepted and finishes at once.
	public class Animation : Behaviour
	{
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public bool isPlaying => false;
		public bool IsPlaying(string name) => false;
		public bool Play() => true;
		public bool Play(string animation) => true;
		public void Stop() { }
		public void Stop(string name) { }
		public void CrossFade(string animation) { }
		public void Rewind() { }
		public void Sample() { }
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public void SetTrigger(string name) => parameters[name] = true;
		public void ResetTrigger(string name) => parameters.Remove(name);
		public void SetBool(string name, bool v) => parameters[name] = v;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetInteger(string name, int v) => parameters[name] = v;
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
		public void SetFloat(string name, float v) => parameters[name] = v;
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
		// Playing a state runs its clip's events as its time passes (frames advance it by speed); another Play leaves it.
		internal static readonly List<Animator> playing = new List<Animator>();
		AnimationClip clip;
		float clipTime;
		int nextEvent;
		public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
		public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
		public void Play(string stateName, int layer, float normalizedTime)
		{
			clip = runtimeAnimatorController == null ? null : runtimeAnimatorController.animationClips.FirstOrDefault(c => c != null && c.name == stateName);
			clipTime = clip == null ? 0f : Mathf.Max(0f, normalizedTime) * clip.length;
			nextEvent = clip == null ? 0 : clip.events.Count(e => e.time < clipTime);
			if (clip != null && !playing.Contains(this)) playing.Add(this);
		}
		internal static void Advance(float deltaTime)
		{
			foreach (var a in playing.ToArray())
			{
				if (a.m_destroyed || a.clip == null) { playing.Remove(a); continue; }
				if (!a.isActiveAndEnabled) continue;
				var current = a.clip;
				a.clipTime += deltaTime * a.speed;
				for (var events = current.events; a.clip == current && a.nextEvent < events.Length && events[a.nextEvent].time <= a.clipTime; )
					a.gameObject.SendMessage(events[a.nextEvent++].functionName, SendMessageOptions.DontRequireReceiver);
				if (a.clip == current && a.clipTime >= current.length && a.nextEvent >= current.events.Length) { a.clip = null; playing.Remove(a); }
			}
		}
		public void Stop() { }
		public void Rebind() { }
		public void StartPlayback() { }
		public void StopPlayback() { }
		public void StartRecording(int frameCount) { }
		public void StopRecording() { }
		/// <summary>
		/// Empty here, so it advances nothing; in Unity it steps the animator by deltaTime. Clip
		/// events here move only through Advance.
		/// </summary>
		public void Update(float deltaTime) { }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float startRotation { get; set; }
		public float startDelay { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float playbackSpeed { get; set; } = 1f;
		public float time { get; set; }
		/// <summary>
		/// Always 0, and Emit does nothing: no particles exist here.
		/// </summary>
		public int particleCount => 0;
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public bool isPaused => false;
		public void Play() => playing = true;
		public void Play(bool withChildren) => playing = true;
		public void Stop() => playing = false;
		public void Stop(bool withChildren) => playing = false;
		/// <summary>
		/// Pause stops the system here, so afterwards isStopped is true and isPaused stays false;
		/// in Unity a paused system reports isPaused true and isStopped false.
		/// </summary>
		public void Pause() => playing = false;
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Emit(int count) { }
		public bool IsAlive() => playing;
		public bool IsAlive(bool withChildren) => playing;
	}

	public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; public static bool pause { get; set; } }
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		/// <summary>
		/// Always false, and Play does nothing, so no clip is ever heard or reported as playing;
		/// Unity's isPlaying is true while a clip plays.
		/// </summary>
		public bool isPlaying => false;
		public float time { get; set; }
		public void Play() { }
		public void Play(ulong delay) { }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { }
		public void Pause() { }
	}
}
