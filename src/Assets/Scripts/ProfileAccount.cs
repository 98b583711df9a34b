/*
 * Holds a player's account data as plain properties; profileURL starts as an empty string rather
 * than null.
 */
using System.Collections.Generic;

public class ProfileAccount
{
	private string profileurl = string.Empty;
	public long serialID { get; set; }

	public long userID {
		get {
			// Derived on each read, never stored: serialID 5 gives userID 800000005.
			return serialID + 800000000L;
		}
	}

	public string charName { get; set; }

	public int adminLevel { get; set; }

	public int lv { get; set; }

	public int lvExp { get; set; }

	public int grade { get; set; }

	public long score { get; set; }

	public string nickName { get; set; }

	public string profileURL {
		get {
			return profileurl;
		}
		set {
			profileurl = value;
		}
	}

	public long equippedCueSerial { get; set; }

	public int guildSerial { get; set; }

	public int location { get; set; }

	/// <summary>
	/// List properties have no initializer and stay null until assigned, unlike the message-pack
	/// set and dictionary below.
	/// </summary>
	public List<int> winCnt { get; set; }

	public List<int> playCnt { get; set; }

	public int _8BallTournamentWinCnt { get; set; }

	public int _3CushionRaceWinCnt { get; set; }

	public int myRank { get; set; }

	public int rankRate { get; set; }

	public long wonPrize { get; set; }

	public int consWinCnt { get; set; }

	public int inPocketCnt { get; set; }

	public int successCushion { get; set; }

	public int totalRank { get; set; }

	public List<int> myTables { get; set; }

	public List<int> myTablesPieces { get; set; }

	public List<int> myTablesCompleted { get; set; }

	public List<long> equippedcharSerial { get; set; }

	public bool nicknameFree { get; set; }

	public int profileBorder { get; set; }

	public int avatar { get; set; }

	/// <summary>
	/// Created eagerly so callers can add to them without a null check.
	/// </summary>
	public HashSet<int> myMessagePacks = new HashSet<int>();
	public Dictionary<int, msgPackSet> dicMsgPackSerials = new Dictionary<int, msgPackSet>();
}
