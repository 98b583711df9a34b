/*
 * Acts as a scene-wide singleton that holds room artwork and turns a room selection into a
 * matchmaking request. Start collects the inspector textures into a name-keyed dictionary and four
 * per-mode arrays. EnterMatch and EnterFriendMatch check the chosen game table, register with the
 * server or stop, record the room with RoomUtils.SetGameInfo, and then open the matching UI for
 * the current match type.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;


public class MenuSelectRoom : MonoBehaviour
{
	public GameObject roomTemplate;

	public GameObject _8Ball1V1;
	public GameObject _8BallTournament;
	public GameObject _3Cushion1V1;
	public GameObject _3CushionTournament;
	public GameObject _8BallFriendMatch;
	public GameObject _3CushionFriendMatch;

	[Header("RoomTextures")]
	public Texture2D Room1;
	public Texture2D Room2;
	public Texture2D Room3;
	public Texture2D Room4;
	public Texture2D Room5;
	public Texture2D Room6;
	public Texture2D Room7;
	public Texture2D Room8;
	public Texture2D Room9;
	public Texture2D Room10;

	[Header("8BallLogoTextures")]
	public Texture2D Room1Logo;
	public Texture2D Room2Logo;
	public Texture2D Room3Logo;
	public Texture2D Room4Logo;
	public Texture2D Room5Logo;
	public Texture2D Room6Logo;
	public Texture2D Room7Logo;
	public Texture2D Room8Logo;
	public Texture2D Room10Logo;

	[Header("8BallTrophyTextures")]
	public Texture2D Trophy1;
	public Texture2D Trophy2;
	public Texture2D Trophy3;
	public Texture2D Trophy4;

	[Header("3CushionLogoTextures")]
	public Texture2D Room1Logo_3Cushion;
	public Texture2D Room2Logo_3Cushion;
	public Texture2D Room3Logo_3Cushion;
	public Texture2D Room4Logo_3Cushion;
	public Texture2D Room5Logo_3Cushion;
	public Texture2D Room6Logo_3Cushion;
	public Texture2D Room7Logo_3Cushion;
	public Texture2D Room8Logo_3Cushion;
	public Texture2D Room10Logo_3Cushion;

	[Header("3CushionTrophyTextures")]
	public Texture2D Trophy1_3Cushion;
	public Texture2D Trophy2_3Cushion;
	public Texture2D Trophy3_3Cushion;
	public Texture2D Trophy4_3Cushion;

	Texture2D[] roomTextures;
	[HideInInspector]
	public Texture2D[] _8BallLogoTextures;
	[HideInInspector]
	public Texture2D[] _8BallTrophyTextures;
	[HideInInspector]
	public Texture2D[] _3CushionLogoTextures;
	[HideInInspector]
	public Texture2D[] _3CushionTrophyTextures;
	/// <summary>
	/// Keyed by texture name. When two textures share a name, the first one added wins.
	/// </summary>
	public readonly Dictionary<string, Texture2D> RoomTexture = new Dictionary<string, Texture2D>();

	private BS_GAMETABLE gameTable;
	private BS_GAMETABLE[] gameTables;

	/// <summary>
	/// Set in Awake. Instant therefore returns null before this component has awoken and holds the
	/// most recently awoken instance.
	/// </summary>
	static MenuSelectRoom _Instant = null;
	public static MenuSelectRoom Instant
	{
		get
		{
			return _Instant;
		}
	}

	void Awake()
	{
		_Instant = this;
	}

	void Start()
	{
		roomTextures = new Texture2D[] { Room1, Room2, Room3,
			Room4, Room5, Room6, Room7, Room8, Room9, Room10 };

		foreach (Texture2D texture in roomTextures)
		{
			// This check keeps a repeated texture name from throwing on Add.
			if (!RoomTexture.ContainsKey(texture.name))
			{
				RoomTexture.Add(texture.name, texture);
			}
		}
		
		// These arrays are built in Start, so readers see null until Start has run. There is no
		// Room9 logo, so position 8 holds the Room10 logo.
		_8BallLogoTextures = new Texture2D[] { Room1Logo, Room2Logo, Room3Logo,
			Room4Logo, Room5Logo, Room6Logo, Room7Logo, Room8Logo, Room10Logo };
		
		_8BallTrophyTextures = new Texture2D[] { Trophy1, Trophy2, Trophy3, Trophy4 };

		_3CushionLogoTextures = new Texture2D[] { Room1Logo_3Cushion, Room2Logo_3Cushion, Room3Logo_3Cushion,
			Room4Logo_3Cushion, Room5Logo_3Cushion, Room6Logo_3Cushion, Room7Logo_3Cushion, Room8Logo_3Cushion,
			Room10Logo_3Cushion };

		_3CushionTrophyTextures = new Texture2D[] { Trophy1_3Cushion, Trophy2_3Cushion, Trophy3_3Cushion, Trophy4_3Cushion };

	}

	public void EnterMatch(BS_GAMETABLE gametable)
	{
		if (gametable == null)
		{
			PopupManager.Instant.AddMsgBoxOk(null, Localization.Get("12600009"), GeneralUtils.OK, false, true);
			return;
		}

		int roomNumber = gametable.index;

		// A service-type room only shows a toast and never registers. A geo-match room registers
		// without the entrance fee check. Any other room must pass the fee check first.
		if (gametable.game_ServiceType)
		{
			PopupManager.Instant.AddToastMsg(null, UIDefine.TestLockString);
			return;
		}
		else if (gametable.game_GeoMatch)
		{
			NetworkSession.Instant.On_rq_pvp_register_geomatch(roomNumber);
		}
		else
		{
			if (RoomUtils.IsEntranceFeeCheckFail(gametable))
			{
				return;
			}

			NetworkSession.Instant.On_rq_pvp_register(roomNumber);
		}
		
		ReferenceManager.HideMainLobbyMenu();
		ReferenceManager.HideRoomSelectionMenu(ExitType.MainLobby);

		// The switch below reads the match type and game mode only after SetGameInfo has been
		// called for this room.
		RoomUtils.SetGameInfo(roomNumber);

		switch (GlobalGameData.Instant.matchType)
		{
			case MatchType.OneVSOne:
			case MatchType.AllIn:
				UIControllerManager.Instant.Matching1v1Controller.EnterMatching1v1();
				break;
			default:
				// 3-cushion and 4-ball open the race matching panel. 8-ball and other modes open
				// nothing here.
				switch (GlobalGameData.Instant.gameMode)
				{
					case GameMode.Mode3Cushion:
					case GameMode.Mode4Ball:
						MatchingRaceUI.Instant.ReadyMatchingTournament();
						break;
					case GameMode.Mode8Ball:
					default:
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Works like EnterMatch but takes a room number. It has no geo-match path, and it closes every
	/// active back-button entry instead of hiding the lobby and room menus. It starts matching only
	/// for one-vs-one and all-in.
	/// </summary>
	public void EnterFriendMatch(int roomNumber)
	{
		BS_GAMETABLE gametable = TableUtil.gameTable(roomNumber);
	
		if (gametable == null)
		{
			PopupManager.Instant.AddMsgBoxOk(null, Localization.Get("12600009"), GeneralUtils.OK, false, true);
			return;
		}

		if (gametable.game_ServiceType)
		{
			PopupManager.Instant.AddToastMsg(null, UIDefine.TestLockString);
			return;
		}
		else
		{
			if (RoomUtils.IsEntranceFeeCheckFail(gametable))
			{
				return;
			}
		}

		BackButtonManager.Instant.CloseAllActive();

		RoomUtils.SetGameInfo(roomNumber);

		if ((GlobalGameData.Instant.matchType == MatchType.OneVSOne)
			|| (GlobalGameData.Instant.matchType == MatchType.AllIn))
		{
			UIControllerManager.Instant.Matching1v1Controller.EnterMatching1v1();
		}
    }
}
