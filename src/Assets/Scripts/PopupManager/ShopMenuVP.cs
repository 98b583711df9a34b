/*
 * Holds the shop menu's scene references and returns its four tab buttons as a cached array. Each
 * frame it counts time and every 4 seconds replays the white swipe tween across the top. On Show
 * it toggles the cue event alarm from NetData's one plus one event list.
 */
using System;
using UnityEngine;
using LordeTec;

public class ShopMenuVP : ComponentMenuVP
{
	public const int CategoryCount = 4;

	public GameObject MiniCategory;

	public TweenPosition MiniCategoryAnimation;

	[Header("View Presentations")]
	public ShopUpgradeCardsVP ShopUpgradeCardsVP;

	public ShopRecommendedVP ShopRecommendedVP;

	public ShopDailyVP ShopDailyVP;

	public ShopCharacterVP ShopCharacterVP;

	[Header("Shop Buttons")]
	public UIButtonX FirstButton;

	public UIButtonX SecondButton;

	public UIButtonX ThirdButton;

	public UIButtonX FourthButton;

	[Header("TabCategory")]
	public GameObject CueTabCategory;

	public GameObject DailyTabCategory;

	[Header("Other")]
	public Transform CueEventAlarm;

	[Header("ShopTopAnimation")]
	public TweenPosition WhiteSwipePosition;

	private float timer;

	private UIButtonX[] shopButtons = new UIButtonX[4];

	private const float TimerDelay = 4f;

	private Vector3 startPos = new Vector3(-254f, 0f, 0f);

	private Vector3 endPos = new Vector3(230f, 0f, 0f);

	public UIButtonX[] ShopButtons()
	{
		// The cache counts as ready once element 0 is set; while FirstButton is null the array is
		// rebuilt on each call.
		if (this.shopButtons[0] != null)
		{
			return this.shopButtons;
		}
		return this.shopButtons = new UIButtonX[]
		{
			this.FirstButton,
			this.SecondButton,
			this.ThirdButton,
			this.FourthButton
		};
	}

	protected override void UnityUpdate()
	{
		this.timer += Time.deltaTime;
		if (this.timer > 4f)
		{
			// Restarts the swipe from x = -254 to 230 over 1 second and resets the timer.
			TweenUtils.Set(this.WhiteSwipePosition, this.startPos, this.endPos, 1f, UITweener.Method.EaseIn);
			this.timer = 0f;
		}
		base.UnityUpdate();
	}

	public override void Show()
	{
		base.Show();
		if (MonoSingleton<NetData>.Instant.OnePlusOneEventList.Contains(10L))
		{
			this.CueEventAlarm.gameObject.SetActive(true);
		}
		else
		{
			this.CueEventAlarm.gameObject.SetActive(false);
		}
	}
}
