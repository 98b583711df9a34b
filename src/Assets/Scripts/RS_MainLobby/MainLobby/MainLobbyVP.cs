/*
 * Drives the main lobby view. Start shows the iPhone X letterbox only on that ratio type, and
 * enlarges the background on screens wider than 16:9. Show resets the refresh timer, requests
 * avatar data and toggles the shop and cash 1+1 event badges from NetData. UnityUpdate runs an
 * AdMob step once: it initialises if needed, or shows an ad only in the Gold1 and Silver1 rooms.
 * After that it requests the event list roughly every NETWORK_REFRESH_TIME seconds.
 */
using System;
using UnityEngine;
using LordeTec;

public class MainLobbyVP : ViewPresentation
{
    #region Designer
    [Header("Main Lobby Character")]
	public Transform CharHolder;

    [Header("Background")]
    public Transform BG_Parent;
    public GameObject BG_Lobby;

	[Header("ViewPresentations")]
	public LeftTopLobbyVP LeftTopLobbyVP;
	public MoneyLobbyVP MoneyLobbyVP;
	public CenterLobbyVP CenterLobbyVP;

	[Header("Objects")]
    public GameObject InputBlock;

	[Header("GachaObjects")]
    public GameObject GachaMessageGO;
	public TweenPosition GachaPositionAnimation;
    public UILabel GachaMessageLabel;

    [Header("ClubBattleAlarm")]
    public Transform ClubBattleFX;
    public Transform ClubTournamentFX;
    public Transform ClubTournamentQualifier;

    [Header("Alarm Group")]
    public Transform EventNotice;
    public UILabel EventNoticeLabel;
    public Transform TotalEventAlarm;
    public Transform TrophyShopAlarm;
    #endregion

    #region Private Field
    /// <summary>
    /// Seconds between event-list requests made from UnityUpdate.
    /// </summary>
    private const float NETWORK_REFRESH_TIME = 60.0f;
    private float elapsedNetTime;

    /// <summary>
    /// Cleared on the first UnityUpdate, so the AdMob step runs only once per instance.
    /// </summary>
    private bool adMobOnceUpdate = true;
    #endregion
    #region Unity Callback
    [Header("IphoneX LetterBox")]
    public Transform IphoneXLetterBox;

    [Header("One + One Event Alarm")]
    public Transform CashEventAlarm;
    public Transform ShopEventAlarm;

    private void Start()
    {
        if (ScreenDevice.RatioType == ScreenDevice.RatioTypes.IphoneX)
        {
            IphoneXLetterBox.gameObject.SetActive(true);
        }
        else
        {
            IphoneXLetterBox.gameObject.SetActive(false);
        }

        Vector2 currScreenResolution = new Vector2(Screen.width, Screen.height);
        float currScreenRatio = currScreenResolution.x / currScreenResolution.y;
        // Approximately 16/9; only wider screens change the background scale.
        float defaultRatio = 1.777777f;   //Screen Ratio 16 : 9

        if (currScreenRatio > defaultRatio)
        {
            // 실제 너비/ 기준 너비 * 기준 스케일 == 필요 스케일 (0~1);
            float scaleFactor = 720.0f * currScreenRatio / 1280.0f;
            // For a 2340x1080 screen the ratio is about 2.167, giving 720*2.167/1280, or about
            // 1.219. Screens narrower than 16:9 leave the scale as it is.
            BG_Parent.localScale = Vector3.one * scaleFactor;
        }
        else if (currScreenRatio < defaultRatio)
        {
        }
    }
	#endregion
	public override void Show()
	{
        base.Show();
        // Restarting the timer makes the next event-list request come a full interval after each
        // Show.
        elapsedNetTime = 0f;
        MonoSingleton<NetworkSession>.Instant.On_rq_avatar_load();

        if(MonoSingleton<NetData>.Instant.OnePlusOneEventList.Contains((long)PackageInfo.Marketing_Item_1p1.KNB_Shop))
        {
            ShopEventAlarm.gameObject.SetActive(true);
        }
        else
        {
            ShopEventAlarm.gameObject.SetActive(false);
        }

        if (MonoSingleton<NetData>.Instant.OnePlusOneEventList.Contains((long)PackageInfo.Marketing_Item_1p1.KNB_Cash_Shop))
        {
            CashEventAlarm.gameObject.SetActive(true);
        }
        else
        {
            CashEventAlarm.gameObject.SetActive(false);
        }
	}

	#region Update
	protected override void UnityUpdate()
	{
		base.UnityUpdate();

        // If AdMob is not yet initialised, this frame only initialises it and no ad is shown. The
        // early return leaves the whole method, so the refresh timer skips that one frame.
        if (adMobOnceUpdate)
        {
            adMobOnceUpdate = false;

            if (!ScriptSingleton<GoogleAdmobManager>.Instant.isOnceInitialized())
            {
                ScriptSingleton<GoogleAdmobManager>.Instant.Initialize();
            }
            else
            {
                if (GlobalGameData.Instant.CurrentRoomIndex != (int)RoomIndex.Gold1 &&
                    GlobalGameData.Instant.CurrentRoomIndex != (int)RoomIndex.Silver1)
                    return;
                ScriptSingleton<GoogleAdmobManager>.Instant.ShowAD();
            }
        }

        // 1분마다 network set
        if (elapsedNetTime < NETWORK_REFRESH_TIME)
			elapsedNetTime += Time.deltaTime;
		else
		{
            // The timer restarts at 0 rather than carrying over the excess, so each interval runs
            // slightly past 60 seconds.
            MonoSingleton<NetworkSession>.Instant.On_rq_event_list();
			elapsedNetTime = 0;
		}
	}
	#endregion
}
