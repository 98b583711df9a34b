/*
 * Holds boast menu data: the friend list copied from NetData by ReceivedKakaoFriendData, which
 * then raises KFriendDataReady, plus the chosen receiver, the winner-popup mode flag, and a per-ID
 * tick value in blockedTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoastMenuModel
{
    public delegate void _KFriendDataReady();
    public event _KFriendDataReady KFriendDataReady;
    
    public LordeTec.KakaoAppFriends KAppFriends { get; private set; }
    public FacebookPlatform.PostType Type { get; private set; }
    public string MetaTags { get; private set; }
    public long receiveID { get; set; }
    public bool IsWinnerPopup { get; set; }

    public Dictionary<long, long> blockedTime = new Dictionary<long, long>();

    public void ReceivedKakaoFriendData()
    {      
        KAppFriends = MonoSingleton<LordeTec.NetData>.Instant.KAppFriends; 
        if(KFriendDataReady != null)
        {
            KFriendDataReady();
        }                    
    }
}
