/*
 * Runs the shop popup, which has three tabs: daily pack, gem (cash) and gold (coin). Show takes
 * the models from UIModelManager and resets the page, so it must run before any page is set up.
 * Tab toggles call Setting_MainPage, which logs analytics, shows the matching page and rebuilds
 * it. Purchase clicks send requests and record purchaseIndex. NET_RS_PURCHASE_ITEM then checks
 * server replies against that index and the current page before showing rewards.
 * NET_RS_GEM_PASS_INFO switches the daily page between its before-purchase and after-purchase
 * layouts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LordeTec;

public class PurchaseGroupVP : PopupVP
{
	/// <summary>
	/// The page values are used as indexes into TapButtons and MainPages, so the order of those
	/// inspector arrays must match. NONE (-1) means no page has been built yet.
	/// </summary>
	public enum CurrentMainPage
	{
		NONE = -1,
		DailyPurchasePage,
		CashPurchasePage,
		CoinPurchasePage,
		END
	}

	[Header("Menus")]
	public UILabel TitleLabel;

	public UISprite[] TapButtons;

	public Transform[] MainPages;

	public UIGrid TapGrid;

	public UIGrid CashGrid;

	public UIGrid GoldGrid;

	public UIScrollView CashScrollView;

	public UIScrollView GoldScrollView;

	[Header("DailyPack PrePurchase")]
	public GameObject DailyPackPrePurcahse;

	public UITexture DailyPackPre_Texture;

	public UIButtonX DailyPackPre_PurcahseButton;

	public UILabel DailyPackPre_TotalAmountLabel;

	public UILabel DailyPackPre_DailyAmountLabel;

	public UILabel DailyPackPre_InstantAmountLabel;

	public UILabel DailyPackPre_PriceLabel;

	public UILabel DailyPackPre_OrginalPriceLabel;

	[Header("DailyPack AfterPurchase")]
	public GameObject DailyPackAfterPurchase;

	public UILabel DailyPackAfter_RemainDaysLabel;

	[Header("Template")]
	public GameObject CashTemplate;

	public GameObject GoldTemplate;

	[Header("Animation")]
	public CoinPurchaseAnimation GoldPurchaseAnimation;

	public CoinPurchaseAnimation MultiGoldPurchaseAnimation;

	[Header("Alarm")]
	public Transform DailyAlarm;

	private DailyPackPurchaseModel DailyPackPurchaseData;

	private CashPurchaseModel CashPurchaseData;

	private GoldPurchaseModel GoldPurchaseData;

	/// <summary>
	/// The first entry of the sorted gem table, shown as the daily pack.
	/// </summary>
	private BS_SHOPTABLE dailyGem;

	/// <summary>
	/// Reset to NONE in Show, so the first tab toggle always rebuilds its page.
	/// </summary>
	private CurrentMainPage _currentPage = CurrentMainPage.NONE;

	/// <summary>
	/// The shop index of the daily pack. The daily button buys only this index, and cash rows
	/// refuse it.
	/// </summary>
	private int dailyPurchasePackIndex;

	/// <summary>
	/// The shop index of the last purchase request. Replies with a different shopIndex are ignored.
	/// </summary>
	private int purchaseIndex;

	/// <summary>
	/// The 0-based gold row of the last clicked gold button. It is also the index into
	/// ShopTableByType[3].
	/// </summary>
	private int buttonPurchaseIndex = -1;

	/// <summary>
	/// The gold row that was confirmed for purchase. The reply uses it to update GoldPurchaseAmount
	/// and to look up the gold rate.
	/// </summary>
	private int currPurchasedButtonIndex = -1;

	public override void Show()
	{
		base.Show();
		// Starts loading the daily pack image into its texture while the rest of the popup sets
		// up.
		NetData.Instant.DownloadPictureNonBasic(PAM.Instant.GetDailyPackImageURL(), DailyPackPre_Texture);
		_currentPage = CurrentMainPage.NONE;
		DailyPackPurchaseData = UIModelManager.DailyPackPurchaseModel;
		CashPurchaseData = UIModelManager.CashPurchaseModel;
		GoldPurchaseData = UIModelManager.GoldPurchaseModel;
		// The daily tab is found by name, so the name must match the case in Toggle_TapMenu. The
		// tab is hidden when monthly goods are disabled.
		Transform transform = TapGrid.transform.FindChild("DailyPurchaseButton");
		transform.gameObject.SetActive(PAM.Instant.isEnableMonthlyGoodsAndroid());
		// The alarm stays on until gem pass info reports an active pack.
		DailyAlarm.gameObject.SetActive(true);
	}

	public void Toggle_TapMenu(UIToggle target)
	{
		// UIToggle notifies for both the deselected and the selected toggle; only the newly
		// selected one is handled.
		if (!target.value)
		{
			return;
		}
		// The switch keys on GameObject names. Returning when the page is already current avoids
		// rebuilding the grids on repeated notifications.
		switch (target.name)
		{
		case "DailyPurchaseButton":
			if (_currentPage == CurrentMainPage.DailyPurchasePage)
			{
				return;
			}
			_currentPage = CurrentMainPage.DailyPurchasePage;
			break;
		case "CashPurchaseButton":
			if (_currentPage != CurrentMainPage.CashPurchasePage)
			{
				_currentPage = CurrentMainPage.CashPurchasePage;
				CashScrollView.ResetPosition();
			}
			else
			{
				return;
			}
			break;
		case "CoinPurchaseButton":
			if (_currentPage != CurrentMainPage.CoinPurchasePage)
			{
				_currentPage = CurrentMainPage.CoinPurchasePage;
				GoldScrollView.ResetPosition();
			}
			else
			{
				return;
			}
			break;
		}
		Setting_MainPage(_currentPage);
	}

	public void Setting_MainPage(CurrentMainPage page, int index = 0)
	{
		// Each page click is logged to both Flurry and Firebase under the same event and name.
		switch (page)
		{
		case CurrentMainPage.CashPurchasePage:
			FlurryEvent.SendFlurryEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.DiaShop.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.DiaShop.ToString(), "Click");
			break;
		case CurrentMainPage.CoinPurchasePage:
			FlurryEvent.SendFlurryEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.GoldShop.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.GoldShop.ToString(), "Click");
			break;
		case CurrentMainPage.DailyPurchasePage:
			FlurryEvent.SendFlurryEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.MonthlySpecial.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.MonthlySpecial.ToString(), "Click");
			break;
		}
		// The page is used directly as an array index, so it must be a real page: NONE (-1) would
		// be out of range.
		TapButtons[(int)page].GetComponent<UIToggle>().value = true;
		// Exactly one main page is active: the one whose index equals the page value.
		for (int i = 0; i < MainPages.Length; i++)
		{
			MainPages[i].gameObject.SetActive(i == (int)page);
		}
		// _currentPage is set here as well, so callers other than Toggle_TapMenu keep it in step.
		switch (page)
		{
		case CurrentMainPage.DailyPurchasePage:
			_currentPage = CurrentMainPage.DailyPurchasePage;
			TitleLabel.text = Localization.Get("22105000");
			Setting_DailyPurchasePage();
			break;
		case CurrentMainPage.CashPurchasePage:
			_currentPage = CurrentMainPage.CashPurchasePage;
			TitleLabel.text = Localization.Get("22105001");
			Setting_CashPurchasePage();
			break;
		case CurrentMainPage.CoinPurchasePage:
			_currentPage = CurrentMainPage.CoinPurchasePage;
			TitleLabel.text = Localization.Get("22105002");
			Setting_CoinPurchasePage();
			break;
		}
	}

	public void Setting_DailyPurchasePage()
	{
		// The "c" format with ko-KR gives a won sign, group separators and no decimals, e.g. 33000
		// shows as "₩33,000".
		CultureInfo cultureInfo = new CultureInfo("ko-KR");
		NumberFormatInfo numberFormat = cultureInfo.NumberFormat;
		// Entry 0 of SortedGemTable is the daily pack, which is why Setting_CashPurchasePage skips
		// index 0.
		dailyGem = CashPurchaseData.SortedGemTable[0].data;
		DailyPackPre_PriceLabel.text = dailyGem.shop_PaymentCost.ToString("c", numberFormat);
		// The struck-through original price is a fixed value, not a table value.
		DailyPackPre_OrginalPriceLabel.text = 99000f.ToString("c", numberFormat);
		// Total = shop_Param_1 * shop_Param_2 + shop_GemValue. For example, 100 * 30 + 300 gives
		// "3300". The daily label shows shop_Param_1 and the instant label shows shop_GemValue.
		DailyPackPre_TotalAmountLabel.text = string.Empty + (dailyGem.shop_Param_1 * dailyGem.shop_Param_2 + dailyGem.shop_GemValue);
		DailyPackPre_InstantAmountLabel.text = dailyGem.shop_GemValue.ToString();
		DailyPackPre_DailyAmountLabel.text = dailyGem.shop_Param_1.ToString();
		dailyPurchasePackIndex = dailyGem.index;
		DailyPackPre_PurcahseButton.ID = dailyGem.index;
		// Removing the handler before adding it keeps repeated page setups from stacking click
		// handlers.
		DailyPackPre_PurcahseButton.Clicked -= OnClickDailyPackPurchaseButton;
		DailyPackPre_PurcahseButton.Clicked += OnClickDailyPackPurchaseButton;
	}

	public void Setting_CashPurchasePage()
	{
		// Old rows are destroyed before rebuilding, so each setup starts from an empty grid.
		NGUITools.DestroyChildren(CashGrid.transform);
		for (int i = 0; i < CashPurchaseData.SortedGemTable.Length; i++)
		{
			BS_SHOPTABLE data = CashPurchaseData.SortedGemTable[i].data;
			// Skips the daily pack at index 0 and any null entries. Rows keep the table index i in
			// their name and sprite, so the first row shown is i=1 with sprite "Cash_2".
			if (data == null || i == 0)
			{
				continue;
			}
			GameObject gameObject = Object.Instantiate(CashTemplate);
			gameObject.transform.parent = CashGrid.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.name = string.Format("CashTemplate_{0}", i);
			CultureInfo cultureInfo = new CultureInfo("ko-KR");
			NumberFormatInfo numberFormat = cultureInfo.NumberFormat;
			gameObject.transform.FindChild("PriceLabel").GetComponent<UILabel>().text = data.shop_PaymentCost.ToString("c", numberFormat);
			// Shows the base gems without the bonus. For example, 1100 gems with 100 additional
			// shows "1000".
			gameObject.transform.FindChild("NameLabel").GetComponent<UILabel>().text = (data.shop_GemValue - data.shop_AdditionalValue).ToString();
			gameObject.transform.FindChild("MoneyBG").GetComponent<UISprite>().spriteName = "Cash_" + (i + 1);
			// The row at table index 5 gets a wider background sprite.
			if (i == 5)
			{
				gameObject.transform.FindChild("MoneyBG").GetComponent<UISprite>().width = 240;
			}
			// The crystal bonus is checked only inside the cash bonus branch, so it appears only
			// when shop_AdditionalValue is positive.
			if (data.shop_AdditionalValue > 0)
			{
				gameObject.transform.FindChild("BonusBG").gameObject.SetActive(true);
				gameObject.transform.FindChild("BonusBG/Cash").gameObject.SetActive(true);
				gameObject.transform.FindChild("BonusBG/Cash/BonusAmountLabel").GetComponent<UILabel>().text = data.shop_AdditionalValue.ToString();
				if (data.shop_CrystalValue > 0)
				{
					gameObject.transform.FindChild("BonusBG/Crystal").gameObject.SetActive(true);
					gameObject.transform.FindChild("BonusBG/Crystal/BonusAmountLabel").GetComponent<UILabel>().text = data.shop_CrystalValue.ToString();
				}
			}
			gameObject.transform.FindChild("Hot").gameObject.SetActive(CashPurchaseData.SortedGemTable[i].isHot);
			gameObject.transform.FindChild("PlusEvent").gameObject.SetActive(NetData.Instant.OnePlusOneEventList.Contains(11L));
			gameObject.transform.FindChild("BG").GetComponent<UIButtonX>().ID = data.index;
			// Each freshly instantiated row gets its click handler. The button ID is the shop
			// index, not the row position.
			gameObject.transform.FindChild("BG").GetComponent<UIButtonX>().Clicked += OnClickCashPurchaseButton;
			gameObject.SetActive(true);
		}
		// Reposition lays out the new children; the scroll view is then reset to the top.
		CashGrid.Reposition();
		CashScrollView.ResetPosition();
	}

	public void Setting_CoinPurchasePage()
	{
		NGUITools.DestroyChildren(GoldGrid.transform);
		// The row count comes from GoldPurchaseAmount. Row i also reads ShopTableByType[3][i] and
		// UIDefine.GoldTableRateIndex[i], so both need at least as many entries.
		for (int i = 0; i < GoldPurchaseData.GoldPurchaseAmount.Length; i++)
		{
			GameObject gameObject = Object.Instantiate(GoldTemplate);
			gameObject.transform.parent = GoldGrid.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.name = string.Format("GoldTemplate_{0}", i);
			// The gold price is shown as a plain number, without currency formatting.
			gameObject.transform.FindChild("PriceBG/PriceLabel").GetComponent<UILabel>().text = TableUtil.ShopTableByType[3][i].shop_PaymentCost.ToString();
			gameObject.transform.FindChild("NameLabel").GetComponent<UILabel>().text = TableUtil.goldTable(UIDefine.GoldTableRateIndex[i]).reward_Value.ToString();
			gameObject.transform.FindChild("MoneyBG").GetComponent<UISprite>().spriteName = "UI_shop_coin_" + (i + 1);
			if (i == 2 || i == 3)
			{
				gameObject.transform.FindChild("MoneyBG").GetComponent<UISprite>().width = 220;
			}
			// The multi-purchase badge shows when the row's GoldPurchaseAmount is 2 or more.
			if (GoldPurchaseData.GoldPurchaseAmount[i] < 2)
			{
				gameObject.transform.FindChild("MultiPurchaseInfo").GetComponent<UISprite>().gameObject.SetActive(false);
			}
			else
			{
				gameObject.transform.FindChild("MultiPurchaseInfo").GetComponent<UISprite>().gameObject.SetActive(true);
			}
			// The ID is the row position i. OnClickGoldPurchaseButton maps it to a shop index.
			gameObject.transform.FindChild("BG").GetComponent<UIButtonX>().ID = i;
			gameObject.transform.FindChild("BG").GetComponent<UIButtonX>().Clicked += Check_ConfimePurchase_GOLD;
			gameObject.SetActive(true);
		}
		GoldGrid.Reposition();
		GoldScrollView.ResetPosition();
	}

	private void OnClickDailyPackPurchaseButton()
	{
		// UIButtonX.current is the button that was just clicked.
		int num = (int)UIButtonX.current.ID;
		if (num == dailyPurchasePackIndex)
		{
			MonoSingleton<NetworkSession>.Instant.On_rq_purchase_item(0L, num);
			// The index is recorded so NET_RS_PURCHASE_ITEM can match the server reply.
			purchaseIndex = num;
		}
	}

	private void OnClickCashPurchaseButton()
	{
		int num = (int)UIButtonX.current.ID;
		// Cash rows never send the daily pack index, even if a row carries it.
		if (num != dailyPurchasePackIndex)
		{
			MonoSingleton<NetworkSession>.Instant.On_rq_purchase_item(0L, num);
			purchaseIndex = num;
		}
	}

	private void Check_ConfimePurchase_GOLD()
	{
		// Stored before the checks, so a click that is ignored still overwrites the selected row.
		buttonPurchaseIndex = (int)UIButtonX.current.ID;
		Debug.Log(buttonPurchaseIndex);
		// Clicks are ignored while the gold purchase animation is still playing.
		if (GoldPurchaseAnimation.IsActive)
		{
			return;
		}
		if (GeneralUtils.IsNotEnoughMoney(TableUtil.ShopTableByType[3][buttonPurchaseIndex]))
		{
			return;
		}
		// The confirmation box shows the price. OK calls OnClickGoldPurchaseButton; no cancel
		// callback is passed.
		string deco = string.Format(Localization.Get("22000152"), TableUtil.ShopTableByType[3][buttonPurchaseIndex].shop_PaymentCost);
		PopupManager.Instant.AddMsgBoxOkCancel(OnClickGoldPurchaseButton, null, deco, false, false);
	}

	private void OnClickGoldPurchaseButton()
	{
		// Maps the confirmed row to its shop index, which the reply handler then matches.
		purchaseIndex = TableUtil.ShopTableByType[3][buttonPurchaseIndex].index;
		ScriptSingleton<ShopProducts>.Instant.GetData(purchaseIndex).SendPurchasePacket();
		// The row is copied here, so the reply updates the row that was actually bought.
		currPurchasedButtonIndex = buttonPurchaseIndex;
		FlurryEvent.SendFlurryEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.GoldShop_Buy.ToString(), purchaseIndex.ToString());
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.CashShop.EventName, LOBBY.CashShop.Name.GoldShop_Buy.ToString(), purchaseIndex.ToString());
	}

	public void NET_RS_PURCHASE_ITEM(rs_purchase_item Protocol)
	{
		// Replies that arrive while the popup is inactive are dropped.
		if (!IsActive)
		{
			return;
		}
		switch (_currentPage)
		{
		case CurrentMainPage.DailyPurchasePage:
		case CurrentMainPage.CashPurchasePage:
			// Daily and cash replies count only when the first item type is 4 or 0 and the shop
			// index matches the last request.
			if ((Protocol.purchaseItemType[0] != 4 && Protocol.purchaseItemType[0] != 0) || Protocol.shopIndex != purchaseIndex)
			{
				break;
			}
			if (_currentPage == CurrentMainPage.DailyPurchasePage)
			{
				// After a daily purchase, pass info is requested again. Its reply comes to
				// NET_RS_GEM_PASS_INFO and switches the daily layout.
				MonoSingleton<NetworkSession>.Instant.On_rq_gem_pass_info();
			}
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000105"));
			UpdateAfterCashPurchase(Protocol);
			break;
		case CurrentMainPage.CoinPurchasePage:
			if (Protocol.shopIndex == purchaseIndex)
			{
				// The count is stored before UpdateAfterGoldPurchase rebuilds the page, so the
				// rebuilt row reflects it. For example, param1 = 2 stores 3, which shows the
				// multi-purchase badge.
				GoldPurchaseData.GoldPurchaseAmount[currPurchasedButtonIndex] = Protocol.param1 + 1;
				UpdateAfterGoldPurchase(Protocol);
			}
			break;
		}
	}

	public void NET_RS_GEM_PASS_INFO(rs_gem_pass_info Protocol)
	{
		if (IsActive)
		{
			// A leftDay of 0 or less shows the buy layout; a positive value shows the remaining
			// days.
			if (Protocol.leftDay <= 0)
			{
				DailyPrePurchase();
			}
			else
			{
				DailyAfterPurchase(Protocol.leftDay);
			}
		}
	}

	private void DailyPrePurchase()
	{
		DailyPackPrePurcahse.SetActive(true);
		DailyPackAfterPurchase.SetActive(false);
		// The alarm is on while the pack can be bought and off while it is active.
		DailyAlarm.gameObject.SetActive(true);
	}

	private void DailyAfterPurchase(int leftDay)
	{
		DailyPackPrePurcahse.SetActive(false);
		DailyPackAfterPurchase.SetActive(true);
		DailyPackAfter_RemainDaysLabel.text = leftDay.ToString();
		DailyAlarm.gameObject.SetActive(false);
	}

	private void UpdateAfterCashPurchase(rs_purchase_item Protocol)
	{
		// The amount goes into the popup model before ShowObtainCashFXPopup runs, so the effect
		// shows the new value.
		UIModelManager.ObtainCashFullPopup.CashAmount = (int)Protocol.purchaseItemAmount[0];
		ReferenceManager.ShowObtainCashFXPopup(Localization.Get("22000100"));
	}

	private void UpdateAfterGoldPurchase(rs_purchase_item Protocol)
	{
		// The gold page is rebuilt first, so the row badges use the updated purchase amounts.
		Setting_CoinPurchasePage();
		JukeBox.Instant.Play(UIDefine.SFX_BuyCoin, false);
		GoldPurchaseAnimation.Play();
		GoldPurchaseAnimation.GetComponent<UILabel>().text = string.Format(Localization.Get("22000108"), Protocol.purchaseItemAmount[0]);
		// Integer division of the granted gold by the per-purchase reward gives the multiplier.
		// For example, 30000 / 10000 = 3 shows the multi animation with 3.
		long num = Protocol.purchaseItemAmount[0] / TableUtil.goldTable(UIDefine.GoldTableRateIndex[currPurchasedButtonIndex]).reward_Value;
		if (num > 1)
		{
			MultiGoldPurchaseAnimation.GetComponent<UILabel>().text = string.Format(Localization.Get("22000109"), num);
			MonoSingleton<NetData>.Instant.StartCoroutiner(DelayedMultiGoldAnimation());
		}
	}

	private IEnumerator DelayedMultiGoldAnimation()
	{
		// The one-second wait lets the single purchase animation play before the multi one starts.
		yield return new WaitForSeconds(1f);
		JukeBox.Instant.Play(UIDefine.SFX_BuyCoinLucky, false);
		MultiGoldPurchaseAnimation.Play();
	}
}
