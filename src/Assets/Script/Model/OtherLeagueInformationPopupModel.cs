/*
 * Maps a league type to the first localization key of that league's information text; the
 * other-league popup controller adds each label's position to StartIndex. Any value outside the
 * three cases leaves StartIndex unchanged.
 */
using UnityEngine;

public class OtherLeagueInformationPopupModel {
	#region Enums
	public enum LeagueType
	{
		FRIEND,
		AREA,
		KAKAO
	}
	#endregion

	#region Variables
	private const int FriendLocIndex = 11200200;
	private const int AreaLocIndex = 11200300;
	private const int KakaoLocIndex = 11200400;

	public int StartIndex{ get; private set;}
	#endregion
	#region Function
	public void EnableOtherLeagueInfo(LeagueType leagueType)
	{
		switch (leagueType)
		{
		case LeagueType.FRIEND:
			StartIndex = FriendLocIndex;
			break;
		case LeagueType.AREA:
			StartIndex = AreaLocIndex;
			break;
		case LeagueType.KAKAO:
			StartIndex = KakaoLocIndex;
			break;
		}
	}
	#endregion
}
