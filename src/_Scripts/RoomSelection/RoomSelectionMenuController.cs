/*
 * Controls the room selection screen. Its constructor hooks ShowView and HideView to
 * ReferenceManager events and builds three side-menu controllers and two scroll menus. When shown,
 * it picks the scroll menu matching the room type. The side menus always animate; for RoomClosePvP
 * no scroll menu is used. Otherwise `moving` is set until the scroll menu's position tween
 * finishes, and show or hide requests made meanwhile are dropped. After moving out, the next
 * screen is chosen from BackButtonManager's card-mode and profile switches. Unsubscribe detaches
 * every handler the constructor and child controllers attached.
 */
using UnityEngine;

public class RoomSelectionMenuController : AnimatedController
{
	#region MODEL-VIEW
    private RoomSelectionMenuVP VP;
    private RoomSelectionMenuModel Data;

    private LeftTopRSController leftTopController;
    private BottomRSController bottomController;
    private MoneyRSController moneyController;

    private Select3Cushion1v1Controller select3Cushion1V1Controller;
    private Select8Ball1v1Controller select8BallController;
    private RSScrollMenuController selectRaceController;
    private RSScrollMenuController currSelectionController;
	#endregion
	
    private RoomSelectionType roomType;

    private EnterType enterType;
    private ExitType exitType;

    private bool moving;

    private LobbyMenuController[] movingMenus = new LobbyMenuController[3];
    private RSScrollMenuController[] selectRoomMenus = new RSScrollMenuController[3];

    #region STARTUP
    public RoomSelectionMenuController(RoomSelectionMenuVP vp)
    {
        ReferenceManager.OpenRoomSelectionMenu += ShowView;
        ReferenceManager.CloseRoomSelectionMenu += HideView;

        VP = vp;
        VP.LeftTopRSVP.BackButton.Clicked += MonoSingleton<BackButtonManager>.Instant.CloseLatestUI;

        leftTopController = new LeftTopRSController(VP.LeftTopRSVP);
        bottomController = new BottomRSController(VP.BottomRSVP);
        moneyController = new MoneyRSController(VP.MoneyRSVP);

        movingMenus = new LobbyMenuController[] {
            leftTopController,
            bottomController,
            moneyController
        };

        select3Cushion1V1Controller = new Select3Cushion1v1Controller(VP.Select3Cushion1V1VP);
        select8BallController = new Select8Ball1v1Controller(VP.Select8Ball1V1VP);

        selectRoomMenus = new RSScrollMenuController[] {
            select3Cushion1V1Controller,
            select8BallController,
		};
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenRoomSelectionMenu -= ShowView;
        ReferenceManager.CloseRoomSelectionMenu -= HideView;

        foreach (LobbyMenuController a in movingMenus)
            a.Unsubscribe();

        foreach (ScrollMenuController a in selectRoomMenus)
            a.Unsubscribe();

        // The guard covers teardown, when the back-button manager may already be gone.
        if (MonoSingleton<BackButtonManager>.Verify())
            MonoSingleton<BackButtonManager>.Instant.ActiveRoomSelectionMenu = false;
    }
    #endregion

    #region 外部接続
    public RoomSelectionType GetRoomType{
    	get { return roomType; }
    }

    public EnterType GetEnterType{
    	get { return enterType; }
    }
    #endregion

    #region API
    /// <summary>
    /// Dropped while an animation runs. The type is also kept on BackButtonManager as roomTemp
    /// before the view opens.
    /// </summary>
    private void ShowView(RoomSelectionType type, EnterType entertype)
    {
        if (moving)
            return;

        MonoSingleton<BackButtonManager>.Instant.roomTemp = type;
        
        roomType = type;
        enterType = entertype;

        MonoSingleton<BackButtonManager>.Instant.ActiveRoomSelectionMenu = true;
        ShowView();
    }

    public override void ShowView()
    {
        VP.Show();
        VP.RaceModeNotifcation.SetActive(false);

        // For RoomClosePvP the previous scroll menu stays selected, but both animation methods
        // return before touching it. An unknown type raises a debug popup and continues with the
        // old selection.
        switch (roomType)
        {
            case RoomSelectionType.Room3Cushion:
                currSelectionController = select3Cushion1V1Controller;
                break;
            case RoomSelectionType.Room8Ball:
                currSelectionController = select8BallController;
                break;
            case RoomSelectionType.RoomRace:
                currSelectionController = selectRaceController;
                break;
            case RoomSelectionType.RoomClosePvP:
                break;
            default:
                GeneralUtils.DebugPopup("Room Selection Menu: SelectionType Value Exception");
                break;
        }
		
        base.ShowView();
    }

    /// <summary>
    /// Only acts when the screen is open and not animating. The stored exitType is what
    /// AfterMoveOut reads to choose the next screen.
    /// </summary>
    private void HideView(ExitType type)
    {
        if (!IsActive)
            return;
        if (moving)
            return;

        exitType = type;
        MonoSingleton<BackButtonManager>.Instant.ActiveRoomSelectionMenu = false;
        HideView();
    }

    public override void HideView()
    {
        base.HideView();
    }
    #endregion

    #region DATA-UPDATING
    protected override void InitData()
    {
        UpdateRoomSelection();
    }
	#endregion

    #region ANIMATION
    protected override void MoveInAnimation()
    {
        foreach (LobbyMenuController a in movingMenus)
            a.ShowView();

        // RoomClosePvP shows only the side menus and never sets `moving`, so no finish callback is
        // needed.
        if (roomType == RoomSelectionType.RoomClosePvP)
            return;

        moving = true;

        currSelectionController.ShowView(enterType);

        // The final true registers the callback as one-shot in NGUI, so repeated shows do not
        // stack AfterMoveIn calls.
        EventDelegate.Add(currSelectionController.RSScrollMenuVP.PositionAnimation.onFinished, AfterMoveIn, true);
    }

    protected override void MoveOutAnimation()
    {
        foreach (LobbyMenuController a in movingMenus)
            a.HideView();

        if (roomType == RoomSelectionType.RoomClosePvP)
            return;

        moving = true;

        currSelectionController.HideView();

        EventDelegate.Add(currSelectionController.RSScrollMenuVP.PositionAnimation.onFinished, AfterMoveOut, true);
        
    }

    /// <summary>
    /// Clears the lock taken in MoveInAnimation and re-enables input through PopupManager.
    /// </summary>
    protected virtual void AfterMoveIn()
    {
        moving = false;
        MonoSingleton<PopupManager>.Instant.AllowInput();
    }

    /// <summary>
    /// When both switches are INACTIVE, only ExitType.MainLobby opens the main lobby; other exit
    /// types open nothing here. Otherwise, card mode INFO_TO_CHAR or EQUIP_TO_DAILY opens the
    /// character or shop menu, marks RETURN_ROOM_SELECT and returns. Failing that,
    /// RoomSelectionToMyProfile opens the profile and flips to MyProfileToRoomSelection, and any
    /// other value goes to the main lobby.
    /// </summary>
    protected virtual void AfterMoveOut()
    {
        moving = false;
        VP.Hide();
        if ((int)MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == (int)BackButtonManager.CardModeMenu.INACTIVE
            && (int)MonoSingleton<BackButtonManager>.Instant.MyProfileSwich == (int)BackButtonManager.MyProfileMenu.INACTIVE)
        {
            if (exitType == ExitType.MainLobby)
                ReferenceManager.ShowMainLobbyMenu();
        }
        else
        {
            switch (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch)
            {
                case BackButtonManager.CardModeMenu.INFO_TO_CHAR:
                    MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT;
                    ReferenceManager.ShowMyCharacterMenu();
                    return;
                case BackButtonManager.CardModeMenu.EQUIP_TO_DAILY:
                    MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT;
                    ReferenceManager.ShowShopMenu();
                    return;
            }

            switch (MonoSingleton<BackButtonManager>.Instant.MyProfileSwich)
            {
                case BackButtonManager.MyProfileMenu.RoomSelectionToMyProfile:
                    ReferenceManager.ShowMyProfileMenu();
                    MonoSingleton<BackButtonManager>.Instant.MyProfileSwich = BackButtonManager.MyProfileMenu.MyProfileToRoomSelection;
                    break;
                default:
                    ReferenceManager.ShowMainLobbyMenu();
                    break;
            }
        }
        
    }
    #endregion

    /// <summary>
    /// Requests the stage list once and arms the view's timer, which repeats the request every few
    /// seconds while updatePlayerCount stays true.
    /// </summary>
    private void UpdateRoomSelection()
    {
        VP.updatePlayerCount = true;
        VP.timer = 0f;

        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_stage_list();
    }
}
