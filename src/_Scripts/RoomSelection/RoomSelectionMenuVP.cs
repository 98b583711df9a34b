/*
 * Room selection view holding inspector links to its sub-views. While updatePlayerCount is true,
 * UnityUpdate re-requests the stage list every five seconds. Show turns the cash event alarm on
 * only when OnePlusOneEventList contains 11.
 */
using UnityEngine;

public class RoomSelectionMenuVP : ViewPresentation
{
    [Header("ViewPresentations")]
    public LeftTopRSVP LeftTopRSVP;
    public BottomRSVP BottomRSVP;
    public MoneyRSVP MoneyRSVP;

    [Header("ScrollMenuViewPresentations")]
    public Select3Cushion1v1VP Select3Cushion1V1VP;
    public Select8Ball1v1VP Select8Ball1V1VP;

    [Header("Other")]
    public GameObject RaceModeNotifcation;
    public Transform CashEventAlarm;

    [HideInInspector]
    public bool updatePlayerCount;

    [HideInInspector]
    public float timer = 0f;

    public const float UpdateLimit = 5f;

    protected override void UnityUpdate()
    {
        if (updatePlayerCount)
        {
            timer += Time.deltaTime;

            // The comparison is strict, so the request fires on the first frame past 5 s, for
            // example at 5.02 s. The timer then restarts from 0, dropping the leftover fraction.
            if (timer > UpdateLimit)
            {
                MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_stage_list();
                timer = 0f;
            }
        }

		base.UnityUpdate();
    }

    public override void Show()
    {
        base.Show();

        if (MonoSingleton<LordeTec.NetData>.Instant.OnePlusOneEventList.Contains(11))
            CashEventAlarm.gameObject.SetActive(true);
        else
            CashEventAlarm.gameObject.SetActive(false);
    }
}
