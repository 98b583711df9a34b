/*
 * Tracks the daily pack attendance state, whether today's reward is received and how many days
 * remain, and reacts when the daily reward is claimed.
 */
using System;

using UnityEngine;

public sealed class DailyPackPurchaseModel
{
    /// <summary>
    /// Stays -1 until SetReceiveState copies a value from the attendance response.
    /// </summary>
    public int ReadyToReceive = -1;

	public int DaysRemaining = 0;

	public DailyPackPurchaseModel()
	{
		if (global::LordeTec.GlobalGameData.Instant.localGamePlay)
		{
			return;
		}
	}

	public event _ReceivedDailyPackData ReceivedDailyPackData;
	public void SetReceiveState(rs_check_attendance Protocol)
	{
		// type, received and endDate are read as parallel arrays: the entry whose type is 5
		// supplies both the received flag and the end date.
		int i = Protocol.type.IndexOf(5);
		ReadyToReceive = Protocol.received[i];

		// Remaining days come from the gap between that entry's end date and the current time,
		// converted by GeneralUtils.ParseDays.
		DaysRemaining = GeneralUtils.ParseDays(Protocol.endDate[i] - GeneralUtils.CurrentTime());
	}

	public void ReceivedDailyCash(rs_register_attendance Data)
	{
		// Marks today as received, then shows the cash effect popup with the amount from
		// shop_Param_1 of the first DAILY shop row.
		ReadyToReceive = 1;

		UIModelManager.ObtainCashFullPopup.CashAmount = LordeTec.TableUtil.ShopTableByType[CashShopTableType.DAILY][0].shop_Param_1;
		ReferenceManager.ShowObtainCashFXPopup(Localization.Get("22000188"));
	}

    public delegate void _ReceivedDailyPackData();
}
