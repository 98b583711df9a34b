/*
 * Decides whether to queue the single mission popup: true only for 1 to 3 plays with no wins, both
 * read at counter index 2.
 */
using LordeTec;

public class SendToSingleMissionPopupModel
{
	public SendToSingleMissionPopupModel()
	{
		
	}
	
	public bool SendToSingleMissionPopupQueued()
	{
		ProfileAccount account = NetData.Instant.AccountProfile.account;
		if(account.playCnt[2] <= 0)
		{
			return false;
		}
		
		if(account.winCnt[2] <= 0 && account.playCnt[2] <= 3)
		{
			return true;
		}
		
		return false;
	}
}
