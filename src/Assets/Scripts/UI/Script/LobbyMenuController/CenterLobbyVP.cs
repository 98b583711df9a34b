/*
 * Holds the center lobby's inspector references and keeps the shop button's alarm icon up to date.
 * While the main lobby model's CheckShopAlarmSwitch flag is set, each frame checks the gacha
 * timers and runs ShopAlarmSwitch. That method recomputes the alarm, may request sale data, and
 * clears the flag once all four timer checks are true, which ends the per-frame checks.
 */
using UnityEngine;

public class CenterLobbyVP : LobbyMenuVP
{
    [Header("Background")]
    public GameObject BG2;

    [Header("Club Info")]
    public GameObject MyClub;
    public UILabel ClubName;
    public UISprite ClubBorder;
    public UISprite ClubEmblem;

    [Header("Left Top Buttons")]
    public UIButtonX RankingButton;
    public UIButtonX RankingButton2;
    public UIButtonX ProfileButton;
    public UIButtonX ClubButton;

    [Header("Left Center Buttons")]
    public UIButtonX MyEquipmentButton;

    public UIButtonX LibraryButton;
    public UIButtonX ShopButton;
    public UIButtonX CharButton;
    public UIButtonX CharEmpty;
    public GameObject CharEventCheck;

    [Header("Left Bottom Buttons")]
    public UIGrid BottomButtonGrid;
    public UIButtonX AchievementMenuButton;

    public UIButtonX PostMenuButton;
    public UIButtonX FriendMenuButton;
    public UIButtonX CouponButton;
    public UIButtonX TranscendButton;
    public UIButtonX ArenaShop;
    public UIButtonX ClubTournament;
    public UIButtonX ClubChatButton;

    [Header("Right Center Buttons")]
    public UIButtonX Match3Cushion1V1Button;

    public UIButtonX Match8Ball1V1Button;
    public UIButtonX ClubBattleButton;
    public UIButtonX ArenaButton;
    public UIButtonX TrophyShopButton;
    public UIButtonX SingleMissionButton;

    [Header("ButtonAlarms")]
    public GameObject EventAlarm;

    public GameObject FriendInviteAlarm;
    public GameObject MyEquipmentAlarm;
    public GameObject RaceModeAlarm;
    public GameObject NewModeAlarm;

    protected override void UnityUpdate()
    {
        // ShopAlarmSwitch runs only when at least one of the four timer checks is false.
        if (UIModelManager.MainLobbyModel.CheckShopAlarmSwitch)
        {
            if (!ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer || !ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer || !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(0) || !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(3))
            {
                ShopAlarmSwitch();
            }
        }
        base.UnityUpdate();
    }

    public void ShopAlarmSwitch()
    {
        if (ShopButton == null) return;

        // Since && binds tighter than ||, the alarm shows if any one of these holds: free gachas
        // remain with the free timer false, the non-free timer is false, character gachas of type
        // 0 remain with their timer false, or the type 3 timer is false.
        if (ScriptSingleton<ShopProducts>.Instant.FreeGachaCount > 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer ||
            !ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer ||
            (ScriptSingleton<ShopProducts>.Instant.CharGachaCount(0) > 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(0) || !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(3)))
        {
            ShopButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
        }
        else
        {
            ShopButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
        }

        // WaitSaleData stops the request from repeating every frame while a sale data response is
        // pending. No request is made while the shop menu is open.
        if (!UIModelManager.MainLobbyModel.WaitSaleData && !UIControllerManager.Instant.ShopMenuVP.IsActive)
        {
            if ((ScriptSingleton<ShopProducts>.Instant.NonFreeGachaCount == 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer) || (ScriptSingleton<ShopProducts>.Instant.CharGachaCount(3) == 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(3)))
            {
                UIModelManager.MainLobbyModel.WaitSaleData = true;
                LordeTec.NetworkSession.Instant.On_rq_item_sale_data();
            }
        }

        // When all four checks are true, no alarm change is pending, so the per-frame checks in
        // UnityUpdate stop.
        if (!ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer && !ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer && 
            !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(0) && !ScriptSingleton<ShopProducts>.Instant.VerifyCharGachaTimer(3))
        {
            UIModelManager.MainLobbyModel.CheckShopAlarmSwitch = false;
        }
    }
}
