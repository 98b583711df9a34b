/// <summary>
/// Plain data for one prematch ranking row, read by ClubPrematchCardVP.Set.
/// </summary>
public class ClubPrematchData
{
	public int prematchRank;
	public int clubSerial;
	public int clubLevel;
	public string clubName;
	public long userSerial;
	public string profileURL;
	public string userName;
	public long lapTime;
	public int profileBorder;
	public int avatar;
}
