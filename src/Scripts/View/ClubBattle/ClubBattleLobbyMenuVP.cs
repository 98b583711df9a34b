/*
 * Shows the lobby view and then turns the cash event alarm on only when NetData's
 * OnePlusOneEventList contains the value 11.
 */
using System;
using UnityEngine;
using LordeTec;
using DayOfWeek = System.DayOfWeek;

public class ClubBattleLobbyMenuVP : ViewPresentation
{
    [Header("ViewPresentations")]
    public LeftTopCBVP LeftTopCBVP;
    public MoneyCBVP MoneyCBVP;
    public ClubBattleMenuVP ClubBattleMenuVP;

    [Header("Other")]
    public Transform CashEventAlarm;
    
    public override void Show()
    {
        base.Show();
        if (MonoSingleton<NetData>.Instant.OnePlusOneEventList.Contains(11L))
        {
            CashEventAlarm.gameObject.SetActive(true);
        }
        else
        {
            CashEventAlarm.gameObject.SetActive(false);
        }
    }
}
