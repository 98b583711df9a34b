/*
 * Declares BS_STATS_AIM, an empty BS_BASE_STATS subclass with only a constructor.
 */
namespace LordeTec
{
	public class BS_STATS_AIM : BS_BASE_STATS
	{
		public BS_STATS_AIM()
		{
		}
	}
}
