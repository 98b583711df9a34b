/*
 * Declares BS_STATS_SPIN, a BS_BASE_STATS subclass adding no members of its own.
 */
namespace LordeTec
{
	public class BS_STATS_SPIN : BS_BASE_STATS
	{
		public BS_STATS_SPIN()
		{
		}
	}
}
