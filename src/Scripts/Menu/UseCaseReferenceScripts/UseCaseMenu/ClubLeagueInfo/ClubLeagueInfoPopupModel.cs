/// <summary>
/// Empty model type for the league info popup, with no members.
/// </summary>
public class ClubLeagueInfoPopupModel
{
}
