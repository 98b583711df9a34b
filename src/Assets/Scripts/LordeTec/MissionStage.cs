/*
 * Holds a stage's group, stage id and star count as public fields.
 */
namespace LordeTec
{
	public class MissionStage 
	{
		public int group;
		public int stageid;
		public int stars;
	}
}
