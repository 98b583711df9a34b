/*
 * Turns the Escape key into a "close the topmost UI" action for the title, lobby and game scenes.
 * It also offers two coroutines that close every open lobby UI, one per frame, before the main
 * lobby menu is hidden. The popup and menu lists act as stacks whose last entry counts as the
 * topmost. This class only reads, indexes and hides through these lists; it never adds to them.
 * During the tutorial, the key instead opens or dismisses a quit confirmation.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One shared instance through MonoSingleton; Update polls the key every frame.
/// </summary>
public class BackButtonManager : MonoSingleton<BackButtonManager>
{
    public bool ActiveRoomSelectionMenu = false;
    public bool ActiveClubBattleMenu = false;
    public Controller PreviousMenu = null;
    public string ReturnMenuName = null;

    public enum MenuSwitch
    {
        Idle = 0
        , PartShop
        , CharacterShop
        , DailyShop
    }

    public enum ClubBattleMenu
    {
        NONE = 0
        , ClubBattleChoiceMenu
        , ClubTournamentMenu
        , ClubTournamentPage
        , ClubBattle
        , ClubRepresentMenu
        , ClubSeasonCampinonMenu
    }

    /// <summary>
    /// EVENT_NEW is pinned to 3, so EVENT_RETURN is 4 and no member has the value 2.
    /// </summary>
    public enum AttendanceMenu
    {
        NONE = 0
        , NORMAL
        , EVENT_NEW = 3
        , EVENT_RETURN
    }

    public enum CardModeMenu
    {
        NONE = 0
        , EQUIP_TO_DAILY
        , RETURN_EQUIP
        , INFO_TO_CHAR
        , INFO_TO_EQUIP
        , RETURN_ROOM_SELECT
        , DAILYSHOP_TO_LIBRARY
        , RETURN_DAILYSHOP
        , INFO_CHAR_LIBRARY
        , LIBRARY_CHAR_INFO
        , INACTIVE = NONE
    }
    public enum TrophyShop
    {
        NONE = 0
        , CUE
        , AVATAR
        , MESSAGE
        , PROFILE_TO_TROPHY
        , TROPHY_TO_PROFILE
    }

    public enum MyProfileMenu
    {
        NONE = 0
        , RoomSelectionToMyProfile
        , MyProfileToRoomSelection
        , INACTIVE = NONE
    }

    /// <summary>
    /// While true, the key skips GlobalPopups and, in the lobby, will not close the top of
    /// ActiveMenus.
    /// </summary>
    public bool ActiveClubTournamentBlock = false;

    /// <summary>
    /// Each list is closed from its last index, so the most recently added entry is treated as
    /// topmost.
    /// </summary>
    public BetterList<GenericPopup> GlobalPopups = new BetterList<GenericPopup>();
    public BetterList<Controller> ActivePopups = new BetterList<Controller>();
    public BetterList<Controller> ActiveMatchingMenus = new BetterList<Controller>();
    public BetterList<Controller> ActiveMenus = new BetterList<Controller>();

    public MenuSwitch PreviousMenuSwitch = MenuSwitch.Idle;
    public ClubBattleMenu ClubBattleMenuSwitch = ClubBattleMenu.NONE;
    public AttendanceMenu AttendanceMenuSwitch = AttendanceMenu.NONE;
    public CardModeMenu CardModeMenuSwitch = CardModeMenu.NONE;
    public TrophyShop TrophyShopSwitch = TrophyShop.NONE;
    public MyProfileMenu MyProfileSwich = MyProfileMenu.NONE;

    public RoomSelectionType roomTemp;

    /// <summary>
    /// The key does nothing while PopupManager reports input as blocked.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && MonoSingleton<PopupManager>.Instant.InputBlocked == false)
        {
            CloseLatestUI();
        }
    }

    /// <summary>
    /// Non-null only while the tutorial's quit confirmation is open, so a second press can dismiss
    /// it instead of opening another.
    /// </summary>
    GenericPopup exitPopup = null;
    void ExitPopup()
    {
        // Accept quits the application; decline runs CancelExitPopup, which drops the reference so
        // the next press opens a fresh popup.
        exitPopup = MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel
        (
            () => { Application.Quit(); }
            , CancelExitPopup
            , Localization.Get("22000221")
            , Localization.Get("22000222")
            , Localization.Get("22000223")
            , false
            , true
        );
        exitPopup.AcceptButton.normalSprite = "btn_common_red";
        exitPopup.DeclineButton.normalSprite = "btn_common_green";
    }

    void CancelExitPopup()
    {
        exitPopup = null;
    }

    /// <summary>
    /// Tutorial mode overrides everything else. After that, global popups come first, then
    /// whichever scene instance exists, checked in the order lobby, game, title.
    /// </summary>
    public void CloseLatestUI()
    {
        if(TutorialManager.IsTutorialMode)
        {
            if(exitPopup == null)
            {
                ExitPopup();
            }
            else
            {
                // Sends OnClick to the decline button so its own handler runs as if it had been
                // tapped.
                exitPopup.DeclineButton.SendMessage("OnClick");
                exitPopup = null;
            }
            return;
        }

        // When the tournament block is set, global popups are passed over and control goes to the
        // scene flow, even if popups are open.
        if(GlobalPopups.size > 0 && ActiveClubTournamentBlock == false)
        {
            GlobalPopups[GlobalPopups.size - 1].HideView();
        }
        else if(LobbyScene.Instant != null)
        {
            LobbySceneBackButtonFlow();
        }
        else if(LordeTec.GameScene.Instant != null)
        {
            GameSceneBackButtonFlow();
        }
        else if(TitleScene.Instant != null)
        {
            ExitPopup();
        }
    }

    /// <summary>
    /// True only when the race UI is active and its loading or tournament back button is both shown
    /// and enabled, so the key matches an on-screen button the player could press.
    /// </summary>
    private bool IsRaceBackButtonAvailable()
    {
        MatchingRaceUI raceUI = MatchingRaceUI.Instant;
        return (raceUI.isActive && raceUI.LoadingBackButton.gameObject.activeSelf && raceUI.LoadingBackButton.enabled)
            || (raceUI.isActive && raceUI.TournamentBackButton.gameObject.activeSelf && raceUI.TournamentBackButton.enabled);
    }

    /// <summary>
    /// Closes exactly one thing per press, in a fixed priority order. If nothing is open, the lobby
    /// exit popup is shown.
    /// </summary>
    private void LobbySceneBackButtonFlow()
    {
        if(ActivePopups.size > 0)
        {
            ActivePopups[ActivePopups.size - 1].HideView();
        }
        else if(FriendPopupMenu.Instant.ActivePopups.Count > 0)
        {
            FriendPopupMenu.Instant.HideView();
        }
        else if(UIControllerManager.Instant.Matching1v1Controller.isActive == true)
        {
            UIControllerManager.Instant.Matching1v1Controller.HideView();
        }
        else if(IsRaceBackButtonAvailable())
        {
            MatchingRaceUI.Instant.ExitTournamentMatch();
        }
        else if(ActiveMatchingMenus.size > 0)
        {
            ActiveMatchingMenus[ActiveMatchingMenus.size - 1].HideView();
        }
        else if (ActiveMenus.size > 0)
        {
            // This early return also skips the UIButton.current reset below.
            if (ActiveClubTournamentBlock == true) return;
            ActiveMenus[ActiveMenus.size - 1].HideView();
        }
        else if(ActiveRoomSelectionMenu == true)
        {
            ReferenceManager.HideRoomSelectionMenu(ExitType.MainLobby);
        }
        else if(ActiveClubBattleMenu == true)
        {
            ReferenceManager.HideClubBattleMenu();
        }
        else
        {
            ReferenceManager.ShowExitPopup();
        }

        UIButton.current = null;
    }

    /// <summary>
    /// Popups and menus come before the spin and chat overlays. Pause toggles only outside video
    /// replays, and only if a PauseUI exists.
    /// </summary>
    private void GameSceneBackButtonFlow()
    {
        if(ActivePopups.size > 0)
        {
            ActivePopups[ActivePopups.size - 1].HideView();
        }
        else if(ActiveMenus.size > 0)
        {
            ActiveMenus[ActiveMenus.size - 1].HideView();
        }
        else if(BallSpinUI.Instant != null && BallSpinUI.Instant.isActive())
        {
            BallSpinUI.Instant.Hide();
        }
        else if(InGameChatUI.Instant != null && InGameChatUI.Instant.isShow)
        {
            InGameChatUI.Instant.Hide();
        }
        else if(PauseUI.Instant != null && LordeTec.MatchHelper.isVideoReplay() == false)
        {
            PauseUI.Instant.ToggleShow();
        }
    }

    public bool EnterFriendMatch1v1 = false;
    public bool CloseMenuLoop1v1 = false;
    /// <summary>
    /// Sets both flags before starting the coroutine, because the loop only runs while
    /// CloseMenuLoop1v1 is true.
    /// </summary>
    public void CloseAllActive1v1()
    {
        EnterFriendMatch1v1 = true;
        CloseMenuLoop1v1 = true;
        StartCoroutine(CloseActiveMenus1v1());
    }

    /// <summary>
    /// Hides one UI per frame in lobby priority order, but skips ActiveMatchingMenus and ignores
    /// the tournament block. A branch stays chosen until its HideView clears the condition that
    /// selected it. Once nothing matches, the main lobby menu is hidden, the loop stops and
    /// MenusAllClosedReady is signalled.
    /// </summary>
    IEnumerator CloseActiveMenus1v1()
    {
        while(CloseMenuLoop1v1)
        {
            if(ActivePopups.size > 0)
            {
                ActivePopups[ActivePopups.size - 1].HideView();
            }
            else if(FriendPopupMenu.Instant.ActivePopups.Count > 0)
            {
                FriendPopupMenu.Instant.HideView();
            }
            else if(UIControllerManager.Instant.Matching1v1Controller.isActive == true)
            {
                UIControllerManager.Instant.Matching1v1Controller.HideView();
            }
            else if (IsRaceBackButtonAvailable())
            {
                MatchingRaceUI.Instant.ExitTournamentMatch();
            }
            else if (ActiveMenus.size > 0)
            {
                ActiveMenus[ActiveMenus.size - 1].HideView();
            }
            else if(ActiveRoomSelectionMenu == true)
            {
                ReferenceManager.HideRoomSelectionMenu(ExitType.MainLobby);
            }
            else if(ActiveClubBattleMenu == true)
            {
                ReferenceManager.HideClubBattleMenu();
            }
            else
            {
                ReferenceManager.HideMainLobbyMenu();
                CloseMenuLoop1v1 = false;

                ReferenceManager.MenusAllClosedReady();
            }

            yield return null;
        }

        yield return null;
    }

    public bool EnterFriendMatch = false;
    public bool CloseMenuLoop = false;
	public void CloseAllActive()
	{
        EnterFriendMatch = true;
        CloseMenuLoop = true;
        StartCoroutine(CloseActiveMenus());
    }

    /// <summary>
    /// Like CloseActiveMenus1v1, but without the 1v1 matching and race checks, and with no ready
    /// signal after the main lobby menu is hidden.
    /// </summary>
    IEnumerator CloseActiveMenus()
    {
        while(CloseMenuLoop)
        {
            if (ActivePopups.size > 0)
            {
                ActivePopups[ActivePopups.size - 1].HideView();
            }
            else if(FriendPopupMenu.Instant.ActivePopups.Count > 0)
            {
                FriendPopupMenu.Instant.HideView();
            }
            else if(ActiveMenus.size > 0)
            {
                ActiveMenus[ActiveMenus.size - 1].HideView();
            }
            else if(ActiveRoomSelectionMenu == true)
            {
                ReferenceManager.HideRoomSelectionMenu(ExitType.MainLobby);
            }
            else if(ActiveClubBattleMenu == true)
            {
                ReferenceManager.HideClubBattleMenu();
            }
            else
            {
                ReferenceManager.HideMainLobbyMenu();
                CloseMenuLoop = false;
            }

            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Clears only these three fields; the 1v1 flags, the menu switches and the lists keep their
    /// values.
    /// </summary>
    public void Reset()
    {
        PreviousMenu = null;
        EnterFriendMatch = false;
        ActiveRoomSelectionMenu = false;
    }
}
