/*
 * Decodes an attendance reward row: after the shared index come a memo, a VIP flag, type, day and
 * reward fields, and two icon strings. The abstract base owns the whole layout and Read. The odd,
 * even and event subclasses add nothing, so all three parse identical records and differ only by
 * type. Setters are protected, so only derived types can change the values.
 */
using UnityEngine;
using LordeTec;
using System;

namespace LordeTec
{
	public abstract class BS_ATTENDANCE : BS_BASE_DATA
	{
		public BS_ATTENDANCE() {}
		
		// ----------변수
		// 시스템명
		public string	Memo	{ get; protected set; }
		// VIP 사용여부
		public bool	Use_VIP	{ get; protected set; }
		// 출석 이벤트
		public ushort	Attendance_Type	{ get; protected set; }
		// 출석 일수
		public ushort	Attendance_Day	{ get; protected set; }
		// 보상 종류
		public ushort	Attendance_Reward_Type	{ get; protected set; }
		// 보상 항목(Item Table)
		public uint	Attendance_Reward_index	{ get; protected set; }
		// 보상 항목 수치(Param1)
		public uint	Attendance_Reward_Param1	{ get; protected set; }
		// 보상 항목 수치(Param2)
		public uint	Attendance_Reward_Param2	{ get; protected set; }
		// 이미지 폴더
		public string	Icon_Folder	{ get; protected set; }
		// 이미지
		public string	Icon_File	{ get; protected set; }

		public override bool Read(TextAssetReader reader)
		{
			try
			{
				Load(reader);
	
				Memo				= reader.ReadString();
				// Zero maps to false, and any other value, negatives included, maps to true.
				Use_VIP				= (reader.ReadInt32() == 0)?( false) : ( true);
				// The reader yields 32-bit ints, and each one is cast to the narrower or unsigned
				// property type, so stored values must fit that target range.
				Attendance_Type		= (ushort)reader.ReadInt32();
				Attendance_Day		= (ushort)reader.ReadInt32();
				Attendance_Reward_Type	= (ushort)reader.ReadInt32();
				Attendance_Reward_index	= (uint)reader.ReadInt32();
				Attendance_Reward_Param1= (uint)reader.ReadInt32();
				Attendance_Reward_Param2= (uint)reader.ReadInt32();
				Icon_Folder			= reader.ReadString();
				Icon_File			= reader.ReadString();
			}
			catch( Exception e )
			{
				LogFile.Write( " Read Error cause : " + e );
				return false ;
			}
			return true ;
		}
	}

	//
	// 출석 : 홀수
	//
	public class BS_ATTENDANCE_ODD : BS_ATTENDANCE
	{
		public BS_ATTENDANCE_ODD () {}
	}

	//
	// 출석 : 짝수
	//
	public class BS_ATTENDANCE_EVEN : BS_ATTENDANCE
	{
		public BS_ATTENDANCE_EVEN () {}
	}

	//
	// 출석 : 이벤트
	//
	public class BS_ATTENDANCE_EVENT : BS_ATTENDANCE
	{
		public BS_ATTENDANCE_EVENT () {}
	}
}
