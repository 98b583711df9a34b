/*
 * Groups a CueOption with a rareness and a required level; PConfig creates four and refreshes them
 * in place.
 */
namespace LordeTec
{
    public class CueOptionSet
	{
		public CueOption op;

		public PAMCueRareness rareness;

		public int needsLv;

		public CueOptionSet(CueOption op, PAMCueRareness rareness, int lv, int extraAimCount)
		{
			this.op = op;
			this.rareness = rareness;
			this.needsLv = lv;
		}

		public void Copy(CueOptionSet con)
		{
			this.op = con.op;
			this.rareness = con.rareness;
			this.needsLv = con.needsLv;
		}
	}
}
