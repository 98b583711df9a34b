using UnityEngine;
using System;

namespace LordeTec
{
	public class BS_CUETABLE : BS_BASE_DATA
	{
		public BS_CUETABLE()
		{
			// Both arrays have four slots, one per checked bit of the speciality mask, and every
			// Read overwrites them in place.
			speciality_IDBool = new bool[4];
			Speciality_ID = new CueStat[4];
		}
		
		// ----------변수
		// 이름
		public int cue_Name { get; private set; }
		// 큐 도감 순서
		public int Library_Order { get; private set; }

		// 설명
		public string Memo { get; private set; }

		// 등급(현재 사용되지 않는다.)
		public int Rareness { get; private set; }

		// 특정 신화 진화
		public int Max_Evolution { get; private set; }

		// 레벨업 ID
		public int LvlUp_ID { get; private set; }

		// 신화 진화값
		public int Evolution_ID { get; private set; }

		// 기본 힘
		public int Power_ID { get; private set; }

		// 기본 에임
		public int Aim_ID { get; private set; }

		// 기본 스핀
		public int Spin_ID { get; private set; }

		// 기본 시간
		public int Time_ID { get; private set; }

		// 큐 사용 레벨
		public int Use_Lvl { get; private set; }

		// 큐 기본 스텟
		public int [] Stat_ID { get; private set; }

		private bool[] speciality_IDBool;
		private long speciality_ID;
		// 큐 특성
		public CueStat[] Speciality_ID { get; private set; }

		// 사용 가능한 큐 타입(경기장 = 0, 경기장, 당구장 = 1, 당구장 = 2)
		public int Arena_Type { get; private set; }

		// 획득 타입
		public int Get_Type { get; private set; }
		// 0 : 효과가 없는 큐
		// 1 : 훌륭한 큐 ( 특성 중 SEVERAL이 포함
		// 2 : 환상의 큐 ( 특성 중 SPECIFIC이 포함 )
		public int Set_Effect { get; private set; }


		public override bool Read( TextAssetReader reader )
		{
			try
			{
				Load( reader );
				cue_Name  = reader.ReadInt32();
				Library_Order  = reader.ReadInt32();
				Memo  = reader.ReadString();
				Rareness  = reader.ReadInt32();
				Max_Evolution  = reader.ReadInt32();
				LvlUp_ID  = reader.ReadInt32();
				Evolution_ID  = reader.ReadInt32();
				Power_ID  = reader.ReadInt32();
				Aim_ID  = reader.ReadInt32();
				Spin_ID  = reader.ReadInt32();
				Time_ID  = reader.ReadInt32();
				Use_Lvl  = reader.ReadInt32();
				// The order is Power, Aim, Spin, Time, the same as BS_CUE_LVLUP.Stats, so index i
				// means the same stat in both.
				Stat_ID = new int[]{
					Power_ID,
					Aim_ID,
					Spin_ID,
					Time_ID
				};
				speciality_ID = reader.ReadInt64();
				// Bit values 2, 4, 8 and 16 map to slots 0 to 3. Bit value 1 and any bit above 16
				// are ignored.
				speciality_IDBool[0] = ( speciality_ID & 2L ) == 2L ;
				speciality_IDBool[1] = ( speciality_ID & 4L ) == 4L ;
				speciality_IDBool[2] = ( speciality_ID & 8L ) == 8L ;
				speciality_IDBool[3] = ( speciality_ID & 16L ) == 16L ;
				// Set flags are packed to the front as CueStat values and the rest are filled with
				// UNDEFINED. For example, mask 10 (2|8) gives [(CueStat)0, (CueStat)2, UNDEFINED,
				// UNDEFINED].
				int index = 0;
				for( int i = 0; i < speciality_IDBool.Length; ++i )
				{
					if( false == speciality_IDBool[i] )
					{
						continue;
					}
					Speciality_ID[index] = (CueStat)i;
					++index;
				}
				for( int i = index; i < speciality_IDBool.Length; ++i )
				{
					Speciality_ID[i] = CueStat.UNDEFINED;
				}
				Arena_Type  = reader.ReadInt32();
				Get_Type  = reader.ReadInt32();
				Set_Effect = reader.ReadInt32();
			}
			catch( Exception e )
			{
				LogFile.Write( " Read Error cause : " + e );
				return false ;
			}
			return true ;
		}
	}
}
