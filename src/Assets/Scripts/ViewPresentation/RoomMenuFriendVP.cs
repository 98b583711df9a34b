/*
 * Shows a game table as a smaller room card in the friend menu. When clicked, it sends a match
 * invite for that table to the friend held in FriendMenu, then closes the latest UI.
 */
using UnityEngine;
using LordeTec;

public class RoomMenuFriendVP : RoomMenuVP
{
    private const float FriendRoomSelectScale = 0.65f;

    public override void Set(BS_GAMETABLE gametable)
    {
        GameTable = gametable;
        // GameTable is assigned before the all-in check because the check reads it; the card is
        // hidden when RoomUtils.IsAllIn returns true for the table.
        gameObject.SetActive(!RoomUtils.IsAllIn(GameTable));
        transform.localScale = new Vector3(FriendRoomSelectScale, FriendRoomSelectScale, 0);
        base.Set(gametable);
        FrontFaceButton.Clicked += OnClickFriendRoom;
    }
    
    private void OnClickFriendRoom()
    {
        // The clicked button's ID is read as the game table index; a failed entrance-fee check
        // returns before anything is logged or sent.
        if (RoomUtils.IsEntranceFeeCheckFail(TableUtil.gameTable((int)UIButtonX.current.ID)) == true)
        {
            return;
        }

        FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_VS_Mode.ToString(), UIButtonX.current.ID.ToString());
        FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_VS_Mode.ToString(), UIButtonX.current.ID.ToString());

        UIModelManager.FriendMenu.SentBattleStage = (int)UIButtonX.current.ID;
        // The stage is stored on FriendMenu and also sent with the invite to the friend serial
        // held there.
        NetworkSession.Instant.On_rq_pvp_invite(UIModelManager.FriendMenu.ChanllengeFriendUserSerial, UIModelManager.FriendMenu.SentBattleStage, 0);

        BackButtonManager.Instant.CloseLatestUI();
    }
}
