/*
 * Runs the shop menu. It opens and closes on ReferenceManager events, maps its four bottom tab
 * buttons to four category controllers by position, and keeps one category shown at a time. Tab
 * selection always goes through OnClickCategoryButton, which reads the clicked button from
 * UIButton.current, so ShowView fakes a click by setting that value first. The recommended and
 * daily tabs slide in a mini category bar with their own sub tabs, and the other tabs slide it
 * out. CheckShopAlarm, registered with ShopProducts, toggles alarm icons on the card and character
 * tabs and a bubble on the second tab.
 */
using UnityEngine;
using LordeTec;
using static LordeTec.BS_DATA;

public class ShopMenuController : ComponentMenuController
{
	private ShopMenuVP VP;

	private Vector3 MiniCategoryStartPos;

	/// <summary>
	/// Category controller currently shown; null after InitData.
	/// </summary>
	private Controller defaultMenu;

	/// <summary>
	/// Same order as ShopButtons(): cards, recommended, daily, character. OnClickCategoryButton
	/// pairs buttons and controllers by index, so both orders must change together.
	/// </summary>
	private Controller[] categoryControllers;

	private ShopUpgradeCardsController cardsController;

	private ShopRecommendedController recommendedController;

	private ShopDailyController dailyController;

	private ShopCharacterController characterController;

	private UIButtonX currButton;

	/// <summary>
	/// Tab button last selected; a repeat click on it is ignored.
	/// </summary>
	private UIButtonX activeButton;

	/// <summary>
	/// Set while the mini bar is shown for that tab, so HideView only slides out what was shown.
	/// </summary>
	private bool cueCategoryActive;

	private bool dailyCategoryActive;

	public ShopMenuController(ShopMenuVP vp) : base(vp)
	{
		ReferenceManager.OpenShopMenu += this.ShowView;
		ReferenceManager.CloseShopMenu += this.HideView;
		this.VP = vp;
		this.VP.MiniCategory.SetActive(false);
		// The tween's start value is kept as the hidden position. Show tweens from it to zero, and
		// hide tweens back to it.
		this.MiniCategoryStartPos = this.VP.MiniCategoryAnimation.from;
		this.VP.CueTabCategory.SetActive(false);
		this.VP.DailyTabCategory.SetActive(false);
		UIButtonX[] array = this.VP.ShopButtons();
		for (int i = 0; i < array.Length; i++)
		{
			UIButtonX uibuttonX = array[i];
			uibuttonX.Clicked += this.OnClickCategoryButton;
		}
		this.cardsController = new ShopUpgradeCardsController(this.VP.ShopUpgradeCardsVP);
		this.recommendedController = new ShopRecommendedController(this.VP.ShopRecommendedVP);
		this.dailyController = new ShopDailyController(this.VP.ShopDailyVP);
		this.characterController = new ShopCharacterController(this.VP.ShopCharacterVP);
		this.categoryControllers = new Controller[]
		{
			this.cardsController,
			this.recommendedController,
			this.dailyController,
			this.characterController
		};
		ScriptSingleton<ShopProducts>.Instant.RegisterAlarmShopButton(new EventDelegate.Callback(this.CheckShopAlarm));
	}

	/// <summary>
	/// Detaches each category controller and the open and close events added in the constructor.
	/// </summary>
	public override void Unsubscribe()
	{
		base.Unsubscribe();
		for (int i = 0; i < this.categoryControllers.Length; i++)
		{
			if (this.categoryControllers[i] != null)
			{
				this.categoryControllers[i].Unsubscribe();
			}
		}
		ReferenceManager.OpenShopMenu -= this.ShowView;
		ReferenceManager.CloseShopMenu -= this.HideView;
	}

	public override void ShowView()
	{
		base.ShowView();
		// Tab 0 is the default. The checks below override it in order, so the card mode check wins
		// over the previous menu switch.
		UIButton.current = this.VP.ShopButtons()[0];
		if (MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch == BackButtonManager.MenuSwitch.PartShop)
		{
			UIButton.current = this.VP.ShopButtons()[2];
		}
		if (MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch == BackButtonManager.MenuSwitch.CharacterShop)
		{
			UIButton.current = this.VP.ShopButtons()[3];
		}
		if (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT || MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.EQUIP_TO_DAILY)
		{
			UIButton.current = this.VP.ShopButtons()[2];
		}
		// Reads UIButton.current as if the chosen tab had been clicked, then clears it so later
		// code does not see a stale button.
		this.OnClickCategoryButton();
		UIButton.current = null;
		if (!TutorialManager.IsTutorialMode)
		{
			MonoSingleton<NetworkSession>.Instant.On_rq_starterpack_list();
		}
	}

	protected override void InitData()
	{
		for (int i = 0; i < this.categoryControllers.Length; i++)
		{
			this.categoryControllers[i].HideView();
		}
		// Clearing activeButton lets the next ShowView reselect a tab even when it is the same tab
		// as before.
		this.defaultMenu = null;
		this.activeButton = null;
		base.InitData();
	}

	private void OnClickCategoryButton()
	{
		this.currButton = (UIButton.current as UIButtonX);
		// Also returns when both are null, as with a call that has no current button right after
		// InitData.
		if (object.ReferenceEquals(this.activeButton, this.currButton))
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			// Every tab is reset to the inactive sprite and only the clicked one is set active. If
			// the clicked button is none of the four, all tabs end inactive and the shown category
			// stays.
			this.VP.ShopButtons()[i].normalSprite = "bottomtab_inactive";
			if (object.ReferenceEquals(this.currButton, this.VP.ShopButtons()[i]))
			{
				this.activeButton = this.VP.ShopButtons()[i];
				this.activeButton.normalSprite = "bottomtab_active";
				if (this.defaultMenu != null)
				{
					// The previous category is hidden before the new one is shown.
					this.defaultMenu.HideView();
				}
				this.defaultMenu = this.categoryControllers[i];
				this.defaultMenu.ShowView();
				if (object.ReferenceEquals(this.defaultMenu, this.recommendedController))
				{
					this.ShowCueCategory();
				}
				else if (object.ReferenceEquals(this.defaultMenu, this.dailyController))
				{
					this.ShowDailyCategory();
				}
				else if (!object.ReferenceEquals(this.defaultMenu, this.recommendedController) && !object.ReferenceEquals(this.defaultMenu, this.dailyController))
				{
					this.HideCueCategory();
					this.HideDailyCategory();
				}
			}
		}
		// Title and analytics follow whichever category ended up shown. Only the recommended and
		// daily tabs send Flurry and Firebase events.
		if (object.ReferenceEquals(this.defaultMenu, this.cardsController))
		{
			this.VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ShopTitle, UIDefine.UpgradeCard);
		}
		else if (object.ReferenceEquals(this.defaultMenu, this.recommendedController))
		{
			this.VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ShopTitle, UIDefine.Recommended);
			FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.RecommendQue.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.RecommendQue.ToString(), "Click");
		}
		else if (object.ReferenceEquals(this.defaultMenu, this.dailyController))
		{
			this.VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ShopTitle, UIDefine.Daily);
			FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Daily.ToString(), "Click");
		}
		else if (object.ReferenceEquals(this.defaultMenu, this.characterController))
		{
			this.VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ShopTitle, Localization.Get("22010032"));
		}
	}

	public override void HideView()
	{
		// Hides the cards and character controllers by fixed index. The mini bars then slide out
		// only if their flags are set.
		if (this.categoryControllers.Length == 4)
		{
			this.categoryControllers[0].HideView();
			this.categoryControllers[3].HideView();
		}
		base.HideView();
		if (this.cueCategoryActive)
		{
			this.HideCueCategory();
		}
		if (this.dailyCategoryActive)
		{
			this.HideDailyCategory();
		}
	}

	protected override void MoveInAnimation()
	{
		base.MoveInAnimation();
	}

	protected override void AfterMoveIn()
	{
		base.AfterMoveIn();
	}

	protected override void MoveOutAnimation()
	{
		base.MoveOutAnimation();
	}

	protected override void AfterMoveOut()
	{
		base.AfterMoveOut();
	}

	private void ShowCueCategory()
	{
		this.cueCategoryActive = true;
		this.VP.MiniCategory.SetActive(true);
		this.VP.CueTabCategory.SetActive(true);
		this.VP.DailyTabCategory.SetActive(false);
		// Slides the bar from the saved start position to zero over AnimationDuration.
		TweenUtils.Set(this.VP.MiniCategoryAnimation, this.MiniCategoryStartPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseIn);
		// An empty finish callback replaces any pending TurnOff callback from a hide, so a quick
		// hide then show does not switch the bar off after it appears.
		this.VP.MiniCategoryAnimation.SetOnFinished(delegate
		{
		});
	}

	private void HideCueCategory()
	{
		this.cueCategoryActive = false;
		// Slides back out in 0.1 seconds. The objects are deactivated only when the tween
		// finishes.
		TweenUtils.Set(this.VP.MiniCategoryAnimation, Vector3.zero, this.MiniCategoryStartPos, 0.1f, UITweener.Method.EaseOut);
		this.VP.MiniCategoryAnimation.SetOnFinished(new EventDelegate.Callback(this.TurnOffCueCategory));
	}

	private void TurnOffCueCategory()
	{
		this.VP.MiniCategory.SetActive(false);
		this.VP.CueTabCategory.SetActive(false);
	}

	private void ShowDailyCategory()
	{
		this.dailyCategoryActive = true;
		this.VP.MiniCategory.SetActive(true);
		this.VP.CueTabCategory.SetActive(false);
		this.VP.DailyTabCategory.SetActive(true);
		// Same slide-in and callback replacement as the cue bar.
		TweenUtils.Set(this.VP.MiniCategoryAnimation, this.MiniCategoryStartPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseIn);
		this.VP.MiniCategoryAnimation.SetOnFinished(delegate
		{
		});
	}

	private void HideDailyCategory()
	{
		this.dailyCategoryActive = false;
		TweenUtils.Set(this.VP.MiniCategoryAnimation, Vector3.zero, this.MiniCategoryStartPos, 0.1f, UITweener.Method.EaseOut);
		this.VP.MiniCategoryAnimation.SetOnFinished(new EventDelegate.Callback(this.TurnOffDailyCategory));
	}

	private void TurnOffDailyCategory()
	{
		this.VP.MiniCategory.SetActive(false);
		this.VP.DailyTabCategory.SetActive(false);
	}

	/// <summary>
	/// Runs when ShopProducts calls back. If ShopProducts or a needed controller or view is not
	/// ready, it logs which one and returns early.
	/// </summary>
	private void CheckShopAlarm()
	{
		Debug.Log("Call Shop Alarm Function");
		if (!ScriptSingleton<ShopProducts>.Verify() || this.cardsController == null || this.characterController == null || this.VP == null)
		{
			Debug.Log(string.Format("Call Shop Alarm Function Null - {0}, {1}, {2}, {3}", new object[]
			{
				ScriptSingleton<ShopProducts>.Verify(),
				this.cardsController,
				this.characterController,
				this.VP
			}));
			return;
		}
		bool flag = false;
		// The small card alarm needs free draws left and a false free timer check; the medium card
		// alarm needs a false non-free timer check. The first tab's alarm shows if either card
		// alarm does.
		if (ScriptSingleton<ShopProducts>.Instant.FreeGachaCount > 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer)
		{
			flag = true;
			this.cardsController.VP.SmallUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
		}
		else
		{
			this.cardsController.VP.SmallUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
		}
		if (!ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer)
		{
			flag = true;
			this.cardsController.VP.MediumUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
		}
		else
		{
			this.cardsController.VP.MediumUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
		}
		if (flag)
		{
			this.VP.FirstButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
		}
		else
		{
			this.VP.FirstButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
		}
		bool flag2 = false;
		// Same rule for character draws, using timer indices 0 and 3. The fourth tab's alarm shows
		// if either character alarm does.
		if (ScriptSingleton<ShopProducts>.Instant.CharGachaCount(0) > 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(0))
		{
			flag2 = true;
			this.characterController.VP.CharacterCardVP.SmallUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
		}
		else
		{
			this.characterController.VP.CharacterCardVP.SmallUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
		}
		if (!ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(3))
		{
			flag2 = true;
			this.characterController.VP.CharacterCardVP.MediumUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
		}
		else
		{
			this.characterController.VP.CharacterCardVP.MediumUpgradeCardVP.PurchaseButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
		}
		if (flag2)
		{
			this.VP.FourthButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
		}
		else
		{
			this.VP.FourthButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
		}
		// The second tab's bubble shows while an experience cue is available.
		this.VP.SecondButton.transform.Find("Bubble").gameObject.SetActive(ScriptSingleton<ShopProducts>.Instant.IsExperienceCueAvailable());
	}
}
