/*
 * Keeps a snapshot of the app friend list and relays friend data and send results to subscribers
 * through three events. ReceivedKakaoFriendData, SendPost and SendAllPost each refresh KAppFriends
 * from NetData.Instant before raising their event, and only if a handler is attached. The
 * constructor subscribes PresentData to ReferenceManager.FBFriendEndData, which copies three
 * present counters.
 */
using UnityEngine;
using LordeTec;

public class SendPostMenuModel
{
	public delegate void _KFriendDataReady();
	public event _KFriendDataReady KFriendDataReady;
    
	public delegate void _KFriendSendPost();
	public event _KFriendSendPost KFriendSendPost;
	
	public delegate void _KFriendSendAllPost();
	public event _KFriendSendAllPost KFriendSendAllPost;

	public KakaoAppFriends KAppFriends { get; private set; }
    
	public int sentPresentFBFriendCount; //보낸 총 친구 수
	public int sentTotalFBFriendCount;
	public int sentPresentValue;



	public SendPostMenuModel()
    { 
		ReferenceManager.FBFriendEndData += PresentData;
    }
	
	
	public void ReceivedKakaoFriendData()
	{
		KAppFriends = NetData.Instant.KAppFriends;
        if (KFriendDataReady != null)
        {
			KFriendDataReady();
        }		
	}




	public void SendPost()
	{
		KAppFriends = NetData.Instant.KAppFriends;
		if(KFriendSendPost != null)
			KFriendSendPost ();
	}

	public void SendAllPost()
	{
		KAppFriends = NetData.Instant.KAppFriends;
		if(KFriendSendAllPost != null)
			KFriendSendAllPost ();
	}
    
	public void UpdatePresentData(int updatedPresentSentFriendCount)
	{
		// Writes to the instance held by UIModelManager.SendPostMenu, which need not be this
		// object.
		UIModelManager.SendPostMenu.sentPresentFBFriendCount = updatedPresentSentFriendCount;
	}
    
	private void PresentData(rs_facebook_friend_list_end data)
	{ 
        sentPresentFBFriendCount = data.presentFacebookFriendCount;
        sentTotalFBFriendCount = data.maxDailyPresentCount;
        sentPresentValue = data.presentRewardValue;
	}
}
