/*
 * Holds the state and widget references for one tournament pairing: start and finish flags, a
 * win/loss value, and a left and a right player side.
 */
using UnityEngine;
using LordeTec;

public class MatchTournament{
	
	public bool MatchStart = false;
	public bool MatchFinish = false;
	public int WinLoss = 0;

	public GameObject WhiteBG;
	public GameObject VS;

	/// <summary>
	/// The left and right groups mirror each other, each with a portrait, medal, lose background,
	/// level widgets, a highlight object and a name label.
	/// </summary>
	public UILabel BackgroundLabel;

	public UITexture Left_UserPortrait;
	public GameObject LeftMedal;
	public GameObject LeftLoseBG;
	public GameObject LeftUserLvLBG;
	public GameObject myLeftBG;
	public UILabel LeftUserLvLLabel;
	public UILabel LeftUsernameLabel;


	public UITexture Right_UserPortrait;
	public GameObject RightMedal;
	public GameObject RightLoseBG;
	public GameObject RightUserLvLBG;
	public GameObject myRightBG;
	public UILabel RightUserLvLLabel;
	public UILabel RightUsernameLabel;
}
