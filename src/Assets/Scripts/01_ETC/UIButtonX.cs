/*
 * Extends the NGUI button with a second enable gate, IsEnabled. ButtonClicked checks it together
 * with the base isEnabled before it plays the button sound and raises Clicked. Enable, Disable,
 * Hide and the fades toggle both the component and IsEnabled, and they swap defaultColor between
 * the color captured on first Awake, the disabled color and transparent. TempDisable clears only
 * IsEnabled, and Update restores it once the timer runs out.
 */
using UnityEngine;

public class UIButtonX : UIButton
{
	public delegate void _Clicked();

	[HideInInspector]
	public long ID;

	[HideInInspector]
	public bool IsEnabled;

	private Color originalDefaultColor;

	private Color transparentColor = new Color(255f, 255f, 255f, 0f);

	private bool disableTimer;

	private float disabledTime;

	private float timer;

	private bool awake;

	private TweenAlpha ta;

	[HideInInspector]
	public static UIButtonX current => (UIButtonX)UIButton.current;

	public event _Clicked Clicked;

	private void Awake()
	{
		// The awake flag lets public methods call Awake on an object Unity has not woken yet,
		// without adding ButtonClicked twice or recapturing a defaultColor that has already
		// changed.
		if (!awake)
		{
			originalDefaultColor = defaultColor;
			hover = originalDefaultColor;
			EventDelegate.Add(base.onClick, ButtonClicked);
			IsEnabled = true;
			base.enabled = true;
			awake = true;
		}
	}

	private void Update()
	{
		if (disableTimer)
		{
			timer += Time.deltaTime;
			if (timer > disabledTime)
			{
				IsEnabled = true;
				timer = 0f;
				disableTimer = false;
			}
		}
	}

	private void OnDestroy()
	{
		this.Clicked = null;
	}

	public void Enable()
	{
		if (!awake)
		{
			Awake();
		}
		IsEnabled = true;
		base.enabled = true;
		defaultColor = originalDefaultColor;
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(value: true);
		}
		SetSprite(normalSprite);
	}

	public void Enable(bool enable)
	{
		if (enable)
		{
			Enable();
		}
		else
		{
			Hide();
		}
	}

	public void Disable()
	{
		if (!awake)
		{
			Awake();
		}
		IsEnabled = false;
		base.enabled = false;
		if (!string.IsNullOrEmpty(disabledSprite))
		{
			SetSprite(disabledSprite);
		}
		else
		{
			defaultColor = disabledColor;
		}
	}

	/// <summary>
	/// Blocks clicks without changing visuals. With timeLimit 0.7, clicks return on the first frame
	/// the accumulated time exceeds 0.7 seconds.
	/// </summary>
	public void TempDisable(float timeLimit)
	{
		if (!awake)
		{
			Awake();
		}
		IsEnabled = false;
		disableTimer = true;
		disabledTime = timeLimit;
		timer = 0f;
	}

	public void TempDisable()
	{
		TempDisable(0.7f);
	}

	public void HideOnlyIfActive()
	{
		if (!awake)
		{
			Awake();
		}
		// Acts only on a fully enabled button, so a disabled look is not overwritten with
		// transparent.
		if (IsEnabled && base.enabled)
		{
			IsEnabled = false;
			base.enabled = false;
			defaultColor = transparentColor;
		}
	}

	public void Hide()
	{
		if (!awake)
		{
			Awake();
		}
		IsEnabled = false;
		base.enabled = false;
		defaultColor = transparentColor;
	}

	public void FadeIn()
	{
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(value: true);
		}
		base.enabled = true;
		IsEnabled = true;
		if (ta == null)
		{
			ta = GetComponent<TweenAlpha>();
		}
		TweenUtils.Set(ta, 0f, 1f, 0.3f, UITweener.Method.EaseIn);
		EventDelegate.Add(ta.onFinished, delegate
		{
			defaultColor = Color.white;
		}, oneShot: true);
	}

	public void FadeOut()
	{
		if (base.enabled && IsEnabled && base.gameObject.activeSelf)
		{
			base.enabled = false;
			IsEnabled = false;
			if (ta == null)
			{
				ta = GetComponent<TweenAlpha>();
			}
			TweenUtils.Set(ta, 1f, 0f, 0.3f, UITweener.Method.EaseOut);
			EventDelegate.Add(ta.onFinished, delegate
			{
				defaultColor = new Color(255f, 255f, 255f, 0f);
			}, oneShot: true);
		}
	}

	public void ResetClickEvents()
	{
		this.Clicked = null;
	}

	private void ButtonClicked()
	{
		if (isEnabled && IsEnabled)
		{
			MonoSingleton<JukeBox>.Instant.Play("BUTTON");
			if (this.Clicked != null)
			{
				this.Clicked();
			}
		}
	}
}
