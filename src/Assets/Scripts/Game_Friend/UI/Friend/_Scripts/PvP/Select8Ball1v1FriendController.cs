/*
 * Builds the 8-ball table list for friend matches in the same way as the 3-cushion list. All-in
 * tables are skipped, and filling stops once the unlocked friend room count is reached; then the
 * base Init uses GameTableList.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public sealed class Select8Ball1v1FriendController : FriendScrollMenuController
{
    public Select8Ball1v1FriendVP VP;

    public Select8Ball1v1FriendController(Select8Ball1v1FriendVP vp) : base(vp)
    {
        VP = vp;

        Init();
    }

    protected override void Init()
    {
        int gameRoomCount = PAM.Instant.GetFriendGameRoomUnlockCount();

        int count = 0;

        GameTableList = new List<BS_GAMETABLE>();

        for (int i = 0; i < TableUtil.GameTable8Ball.Count; i++)
        {
            BS_GAMETABLE gameTable = TableUtil.GameTable8Ball[i];
            if (gameTable.game_RoomPrizeRule == BS_DATA.EGAME_ROOM_PRIZERULE.EGAME_ROOM_PRIZE_RULE_ALLIN)
                continue;

            GameTableList.Add(gameTable);
            count++;

            // The check comes after the Add, so at least one table is kept whenever a non-all-in
            // table exists.
            if (count >= gameRoomCount)
                break;
        }

        base.Init();
    }
}
