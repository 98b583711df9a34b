/*
 * Defines the friend scroll-menu base, whose HideView also hides its view. Also defines the
 * 3-cushion table list, which fills GameTableList from the 3-cushion tables and skips all-in ones,
 * before the base Init runs.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class FriendScrollMenuController : ScrollMenuController
{
    public FriendScrollMenuController(ScrollMenuVP VP) : base(VP) { }

    public override void HideView()
    {
        ScrollMenuVP.Hide();
        base.HideView();
    }

    protected override void Init()
    {
        base.Init();
    }
}

public sealed class Select3Cushion1v1FriendController : FriendScrollMenuController
{
    public Select3Cushion1v1FriendVP VP;

    public Select3Cushion1v1FriendController(Select3Cushion1v1FriendVP vp) : base(vp)
    {
        VP = vp;

        // Init runs inside the constructor, after VP is assigned.
        Init();
    }

    protected override void Init()
    {
        int gameRoomCount = PAM.Instant.GetFriendGameRoomUnlockCount();

        int count = 0;

        GameTableList = new List<BS_GAMETABLE>();

        for (int i = 0; i < TableUtil.GameTable3Cushions.Count; i++)
        {
            BS_GAMETABLE gameTable = TableUtil.GameTable3Cushions[i];
            if (gameTable.game_RoomPrizeRule == BS_DATA.EGAME_ROOM_PRIZERULE.EGAME_ROOM_PRIZE_RULE_ALLIN)
                continue;

            GameTableList.Add(gameTable);
            count++;

            // Example: with an unlock count of 2 and tables A (all-in), B, C, D, the list becomes
            // B, C. Because the check follows the Add, a count of 0 still keeps one table.
            if (count >= gameRoomCount)
                break;
        }

        base.Init();
    }
}
