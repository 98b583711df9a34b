/*
 * Runs the cash shop popup: it fills one purchase slot per gem table row, sends purchase or
 * daily-claim requests when a slot is clicked, and updates the view from server responses. The
 * constructor subscribes to ReferenceManager and model events, labels every slot, and stores the
 * daily pack's shop index and table row. ReadyToReceive on the model picks the daily pack's state:
 * -1 means it can still be bought, 0 means bought but not claimed today, and 1 means claimed
 * today. The same value decides whether a click on that slot buys or claims. Unsubscribe removes
 * the handlers that the constructor added.
 */
using Facebook.Unity;
using UnityEngine;
using LordeTec;

public class CashPurchasePopupController : PopupController
{
	private CashPurchasePopupVP VP;
	/// <summary>
	/// Supplies ReadyToReceive, DaysRemaining and SortedGemTable, which drive both the slot labels
	/// and the daily-pack state.
	/// </summary>
	private CashPurchasePopupModel Data;

	/// <summary>
	/// Shop index of the row in slot 0, compared with button IDs to tell daily-pack clicks from
	/// ordinary purchases.
	/// </summary>
	private int dailyPurchasePackIndex;
	/// <summary>
	/// Row for slot 0, set in DailyPurchaseInfo and read again in DailyAfterPurchase, so the
	/// constructor must finish before the after-purchase view is shown.
	/// </summary>
	private BS_SHOPTABLE dailyGem;

	/// <summary>
	/// Shop index of the last purchase request; OnPurchaseSuccess ignores responses for any other
	/// index.
	/// </summary>
	private int purchaseIndex;

	public CashPurchasePopupController(PopupVP popupVP)
	: base(popupVP)
	{
        // In local play the constructor returns before subscribing or labelling, so VP and
        // dailyGem stay unset.
        if (LordeTec.GlobalGameData.Instant.localGamePlay)
            return;

		ReferenceManager.OpenCashShopPopup += ShowView;

		ReferenceManager.PurchaseItemData += OnPurchaseSuccess;

		ReferenceManager.DailyCash += DailyPurchaseSetting;

		Data.ReceivedDailyPackData += InitData;

		VP = (CashPurchasePopupVP)popupVP;

		// The warning label and the first grid child share the same monthly-goods check.
		VP.DailyPurchaseWarningLabel.gameObject.SetActive(PAM.Instant.isEnableMonthlyGoodsAndroid());
		VP.CashShopGrid.GetChild(0).gameObject.SetActive(PAM.Instant.isEnableMonthlyGoodsAndroid());

		// Slot i shows SortedGemTable[i], so the table needs at least as many rows as there are
		// price labels.
		for (int i = 0; i < VP.PurchasePriceLabels().Length; ++i)
		{
			var resultTable = Data.SortedGemTable[i].data;

			switch (i)
			{
				// Slot 0 is the daily pack: it also shows a fixed original price beside its real
				// cost, and its index is kept for click handling.
				case 0:
					VP.DailyPurchasePriceLabel.text = string.Format("{0:n0}", resultTable.shop_PaymentCost);
					VP.DailyPurchasePriceLabel.transform.Find("WonLabel").GetComponent<UISprite>().spriteName = "UI_won";

					VP.DailyPurchaseOrginalPriceLabel.text = string.Format("{0:n0}", 99000.0);
					VP.DailyPurchaseOrginalPriceLabel.transform.Find("WonLabel").GetComponent<UISprite>().spriteName = "UI_won";

					VP.PurchaseNameLabels()[i].text = Localization.Get("22000188");
					dailyPurchasePackIndex = resultTable.index;

					break;
				default:
					break;
			}

			VP.PurchasePriceLabels()[i].text = string.Format("{0:n0}", resultTable.shop_PaymentCost);
			VP.PurchaseCurrencyLabels()[i].spriteName = "UI_won";
			VP.PurchaseCurrencyLabels()[i].UpdateAnchors();

			// Each button's ID carries its shop row index, which OnClickPurchaseCashButton reads
			// back.
			VP.PurchaseButtons()[i].Clicked += OnClickPurchaseCashButton;
			VP.PurchaseButtons()[i].ID = resultTable.index;

			// The name shows the base gem count without the bonus; for example GemValue 1100 with
			// AdditionalValue 100 shows 1000 here and "+100" in the bonus label.
			if (i != 0)
				VP.PurchaseNameLabels()[i].text = string.Format(Localization.Get("22000101"), resultTable.shop_GemValue - resultTable.shop_AdditionalValue);

			// Slot sprites are numbered from 1, so slot 1 uses "Cash_2".
			if (i != 0)
				VP.PurchaseCashSprites()[i].spriteName = "Cash_" + (i + 1);

			if (i == 5)
				VP.PurchaseCashSprites()[i].width = 275;

			if (resultTable.shop_AdditionalValue > 0)
			{
				VP.BonusAmount()[i].SetActive(true);
				VP.BonusAmountLabels()[i].text = "+" + resultTable.shop_AdditionalValue;

				// A crystal bonus is only shown inside the gem-bonus branch, so a row with
				// crystals but no gem bonus shows no crystal label.
				if (resultTable.shop_CrystalValue > 0)
				{
					VP.BonusAmountCrystal()[i].SetActive(true);
					VP.BonusAmountCrystalLabels()[i].text = "+" + resultTable.shop_CrystalValue;
				}
			}


		}

		DailyPurchaseInfo();
	}

	private void DailyPurchaseInfo()
	{
		dailyGem = Data.SortedGemTable[0].data;

		VP.DailyPurchaseCashInfoLabel.text = string.Format(Localization.Get("22000102"), dailyGem.shop_GemValue, dailyGem.shop_Param_2, dailyGem.shop_Param_1);
		// The total is Param_1 times Param_2 plus GemValue; for example Param_1 100, Param_2 30
		// and GemValue 300 give "[i]3300".
		VP.TotalDailyPurchaseCashAmountLabel.text = "[i]" + (dailyGem.shop_Param_1 * dailyGem.shop_Param_2 + dailyGem.shop_GemValue).ToString();
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenCashShopPopup -= ShowView;

		ReferenceManager.PurchaseItemData -= OnPurchaseSuccess;

		ReferenceManager.DailyCash -= DailyPurchaseSetting;

		// Only the model subscription is guarded against null; the ReferenceManager removals need
		// no instance.
		if(Data != null)
			Data.ReceivedDailyPackData -= InitData;

		base.Unsubscribe();
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
		// The mission match is notified only when an instance exists.
		if (LordeTec.MissionStageMatch.Instant != null)
		{
			LordeTec.MissionStageMatch.Instant.NotifyCashShopClose();
		}
	}

	protected override void InitData()
	{
		// Inactive popups skip the refresh, because the model event can fire while the popup is
		// hidden.
		if (!this.IsActive)
			return;

		base.InitData();

		VP.CashShopGrid.GetComponent<UIGrid>().Reposition();
		VP.CashShopScrollView.ResetPosition();

		// DailyPurchaseSetting ignores its argument; the empty response only satisfies the event
		// signature.
		DailyPurchaseSetting(new rs_register_attendance());
	}

	private void DailyPurchaseSetting(rs_register_attendance data)
	{
		// Values other than -1, 0 and 1 leave both daily panels as they are.
		switch (Data.ReadyToReceive)
		{
			case -1:
				DailyPrePurchase();
				break;
			case 0:
			case 1:
				DailyAfterPurchase();
				break;
		}
	}

	private void DailyPrePurchase()
	{
		VP.DailyPackPrePurcahse.SetActive(true);
		VP.DailyPackAfterPurchase.SetActive(false);
	}

	private void DailyAfterPurchase()
	{
		VP.DailyPackPrePurcahse.SetActive(false);
		VP.DailyPackAfterPurchase.SetActive(true);

		// The slot 0 price is hidden once the pack has been bought.
		VP.PurchasePriceLabels()[0].gameObject.SetActive(false);

		VP.DailyRemainingDaysLabel.text = string.Format(Localization.Get("22000103"), Data.DaysRemaining);
		VP.DailyReceiveAmountLabel.text = dailyGem.shop_Param_1.ToString();

		if (Data.ReadyToReceive == 0)
		{
			VP.ReceivedTodayLabel.SetActive(false);
			VP.NotYetReceivedTodayLabel.SetActive(true);
		}
		else
		{
			VP.ReceivedTodayLabel.SetActive(true);
			VP.NotYetReceivedTodayLabel.SetActive(false);
		}

	}

	private void OnClickPurchaseCashButton()
	{
		var purchaseItemIndex = (int)UIButtonX.current.ID;

		// A non-daily slot, or the daily slot before it is bought, sends a normal purchase; a
		// bought daily pack sends an attendance claim of type 5 while unclaimed, and does nothing
		// once claimed today.
		if (Data.ReadyToReceive == -1 || purchaseItemIndex != dailyPurchasePackIndex)
		{
			MonoSingleton<NetworkSession>.Instant.On_rq_purchase_item(0, purchaseItemIndex);
			purchaseIndex = purchaseItemIndex;
		}
		else if (purchaseItemIndex == dailyPurchasePackIndex && Data.ReadyToReceive == 0)
		{
			MonoSingleton<NetworkSession>.Instant.On_rq_register_attendance(5);
		}
		else if (purchaseItemIndex == dailyPurchasePackIndex && Data.ReadyToReceive == 1)
		{
			return;
		}
	}

	private void OnPurchaseSuccess(rs_purchase_item data)
	{
		if (!this.IsActive)
			return;

		if (data.purchaseItemType[0] != 4 && data.purchaseItemType[0] != 0)// add 0 type for crystal.
			return;

		// Responses for another shop index, such as one from a different popup, are dropped.
		if (data.shopIndex != purchaseIndex)
			return;

		MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000105"));

		UpdateAfterPurchase(data);
	}

	private void UpdateAfterPurchase(rs_purchase_item data)
	{
		// Only the first purchased item's amount is passed to the obtain popup.
		UIModelManager.ObtainCashFullPopup.CashAmount = (int)data.purchaseItemAmount[0];
		ReferenceManager.ShowObtainCashFXPopup(Localization.Get("22000100"));
	}

}
