/*
 * Holds the cash shop's gem table, sorted by shop_TabOrder, and the daily pack's claim state.
 * SetReceiveState copies the type-5 attendance entry into ReadyToReceive and DaysRemaining and
 * raises ReceivedDailyPackData. A DailyCash event marks today as claimed and shows the obtained
 * cash.
 */
using System;
using UnityEngine;
using LordeTec;

public class CashPurchasePopupModel
{
	/// <summary>
	/// -1 means the daily pack has not been bought; the controller reads this before any check
	/// arrives.
	/// </summary>
	public int ReadyToReceive = -1;
	public int DaysRemaining;

	public ShopProductsData[] SortedGemTable;

	public delegate void _ReceivedDailyPackData();
	public event _ReceivedDailyPackData ReceivedDailyPackData;

	public CashPurchasePopupModel()
	{
        if (LordeTec.GlobalGameData.Instant.localGamePlay)
            return;

		ReferenceManager.DailyCash += ReceivedDailyCash;

		SortedGemTable = ScriptSingleton<ShopProducts>.Instant.GetDataList(LordeTec.BS_DATA.ESHOP_SHOP_TYPE.GEM).ToArray();
		// An ascending tab order puts the daily pack row first, where the controller expects it at
		// index 0.
		Array.Sort(this.SortedGemTable, delegate (ShopProductsData shopItem1, ShopProductsData shopItem2)
		{
			return shopItem1.data.shop_TabOrder.CompareTo(shopItem2.data.shop_TabOrder);
		});
	}

	public void SetReceiveState(rs_check_attendance Data)
	{
		int index = Data.type.IndexOf(5);
		ReadyToReceive = Data.received[index];
		DaysRemaining = GeneralUtils.ParseDays(Data.endDate[index] - GeneralUtils.CurrentTime());

		if (ReceivedDailyPackData != null)
			ReceivedDailyPackData();
	}

	private void ReceivedDailyCash(rs_register_attendance Data)
	{
		ReadyToReceive = 1;
		// The popup amount comes from Param_1 of the first type-4 shop row, not from the response.
		UIModelManager.ObtainCashFullPopup.CashAmount = TableUtil.ShopTableByType[4][0].shop_Param_1;
		ReferenceManager.ShowObtainCashFXPopup(Localization.Get("22000188"));
	}
}
