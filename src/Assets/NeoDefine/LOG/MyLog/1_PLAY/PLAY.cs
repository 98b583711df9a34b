/// <summary>
/// Pairs the Play event name with an enum of play entries, whose values count up from zero in
/// order.
/// </summary>
public class PLAY
{
	public static string EventName = "Play";

	public enum Name
	{
		Match_4ball,
		Match_8ball,
		ClubVS,
		ClubVS_Tournament,
		ClubVS_Tournament_Honor,
		ClubVS_Tournament_Representation,
		ClubVS_Tournament_Watch,
		ClubVS_Race,
		ArenaVS,
		Singlemode,
		Singlemode_Start,
		Start_Ball,
		Start_Ball_Option
	}
}
