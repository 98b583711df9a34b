/*
 * One row of the prematch ranking list. Set fills the row from a ClubPrematchData: ranks up to 3
 * show a trophy sprite in place of the number, and ranks up to 32 show a replay button when PAM
 * allows prematch replays. Tapping the card opens the profile popup, whose ID is the row's user
 * serial, and the replay button requests that user's clip.
 */
using UnityEngine;
using LordeTec;

public class ClubPrematchCardVP : ViewPresentation
{
	public UISprite TrophySprite;
	public UITexture ProfileImage;
	public UISprite ProfileBorder;
	public UILabel RankingNum;
	public UILabel ClubName;
	public UILabel ClubLevel;
	public UILabel UserName;
	public UILabel LapTime;
	
	public UIButton ReplayButton;
	
	public long userSerial;
	public int clubSerial;
	/// <summary>
	/// Recomputed on every Set call from the row's rank.
	/// </summary>
	bool isTop3;
	public int rank;
	
	bool isActivePrematchReplay;
	
	void Start()
	{
		// The replay flag is read only once; a Set call made before Start runs sees its default
		// false and hides the replay button.
		transform.GetComponent<UIButtonX>().Clicked += ReferenceManager.ShowProfilePopup;
		isActivePrematchReplay = PAM.Instant.isActivePrematchReplay();
	}
	
	public void Set(ClubPrematchData data)
	{
		// Any rank of 3 or less counts, so rank 2 uses the sprite "trophy_2".
		if(data.prematchRank <= 3)
			isTop3 = true;
		else
			isTop3 = false;
		
		if(isTop3)
		{
			TrophySprite.gameObject.SetActive(true);
			TrophySprite.spriteName = "trophy_" + data.prematchRank;
			RankingNum.gameObject.SetActive(false);
		}
		else
		{
			TrophySprite.gameObject.SetActive(false);
			RankingNum.gameObject.SetActive(true);
		}
		
		transform.GetComponent<UIButtonX>().ID 	= data.userSerial;
		userSerial 					= data.userSerial;
		clubSerial					= data.clubSerial;
		
		RankingNum.text 			= data.prematchRank.ToString();
		// The local user's own row uses the account's picture and border rather than the values in
		// data.
		if(MonoSingleton<NetData>.Instant.isMySerialID(data.userSerial))
		{
			MonoSingleton<NetData>.Instant.GetMyMainPicture(ProfileImage);
			GeneralUtils.BorderSetting(true, ProfileBorder, MonoSingleton<NetData>.Instant.AccountProfile.account.profileBorder);
		}
		else
		{
			MonoSingleton<NetData>.Instant.GetOtherPricture(ProfileImage, data.avatar, data.profileURL);
			GeneralUtils.BorderSetting(true, ProfileBorder, data.profileBorder);
		}
		ClubName.text 				= data.clubName;
		ClubLevel.text 				= data.clubLevel.ToString();
		UserName.text 				= data.userName;
		LapTime.text 				= GeneralUtils.ParseTimeDotHundred(data.lapTime);
		
		if(isActivePrematchReplay && data.prematchRank <= 32)
		{
			ReplayButton.gameObject.SetActive(true);
		}
		else
		{
			ReplayButton.gameObject.SetActive(false);
		}
	}
	
	public void OnClick_PrematchReplay()
	{
		if (GlobalGameData.Instant.b_ClubTournamentButtonBlock)
			return;
		
		GlobalGameData.Instant.b_ClubTournamentButtonBlock = true;
		// Clears tmMetaData before requesting the clip for this row's userSerial.
		MonoSingleton<NetData>.Instant.tmMetaData.Clear();
		MonoSingleton<NetworkSession>.Instant.On_rq_clubtm_pre_clip_show(userSerial);
	}
}
