/*
 * Declares an empty model that has only a parameterless constructor.
 */
using LordeTec;

public class LeagueInformationPopupModel 
{
	public LeagueInformationPopupModel()
	{
	}
}
