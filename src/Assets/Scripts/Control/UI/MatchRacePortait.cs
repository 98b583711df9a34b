/*
 * Plain holder for one player portrait's widgets, filled by MatchingRaceUI.InitializePortraits.
 */
using UnityEngine;

public class MatchRacePortrait{

	public UITexture UserProfile;
	public GameObject MyBG;
	public UILabel UserLvLLabel;
	public UISprite UserLvLBG; 
	public UILabel UsernameLabel;
	public UISprite ProfileBorder;
}
