/*
 * Drives the tournament matchmaking screens: a loading panel that shows how many players are
 * queued, and a seven-slot bracket panel. Each panel slides in or out with a TweenPosition. Awake
 * reads the child widgets of each bracket template into matchTournaments in bracket order.
 * LoadTournamentInfo fills those widgets from NetData.Instant.TournamentInfo, using the same index
 * for each slot. Update runs a per-slot countdown, and that countdown starts the game once the
 * player's own slot reaches zero. The movingOut flag is shared between entering and exiting, so
 * the back buttons are ignored while a slide is still running.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class MatchingTournamentUI : MonoBehaviour
{
	public GameObject MatchingTournament;
	
	public GameObject LoadingScreen;
	public GameObject LoadingBalls;
	public UITexture LoadingScreenRoomLogo;
	public TweenAlpha LoadingScreenRoomLogoFadeAnimation;
	public UITexture LoadingScreenTrophy;
	public TweenAlpha LoadingScreenTrophyFadeAnimation;
	
	[Header("MatchTemplates")]
	public GameObject Normal1;
	public GameObject Normal2;
	public GameObject Normal3;
	public GameObject Normal4;
	public GameObject SemiTop;
	public GameObject SemiBot;
	public GameObject Finals;

	public UILabel PrizeMoneyLabel;
	public UITexture Trophy;
	public UITexture RoomLogo;

	[Header("Buttons")]
	public UIButton LoadingBackButton;
	public UIButton TournamentBackButton;

	[HideInInspector]
	public bool WonTournament;
	GameObject[] matches;

	/// <summary>
	/// Holds one entry per bracket template, in the order of matches. PopulateInfo,
	/// NextGameCountdown and FoundMatchingTournament index it by bracket slot.
	/// </summary>
	private readonly List<MatchTournament> matchTournaments = new List<MatchTournament>();
	/// <summary>
	/// Each slot's remaining countdown in seconds. A slot counts down only while its flag in
	/// countdownActive is set.
	/// </summary>
	private readonly float[] countdownTimes = new float[7];
	private readonly bool[] countdownActive = new bool[7];
	private const float CountdownTime = 4f; //in seconds
	/// <summary>
	/// Index of the highest bracket slot that holds the local player. It stays -1 until
	/// LoadTournamentInfo finds the player in the bracket.
	/// </summary>
	private int myRoomNumber = -1;
	private const int NormalMatch = 4; //last normal match number
	private const int FinalMatch = 7; //final match number

	/// <summary>
	/// Taken from each panel's TweenPosition.from in Start. The same position is the start point
	/// when a panel slides in and the end point when it slides out.
	/// </summary>
	Vector3 loadingScreenOutsidePos;
	Vector3 tournamentOutSidePos;
	Transform[] loadingBalls;

	/// <summary>
	/// True while a panel is sliding. ExitTournamentMatch returns at once while it is set, which
	/// turns a second click into a no-op.
	/// </summary>
	bool movingOut = false;
	public bool isActive = false;

	void Awake()
	{
		matches = new GameObject[] { Normal1, Normal2, Normal3, Normal4,
			SemiTop, SemiBot, Finals };

		// This must run in Awake so the widget lists exist before any public method fills them in.
		PopulateMatches();
	}

	/// <summary>
	/// Looks up each template's widgets by child path. A wrong path makes FindChild return null,
	/// and the following .gameObject or GetComponent call then fails.
	/// </summary>
	void PopulateMatches()
	{
		foreach (GameObject match in matches)
		{
			MatchTournament matchTournament = new MatchTournament();

			Transform _child = match.transform;

			matchTournament.WhiteBG = _child.FindChild("BackgroundObjects/whiteBG").gameObject;
			matchTournament.VS = _child.FindChild("VS").gameObject;
			matchTournament.BackgroundLabel = _child.FindChild("backgroundLabel").GetComponent<UILabel>();
			
			matchTournament.Left_UserPortrait = _child.FindChild("Left_userPortrait").GetComponent<UITexture>();
			matchTournament.LeftMedal = _child.FindChild("Left_userPortrait/winnerMedal").gameObject;
			matchTournament.LeftLoseBG = _child.FindChild("Left_userPortrait/loseBG").gameObject;
			matchTournament.LeftUserLvLBG = _child.FindChild("Left_userPortrait/userLvLBG").gameObject;
			matchTournament.myLeftBG = _child.FindChild("Left_userPortrait/myBG").gameObject;
			matchTournament.LeftUserLvLLabel = _child.FindChild("Left_userPortrait/userLvLBG/userLvLLabel").GetComponent<UILabel>();
			// Some templates have no username label. Those entries keep a null label, and
			// PopulateInfo checks for null before writing to it.
			if (_child.FindChild("Left_userPortrait/userNameLabel") != null)
			{
				matchTournament.LeftUsernameLabel = _child.FindChild("Left_userPortrait/userNameLabel").GetComponent<UILabel>();
			}

			matchTournament.Right_UserPortrait = _child.FindChild("Right_userPortrait").GetComponent<UITexture>();
			matchTournament.RightMedal = _child.FindChild("Right_userPortrait/winnerMedal").gameObject;
			matchTournament.RightLoseBG = _child.FindChild("Right_userPortrait/loseBG").gameObject;
			matchTournament.RightUserLvLBG = _child.FindChild("Right_userPortrait/userLvLBG").gameObject;
			matchTournament.myRightBG = _child.FindChild("Right_userPortrait/myBG").gameObject;
			matchTournament.RightUserLvLLabel = _child.FindChild("Right_userPortrait/userLvLBG/userLvLLabel").GetComponent<UILabel>();
			if (_child.FindChild("Right_userPortrait/userNameLabel") != null)
			{
				matchTournament.RightUsernameLabel = _child.FindChild("Right_userPortrait/userNameLabel").GetComponent<UILabel>();
			}

			this.matchTournaments.Add(matchTournament);
		}
	}

	void Start()
	{
		MatchingTournament.SetActive(false);
		LoadingScreen.SetActive(false);

		TweenPosition loadingScreenTweenPos = LoadingScreen.GetComponent<TweenPosition>();
		// The panels start hidden, and the tween's from value is read here as the off-screen
		// position.
		loadingScreenOutsidePos = loadingScreenTweenPos.from;

		loadingScreenTweenPos = MatchingTournament.GetComponent<TweenPosition>();
		tournamentOutSidePos = loadingScreenTweenPos.from;

		EventDelegate.Add(LoadingBackButton.onClick, ExitTournamentMatch);
		EventDelegate.Add(TournamentBackButton.onClick, ExitTournamentMatch);

		// GetComponentsInChildren also returns the container's own transform, first. Index 0 is
		// therefore skipped, and balls start at index 1.
		loadingBalls = LoadingBalls.GetComponentsInChildren<Transform>(true);
		foreach (Transform item in loadingBalls)
		{
			if (item != loadingBalls[0])
			{
				item.gameObject.SetActive(false);
			}
		}
	}

	void Update()
	{
		for (int i = 0; i < 7; i++)
		{
			if (countdownActive[i])
			{
				NextGameCountdown(i);
			}
		}
	}

	public void ReadyMatchingTournament()
	{
		isActive = true;

		LoadingScreen.SetActive(true);
		movingOut = true;

		TweenPosition loadingScreenTweenPos = LoadingScreen.GetComponent<TweenPosition>();
		TweenUtils.Set(loadingScreenTweenPos, loadingScreenOutsidePos, Vector3.zero, 0.3f, UITweener.Method.EaseIn);
		// The one-shot callback clears movingOut when the slide-in ends. Until then the back
		// buttons cannot start an exit.
		EventDelegate.Add(loadingScreenTweenPos.onFinished, delegate() 
		{ 
			movingOut = false;
		}, true);

		LoadingScreenRoomLogo.mainTexture = RoomUtils.RoomLogoTexture();
		LoadingScreenTrophy.mainTexture = RoomUtils.RoomTrophyTexture();

		FadeInRoomLogo();

		UpdateLoadingScreen();
	}

	/// <summary>
	/// Shows one ball per queued user and hides the rest, up to eight. For example, a count of 3
	/// turns on balls 1-3 and turns off balls 4-8. The count shifts by one because of the container
	/// at index 0.
	/// </summary>
	public void UpdateLoadingScreen()
	{
		int userQueue = NetData.Instant.GroupMatchUserCount;

		for (int i = 0; i < userQueue; i++)
		{
			if (!loadingBalls[i + 1].gameObject.activeSelf)
			{
				loadingBalls[i + 1].gameObject.SetActive(true);
			}
		}

		for (int i = userQueue; i < 8; i++)
		{
			if (loadingBalls[i + 1].gameObject.activeSelf)
			{
				loadingBalls[i + 1].gameObject.SetActive(false);
			}
		}
	}

	//Game Found!
	public void StartTournament()
	{
		isActive = true;

		// The bracket info is refreshed even when an early return follows, so a panel that is
		// already showing still gets current data.
		LoadTournamentInfo();

		if (UIControllerManager.Instant.Matching1V1VP.gameObject.activeSelf)
		{
			return;
		}

		if (MatchingTournament.activeSelf)
		{
			return;
		}

		// Countdowns are reset only when the bracket panel is first shown, not on repeated calls.
		for (int i = 0; i < 7; i++)
		{
			countdownTimes[i] = CountdownTime;
			countdownActive[i] = false;
		}

		MatchingTournament.SetActive(true);
		TweenPosition tournamentTweenPos = MatchingTournament.GetComponent<TweenPosition>();
		TweenUtils.Set(tournamentTweenPos, tournamentOutSidePos, Vector3.zero, 0.3f, UITweener.Method.EaseOut);

		// If the loading panel is still up, it fades its logos and slides away, and a one-shot
		// callback deactivates it after the slide.
		if (LoadingScreen.activeSelf)
		{
			tournamentTweenPos = LoadingScreen.GetComponent<TweenPosition>();
			FadeOutRoomLogo();
			TweenUtils.Set(tournamentTweenPos, Vector3.zero, loadingScreenOutsidePos, 0.3f, UITweener.Method.EaseOut);
			EventDelegate.Add(tournamentTweenPos.onFinished, delegate() { TurnOffLoadingScreen(); }, true);
		}
	}

	//next game countdown
	public void FoundMatchingTournament()
	{
		LoadTournamentInfo();

		// A value below 4, including -1, means first round. All four first-round slots count down
		// together. For a semifinal or the final, only the player's own slot counts down.
		if (myRoomNumber < 4)
		{
			//normal matches; start countdown on all boxes
			for (int i = 0; i < 4; i++)
			{
				matchTournaments[i].WhiteBG.SetActive(true);
				TournamentBackButton.gameObject.SetActive(false);
				LoadingBackButton.gameObject.SetActive(false);
				countdownActive[i] = true;
			}
		}
		else
		{
			matchTournaments[myRoomNumber].WhiteBG.SetActive(true);
			//no longer accessibe
			TournamentBackButton.gameObject.SetActive(false);
			LoadingBackButton.gameObject.SetActive(false);
			countdownActive[myRoomNumber] = true;
		}

	}

	public void LoadTournamentInfo()
	{
		RoomLogo.mainTexture = RoomUtils.RoomLogoTexture();
		Trophy.mainTexture = RoomUtils.RoomTrophyTexture();

		//look for my matchup
		for (int i = 6; i >= 0; i--)
		{
			if (NetData.Instant.isMySerialID(NetData.Instant.TournamentInfo[i].userSerial1) 
				|| NetData.Instant.isMySerialID(NetData.Instant.TournamentInfo[i].userSerial2))
			{
				myRoomNumber = i;
				break;
			}
		}

		PrizeMoneyLabel.text = GeneralUtils.MoneyLimitParse(
			TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_RoomPrizeGold);

		// In the final stage both back buttons are re-enabled.
		if (GeneralUtils.IsTournamentFinal())
		{
			TournamentBackButton.gameObject.SetActive(true);
			LoadingBackButton.gameObject.SetActive(true);
		}
		PopulateInfo();
	}

	public void ExitTournamentMatch()
	{
		//X2 click prevention
		if (movingOut)
		{
			return;
		}

		// Leaves the server queue first, then locks both buttons and slides out whichever panel is
		// visible. ResetObjects runs once that tween finishes.
		NetworkSession.Instant.On_rq_pvp_unregister();

		isActive = false;
		LoadingBackButton.enabled = false;
		TournamentBackButton.enabled = false;
		TweenPosition tween = null;
		movingOut = true;

		if (LoadingScreen.activeSelf)
		{
			tween = LoadingScreen.GetComponent<TweenPosition>();
			FadeOutRoomLogo();
			TweenUtils.Set(tween, Vector3.zero, loadingScreenOutsidePos, 0.3f, UITweener.Method.EaseOut);
		}
		else if (MatchingTournament.activeSelf)
		{
			tween = MatchingTournament.GetComponent<TweenPosition>();
			TweenUtils.Set(tween, Vector3.zero, tournamentOutSidePos, 0.3f, UITweener.Method.EaseOut);
		}

		// Input stays blocked for the duration of the exit slide.
		PopupManager.Instant.BlockInput();
		EventDelegate.Add(tween.onFinished, delegate() { ResetObjects(); }, true);
	}

	void TurnOffLoadingScreen()
	{
		if (LoadingScreen.activeSelf)
		{
			LoadingScreen.SetActive(false);
		}
	}

	private void PopulateInfo()
	{
		TournamentInfo[] info = NetData.Instant.TournamentInfo;

		for (int i = 0; i < info.Length; i++)
		{
			// Status 0 clears a slot back to an empty box. The portraits get the default picture,
			// the labels are blanked, VS is hidden and only the round name is shown.
			if (info[i].matchStatus == 0)
			{
				matchTournaments[i].myLeftBG.SetActive(false);
				matchTournaments[i].myRightBG.SetActive(false);
				matchTournaments[i].LeftLoseBG.SetActive(false);
				matchTournaments[i].RightLoseBG.SetActive(false);
				matchTournaments[i].LeftMedal.SetActive(false);
				matchTournaments[i].RightMedal.SetActive(false);

				matchTournaments[i].LeftUserLvLBG.SetActive(false);
				matchTournaments[i].LeftUserLvLBG.GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(info[i].grade1);

				matchTournaments[i].LeftUserLvLLabel.text = string.Empty;
				matchTournaments[i].Left_UserPortrait.mainTexture = NetData.Instant.defaultProfile;
				
				if (matchTournaments[i].LeftUsernameLabel != null)
				{
					matchTournaments[i].LeftUsernameLabel.text = string.Empty;
				}


				matchTournaments[i].RightUserLvLBG.SetActive(false);
				matchTournaments[i].RightUserLvLBG.GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(info[i].grade2);

				matchTournaments[i].RightUserLvLLabel.text = string.Empty;
				matchTournaments[i].Right_UserPortrait.mainTexture = NetData.Instant.defaultProfile;
				
				if (matchTournaments[i].RightUsernameLabel != null)
				{
					matchTournaments[i].RightUsernameLabel.text = string.Empty;
				}

				matchTournaments[i].VS.SetActive(false);
				matchTournaments[i].VS.GetComponent<TweenAlpha>().enabled = false;
				matchTournaments[i].VS.GetComponent<UISprite>().alpha = 0f;

				matchTournaments[i].BackgroundLabel.text = RoomName(i);
			}

			// For any non-zero status, each side that has a serial gets its level, grade sprite,
			// picture and name. The highlight is shown only on the local player's side.
			if (info[i].matchStatus != 0)
			{
				if (info[i].userSerial1 != 0)
				{
					matchTournaments[i].myLeftBG.SetActive(NetData.Instant.isMySerialID(info[i].userSerial1));
					matchTournaments[i].LeftUserLvLBG.SetActive(true);
					matchTournaments[i].LeftUserLvLBG.GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(info[i].grade1);
					matchTournaments[i].LeftUserLvLLabel.text = info[i].lvl1.ToString();
					NetData.Instant.DownloadPicture(info[i].profile1, matchTournaments[i].Left_UserPortrait);

					if (matchTournaments[i].LeftUsernameLabel != null)
					{
						matchTournaments[i].LeftUsernameLabel.text = info[i].nickname1;
					}
				}

				if (info[i].userSerial2 != 0)
				{
					matchTournaments[i].myRightBG.SetActive(NetData.Instant.isMySerialID(info[i].userSerial2));
					matchTournaments[i].RightUserLvLBG.SetActive(true);
					matchTournaments[i].RightUserLvLBG.GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(info[i].grade2);
					matchTournaments[i].RightUserLvLLabel.text = info[i].lvl2.ToString();
					
					NetData.Instant.DownloadPicture(info[i].profile2, matchTournaments[i].Right_UserPortrait);

					if (matchTournaments[i].RightUsernameLabel != null)
					{
						matchTournaments[i].RightUsernameLabel.text = info[i].nickname2;
					}
				}

				matchTournaments[i].VS.SetActive(true);
				matchTournaments[i].VS.GetComponent<TweenAlpha>().enabled = false;
				matchTournaments[i].VS.GetComponent<UISprite>().alpha = 1f;
			}


			// The checks below form one else-if chain, so a status of 1 or 2 never reaches the
			// winner branch. Under status 1, a label that matches neither case keeps its previous
			// text.
			if (info[i].matchStatus == 1)
			{
				if (info[i].userSerial1 != 0 && info[i].userSerial2 != 0 && myRoomNumber != i)
				{
					matchTournaments[i].BackgroundLabel.text = UIDefine.GameProgress;
				}
				else if (info[i].winnerSerial == 0)
				{
					matchTournaments[i].BackgroundLabel.text = UIDefine.GameWait;
				}
			}
			else if (info[i].matchStatus == 2)
			{
				matchTournaments[i].BackgroundLabel.text = UIDefine.GameProgress;
			}
			//DONE; there is WINNER!
			else if (info[i].matchStatus == 3 || info[i].winnerSerial != 0)
			{
				string winner = string.Empty;
				// The medal goes to the side whose serial equals winnerSerial, and the lose
				// background goes to the other side. If neither serial matches, the label shows
				// just the GameWon text.
				if (info[i].winnerSerial == info[i].userSerial1)
				{
					matchTournaments[i].LeftMedal.SetActive(true);
					matchTournaments[i].RightLoseBG.SetActive(true);
					winner = info[i].nickname1;
				}
				else if (info[i].winnerSerial == info[i].userSerial2)
				{
					matchTournaments[i].RightMedal.SetActive(true);
					matchTournaments[i].LeftLoseBG.SetActive(true);
					winner = info[i].nickname2;
				}
				matchTournaments[i].BackgroundLabel.text = winner + UIDefine.GameWon;
			}

		}
	}

	/// <summary>
	/// The label shows the time truncated to whole seconds. For example, 3.7 s shows as 3 and 0.4 s
	/// shows as 0. When time drops below zero in the player's own slot, the game starts. The same
	/// frame clears the flag, so the start happens only once.
	/// </summary>
	private void NextGameCountdown(int i)
	{
		countdownTimes[i] -= Time.deltaTime;
		matchTournaments[i].BackgroundLabel.text = ((int)countdownTimes[i]).ToString() + UIDefine.GameCountdown;

		if ((myRoomNumber >= 0) && (i == myRoomNumber) && (countdownTimes[myRoomNumber] < 0))
		{
			GeneralUtils.GameStart (false, false);
		}

		if (countdownTimes[i] < 0f)
		{
			countdownActive[i] = false;
			matchTournaments[i].BackgroundLabel.text = UIDefine.GameProgress;
		}
	}

	/// <summary>
	/// Both panels are hidden, the balls and buttons are restored and WonTournament is cleared.
	/// Then the room selection menu reopens for 8-ball, 3-cushion and 4-ball, and no menu opens for
	/// other modes. movingOut is cleared last, which re-arms the back buttons.
	/// </summary>
	void ResetObjects()
	{
		MatchingTournament.SetActive(false);
		LoadingScreen.SetActive(false);

		foreach (Transform item in loadingBalls)
		{
			if (item != loadingBalls[0])
			{
				item.gameObject.SetActive(false);
			}
		}

		LoadingBackButton.enabled = true;
		TournamentBackButton.enabled = true;
		WonTournament = false;

		if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
		{
			ReferenceManager.ShowRoomSelectionMenu(RoomSelectionType.RoomRace, EnterType.MatchingMenu);
		}
		else if ((GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion) ||
			(GlobalGameData.Instant.gameMode == GameMode.Mode4Ball))
		{
			ReferenceManager.ShowRoomSelectionMenu(RoomSelectionType.RoomRace, EnterType.MatchingMenu);
		}


		movingOut = false;
	}

	private void FadeInRoomLogo()
	{
		TweenUtils.Set(LoadingScreenRoomLogoFadeAnimation, 0f, 1f, 0.3f, UITweener.Method.Linear);
		TweenUtils.Set(LoadingScreenTrophyFadeAnimation, 0f, 1f, 0.3f, UITweener.Method.Linear);
	}

	/// <summary>
	/// The reverse of FadeInRoomLogo. It runs whenever the loading panel slides out.
	/// </summary>
	private void FadeOutRoomLogo()
	{
		TweenUtils.Set(LoadingScreenRoomLogoFadeAnimation, 1f, 0f, 0.3f, UITweener.Method.EaseOut);
		TweenUtils.Set(LoadingScreenTrophyFadeAnimation, 1f, 0f, 0.3f, UITweener.Method.Linear);
	}

	/// <summary>
	/// Gives the round caption for an empty slot. Slots 0-3 get none, the semifinal slots 4 and 5
	/// share one localized text, slot 6 uses another, and any other index gets none.
	/// </summary>
	private string RoomName(int roomNumber)
	{
		if ((roomNumber >= 0) && (roomNumber <= 3))
		{
			return string.Empty;
		}
		else if ((roomNumber == 4) || (roomNumber == 5))
		{
			return Localization.Get("10800003");
		}
		else if (roomNumber == 6)
		{
			return Localization.Get("10800004");
		}
		else
		{
			return string.Empty;
		}
	}


}
