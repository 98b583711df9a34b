/*
 * Static helpers that reset cached friend data and send friend-list requests to the server, with
 * Facebook ids sent in chunks of at most sendLimitCount.
 */
using UnityEngine;
using LordeTec;

public class FriendMenuModel 
{
	public static int sendLimitCount = 50;
	
    public long ChanllengeFriendUserSerial;
    public int SentBattleStage;

    /// <summary>
    /// If friends are already cached, later calls count as non-first and send only
    /// RQ_FACEBOOK_FRIEND_LIST_END(1). The first call sends the ids in numbered chunks and then
    /// LIST_END(0). KAppFriends is reset in both cases.
    /// </summary>
    public static void RequestKakaoFriendData()
    {
        if (NetData.Instant.KAppFriends != null && NetData.Instant.KAppFriends.kakaoID.Count > 0)
        {
            UIModelManager.FirstKakaoFriendDataRequest = false;
        }

        NetData.Instant.KAppFriends = new KakaoAppFriends();

        if (!UIModelManager.FirstKakaoFriendDataRequest)
        {
            NetworkSession.Instant.RQ_FACEBOOK_FRIEND_LIST_END(1);
            return;
        }

        string sender = string.Empty;
        int count = NetData.Instant.KAppFriendsRawData.userid.Count;
        KakaoAppFriendsRawData Userinfo = NetData.Instant.KAppFriendsRawData;
           
        // With 120 ids, chunks 0 and 1 carry ids 0–49 and 50–99, and chunk 2 carries 100–119. With
        // exactly 100 ids, chunk 2 is sent empty. Chunks after the first are built on a leading
        // comma. Exactly 50 ids take the single-chunk branch below.
        if(count > sendLimitCount)
        {
			int div = count / sendLimitCount;
			for(int i = 0; i < div; i++)
			{
				for(int j = i * sendLimitCount; j < (i + 1) * sendLimitCount; j++)
				{
					sender += Userinfo.userid[j] + ",";
				}
				sender = sender.TrimEnd(',');
				NetworkSession.Instant.RQ_FACEBOOK_FRIEND_LIST(i, sender);
				sender = ",";
			}
			sender = ",";
			for(int j = div * sendLimitCount; j < count; j++)
			{
				sender += Userinfo.userid[j] + ",";
			}
			sender = sender.TrimEnd(',');
			NetworkSession.Instant.RQ_FACEBOOK_FRIEND_LIST(div, sender);
        }
        else if(count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                sender += Userinfo.userid[i] + ",";
            }
            sender = sender.TrimEnd(',');
            NetworkSession.Instant.RQ_FACEBOOK_FRIEND_LIST(0, sender);
        }
        else
        {
            // With no ids, an empty chunk 0 is still sent before the end request.
            sender = string.Empty;
            NetworkSession.Instant.RQ_FACEBOOK_FRIEND_LIST(0, sender);
        }
        
        NetworkSession.Instant.RQ_FACEBOOK_FRIEND_LIST_END((short)0);
    }

    public static void RequestGameFriendData()
    {
        NetData.Instant.GameFriends = new GameFriends();
        NetworkSession.Instant.On_rq_friend_list();
    }
}
