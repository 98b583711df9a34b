/*
 * Holds one set-effect row. Read calls the base Load, then reads six ints in declared order. A
 * read exception is logged to LogFile and turned into a false result.
 */
using System;

namespace LordeTec
{
	public class BS_SETEFFECT : BS_BASE_DATA
	{
		public const int MaxNumberOfPoint = 5;

		public int Effect_type { get; private set; }

		public int Param1 { get; private set; }

		public int Param2 { get; private set; }

		public int desc_Num { get; private set; }

		public int desc_Num2 { get; private set; }

		public int set_Name { get; private set; }

		public BS_SETEFFECT()
		{
		}

		public override bool Read(TextAssetReader reader)
		{
			bool result;
			try
			{
				this.Load(reader);
				// Effect_type is kept as a raw int rather than cast to an enum, so any stored
				// number is accepted.
				this.Effect_type = reader.ReadInt32();
				this.Param1 = reader.ReadInt32();
				this.Param2 = reader.ReadInt32();
				this.desc_Num = reader.ReadInt32();
				this.desc_Num2 = reader.ReadInt32();
				this.set_Name = reader.ReadInt32();
			}
			catch (Exception ex)
			{
				LogFile.Write(" Read Error cause : " + ex);
				result = false;
				return result;
			}
			result = true;
			return result;
		}
	}
}
