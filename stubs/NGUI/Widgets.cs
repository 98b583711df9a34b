// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UISprite, UITexture, UILabel, UIPanel, UIRoot, UICamera, UIAtlas, UIDrawCall): they hold their values, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }
	public delegate void OnRenderCallback(Material mat);

	public int renderQueue = 3000;
	public int sortingOrder;
	public UIPanel panel;
	public int finalRenderQueue { get { return renderQueue; } }
	Material mDynamicMat;
	public Material dynamicMaterial { get { if (mDynamicMat == null) mDynamicMat = new Material(); mDynamicMat.renderQueue = renderQueue; return mDynamicMat; } }
}

public class UIRect : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
	public virtual float alpha { get { return 1f; } set { } }
	public virtual Vector3[] worldCorners { get { Vector3 p = transform.position; return new Vector3[] { p, p, p, p }; } }
	public virtual void UpdateAnchors() { }
	public virtual void Invalidate(bool includeChildren) { }
	public virtual void SetAnchor(Transform t) { }
	public virtual void ResetAnchors() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	public bool autoResizeBoxCollider;
	public bool hideIfOffScreen;

	[NonSerialized] public UIDrawCall drawCall = new UIDrawCall();
	[NonSerialized] public UIDrawCall.OnRenderCallback mOnRender;
	[NonSerialized] UIPanel mPanel;

	public UIDrawCall.OnRenderCallback onRender { get { return mOnRender; } set { mOnRender = value; } }

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject); return mPanel; }
		set { mPanel = value; }
	}

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public float finalAlpha { get { UIPanel p = panel; return p != null ? mColor.a * p.alpha : mColor.a; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = Mathf.Max(value, minWidth);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = Mathf.Max(value, minHeight);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
		}
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual Texture mainTexture { get { return null; } set { } }
	public virtual Material material { get { return null; } set { } }

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }

	// Corners in the widget's own space: bottom-left, top-left, top-right, bottom-right.
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	// Its draw call renders a visible widget each frame: whoever waits for that (onRender) hears of it then.
	protected virtual void LateUpdate() { if (mOnRender != null && isVisible) mOnRender(drawCall.dynamicMaterial); }

	public virtual void MakePixelPerfect() { }
	/// <summary>
	/// Does nothing in this stub; NGUI schedules a rebuild of the widget's geometry here.
	/// </summary>
	public virtual void MarkAsChanged() { }
	/// <summary>
	/// Does nothing in this stub, unlike NGUI, which fits the object's BoxCollider to the widget's
	/// size.
	/// </summary>
	public void ResizeCollider() { }
	public void CheckLayer() { }
	public void ParentHasChanged() { }
}

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public float pixelSize = 1f;

	public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }

	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData s in spriteList) if (s != null && s.name == name) return s;
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (UISpriteData s in spriteList) if (s != null) list.Add(s.name);
		return list;
	}

	public void MarkAsChanged() { }
}

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public enum AdvancedType { Invisible, Sliced, Tiled }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public Type type { get { return mType; } set { mType = value; } }
	public Flip flip { get { return mFlip; } set { mFlip = value; } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public bool invert { get { return mInvert; } set { mInvert = value; } }
	public AdvancedType centerType = AdvancedType.Sliced;
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public bool isValid { get { return GetAtlasSprite() != null; } }
	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }

	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null && !string.IsNullOrEmpty(mSpriteName) ? mAtlas.GetSprite(mSpriteName) : null;
	}

	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		// Takes only the sprite rectangle's width and height; NGUI also adds the sprite's padding
		// and scales by the atlas pixelSize.
		if (sp != null && (mType == Type.Simple || mType == Type.Filled)) SetDimensions(sp.width, sp.height);
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Shader mShader;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set { mTexture = value; }
	}
	public override Material material { get { return mMat; } set { mMat = value; } }
	public Shader shader { get { return mShader; } set { mShader = value; } }
	public Rect uvRect { get { return mRect; } set { mRect = value; } }

	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex != null) SetDimensions(tex.width, tex.height);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public int spacingX, spacingY;
	public int maxLineCount;
	public bool supportEncoding = true;
	public NGUIText.SymbolStyle symbolStyle = NGUIText.SymbolStyle.Normal;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (mOverflow == Overflow.ResizeFreely) { Vector2 s = printedSize; SetDimensions(Mathf.Max(2, (int)s.x), Mathf.Max(2, (int)s.y)); }
			else if (mOverflow == Overflow.ResizeHeight) SetDimensions(width, Mathf.Max(2, (int)printedSize.y));
		}
	}

	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
	public bool multiLine { get { return maxLineCount != 1; } set { maxLineCount = value ? 0 : 1; } }
	/// <summary>
	/// The raw text in this stub; NGUI returns the text after wrapping and fitting it to the label.
	/// </summary>
	public string processedText { get { return mText; } }

	// Size the text would take: half the font size for narrow characters, the full size for wide ones.
	public Vector2 printedSize
	{
		get
		{
			string[] lines = (supportEncoding ? NGUIText.StripSymbols(mText) : mText).Split('\n');
			float w = 0f;
			foreach (string line in lines)
			{
				float lw = 0f;
				foreach (char c in line) lw += (c < 0x1100 ? 0.5f : 1f) * mFontSize + spacingX;
				w = Mathf.Max(w, lw);
			}
			return new Vector2(w, lines.Length * (mFontSize + spacingY));
		}
	}

	public Vector3 relativeSize { get { return new Vector3(width, height, 1f); } }

	public override void MakePixelPerfect() { Vector2 s = printedSize; SetDimensions(Mathf.Max(2, (int)s.x), Mathf.Max(2, (int)s.y)); }
	public void ProcessText() { }
	public void UpdateNGUIText() { }
	public void AssumeNaturalSize() { MakePixelPerfect(); }
}

public class UIPanel : UIRect
{
	public enum RenderQueue { Automatic, StartAt, Explicit }
	public delegate void OnClippingMoved(UIPanel panel);

	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] int mSortingOrder;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
	public bool widgetsAreStatic;
	public bool cullWhileDragging = true;
	public bool alwaysOnScreen;
	public bool anchorOffset;
	public bool softBorderPadding = true;
	public bool generateNormals;

	[NonSerialized] public OnClippingMoved onClipMove;
	[NonSerialized] public List<UIDrawCall> drawCalls = new List<UIDrawCall>();

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int sortingOrder { get { return mSortingOrder; } set { mSortingOrder = value; } }
	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; } }
	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }
	public Vector4 clipRange { get { return finalClipRegion; } set { baseClipRegion = value; } }

	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float h = root != null ? root.activeHeight : Screen.height;
		return new Vector2(h * Screen.width / Screen.height, h);
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector4 cr = mClipping != UIDrawCall.Clipping.None ? finalClipRegion : Vector4.zero;
			Vector2 size = GetViewSize();
			float x0 = cr.x - size.x * 0.5f, y0 = cr.y - size.y * 0.5f, x1 = x0 + size.x, y1 = y0 + size.y;
			return new Vector3[] {
				transform.TransformPoint(new Vector3(x0, y0, 0f)), transform.TransformPoint(new Vector3(x0, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y1, 0f)), transform.TransformPoint(new Vector3(x1, y0, 0f)) };
		}
	}

	public static UIPanel Find(Transform trans) { return NGUITools.FindInParents<UIPanel>(trans); }

	/// <summary>
	/// No-ops in this stub; NGUI refreshes, re-sorts or rebuilds the panel's widgets and draw calls
	/// in these.
	/// </summary>
	public void Refresh() { }
	public void SetDirty() { }
	public void RebuildAllDrawCalls() { }
	public void SortWidgets() { }

	protected void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected void OnDisable() { list.Remove(this); }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.Constrained;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool fitWidth;
	public bool fitHeight = true;
	public bool adjustByDPI;
	public bool shrinkPortraitUI;

	public int activeHeight
	{
		get
		{
			// adjustByDPI and shrinkPortraitUI are never read, and ConstrainedOnMobiles always
			// acts as Constrained here; NGUI treats it as Flexible on non-mobile platforms.
			if (scalingStyle == Scaling.Flexible) return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
			if (fitWidth && !fitHeight) return Mathf.RoundToInt(manualWidth * (float)Screen.height / Screen.width);
			if (fitWidth && fitHeight && (float)Screen.width / Screen.height < (float)manualWidth / manualHeight)
				return Mathf.RoundToInt(manualWidth * (float)Screen.height / Screen.width);
			return manualHeight;
		}
	}

	public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }
	public float GetPixelSizeAdjustment(int height) { return height > 0 ? (float)activeHeight / height : 1f; }

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}

	/// <summary>
	/// Empty in this stub; NGUI sets the root's scale from activeHeight here.
	/// </summary>
	public void UpdateScale() { }

	protected void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected void OnDisable() { list.Remove(this); }
}

/// <summary>
/// Processes no input in this stub: it only holds the static state and the list of cameras, unlike
/// NGUI's UICamera, which raycasts and sends the touch, mouse and key events each frame.
/// </summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public class MouseOrTouch
	{
		public Vector2 pos, lastPos, delta, totalDelta;
		public Camera pressedCam;
		public GameObject last, current, pressed, dragged;
		public float clickTime;
		public ClickNotification clickNotification = ClickNotification.Always;
		public bool touchBegan = true, pressStarted, dragStarted;
	}

	public static List<UICamera> list = new List<UICamera>();
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector2 lastEventPosition = Vector2.zero;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -100;
	public static UICamera current;
	public static Camera currentCamera;
	public static GameObject hoveredObject;
	public static GameObject fallThrough;
	public static GameObject genericEventHandler;
	public static bool inputHasFocus;
	public static bool isDragging;
	public static int touchCount;
	public static GameObject mSelected;

	public EventType eventType = EventType.UI_3D;
	public LayerMask eventReceiverMask;
	public bool useMouse = true, useTouch = true, useKeyboard = true, useController = true, allowMultiTouch = true;
	public float mouseDragThreshold = 4f, touchDragThreshold = 40f;

	public static GameObject selectedObject { get { return mSelected; } set { mSelected = value; } }

	public static Camera mainCamera { get { return list.Count > 0 ? list[0].GetComponent<Camera>() : Camera.main; } }
	public static UICamera eventHandler { get { return list.Count > 0 ? list[0] : null; } }

	public static bool IsPressed(GameObject go) { return currentTouch != null && currentTouch.pressed == go; }

	// Sends the event message to the object's components (NGUI's event notification).
	// An event reaches only an object that is shown.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		NGUITools.Send(go, funcName, obj);
		if (genericEventHandler != null && genericEventHandler != go) NGUITools.Send(genericEventHandler, funcName, obj);
	}

	protected void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected void OnDisable() { list.Remove(this); }
}
