/*
 * Drives a popup where the player picks between a 3-cushion and an 8-ball table list. It owns one
 * scroll-menu controller per game and keeps one of them current, along with its tab button. Every
 * show resets the popup to the 3-cushion tab. A tab click hides the current list and greys its
 * button, then shows the chosen list and turns its button blue. Separately, it listens for the
 * server's PvP invite result and turns it into a notification that starts with the partner's
 * nickname.
 */
using UnityEngine;
using LordeTec;

public class FriendAreaSelectPopupController : PopupController
{
    static FriendAreaSelectPopupVP VP;

    private Select3Cushion1v1FriendController select3Cushion1V1Controller;
    private Select8Ball1v1FriendController select8Ball1V1Controller;
    private ScrollMenuController currSelectionController;
    private UIButtonX currButton;

    /// <summary>
    /// The constructor replaces this with an array of both list controllers, and Unsubscribe walks
    /// it so each list drops its own subscriptions.
    /// </summary>
    private ScrollMenuController[] selectRoomMenus = new ScrollMenuController[2];
    private BS_GAMETABLE gameTable;
    private int roomType;

    private float time = 0.5f;
    private bool inAnimation;


    public FriendAreaSelectPopupController(PopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenFriendAreaSelectPopup += ShowView;
        ReferenceManager.FriendPvPInviteData += PvPInviteResult;

        // Kept in a static field, so all instances of this controller share the view from the most
        // recent construction.
        VP = (FriendAreaSelectPopupVP)popupVP;

        VP._8BallButton.Clicked += OnClickCategory;
        VP._3CushionButton.Clicked += OnClickCategory;

        select3Cushion1V1Controller = new Select3Cushion1v1FriendController(VP.Select3Cushion1V1FriendVP);
        select8Ball1V1Controller = new Select8Ball1v1FriendController(VP.Select8Ball1v1FriendVP);

        selectRoomMenus = new ScrollMenuController[] { select3Cushion1V1Controller, select8Ball1V1Controller };
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenFriendAreaSelectPopup -= ShowView;
        ReferenceManager.FriendPvPInviteData -= PvPInviteResult;

        foreach (ScrollMenuController smc in selectRoomMenus)
        {
            smc.Unsubscribe();
        }

        base.Unsubscribe();
    }

    public override void ShowView()
    {
        base.ShowView();

        // Runs after base.ShowView, so each opening starts on the 3-cushion tab whatever was
        // selected last time.
        DefaultState();
    }

    #region INIT

    private void DefaultState()
    {
        VP._8BallButton.normalSprite = "button_grey";
        VP._3CushionButton.normalSprite = "button_blue";

        VP._3CushionRoom.SetActive(false);
        VP._8BallRoom.SetActive(false);

        currButton = VP._3CushionButton;
        currSelectionController = select3Cushion1V1Controller;

        currSelectionController.ShowView();
    }

    #endregion

    #region CALLBACKS

    private void OnClickCategory()
	{
        if (inAnimation) return;

        currButton.normalSprite = "button_grey";
        currSelectionController.HideView();

        // UIButton.current tells which of the two tab buttons raised the click, since both share
        // this handler. Any other sender keeps the previous selection, which is then shown again.
        if (UIButton.current == VP._3CushionButton)
        {
            currButton = VP._3CushionButton;
            currSelectionController = select3Cushion1V1Controller;
        }
        else if (UIButton.current == VP._8BallButton)
        {
            currButton = VP._8BallButton;
            currSelectionController = select8Ball1V1Controller;
        }

        currSelectionController.ShowView();
        currButton.normalSprite = "button_blue";
    }

    private void PvPInviteResult(rs_pvp_invite Protocol)
    {
        long serial = Protocol.partnerSerial;
        int result = Protocol.result;

        string nickName = string.Empty;
        // The nickname is looked up first among game friends, then among app friends. Each lookup
        // uses the partner serial's index in a serial list to read a parallel nickname list. If
        // neither list holds the serial, the name stays empty.
        if (MonoSingleton<NetData>.Instant.GameFriends.userSerial.Contains(serial))
        {
            nickName = MonoSingleton<NetData>.Instant.GameFriends.nickName[MonoSingleton<NetData>.Instant.GameFriends.userSerial.IndexOf(serial)];
        }
        if (string.IsNullOrEmpty(nickName) && MonoSingleton<NetData>.Instant.KAppFriends.userSerial.Contains(serial))
        {
            nickName = MonoSingleton<NetData>.Instant.KAppFriends.nickName[MonoSingleton<NetData>.Instant.KAppFriends.userSerial.IndexOf(serial)];
        }

        // Result 0 shows nothing. Results 1 to 4 each append a localized message to the name, and
        // any other value shows the bare name.
        switch (result)
        {
            case 0:
                return;
            case 1:
                nickName += Localization.Get("22000415");
                break;
            case 2:
                nickName += Localization.Get("22000416");
                break;
            case 3:
                nickName += Localization.Get("12000304");
                break;
            case 4:
                nickName += Localization.Get("12000305");
                break;
        }

        FriendPopupMenu.Instant.OpenFriendMatchResultNotification(nickName);
    }

	#endregion
}
