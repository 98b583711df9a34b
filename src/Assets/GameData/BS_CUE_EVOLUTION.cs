/*
 * Holds one cue evolution step: name and description ids, memo, grade, crystal, level cap,
 * material and gold cost, the next step's id, image and effect strings, and an RGB colour with a
 * scale. Read takes the shared index and then these fields in order. Only Scale is transformed,
 * from an integer in hundredths to a float.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LordeTec
{
	public class BS_CUE_EVOLUTION : BS_BASE_DATA
		{
			public Dictionary<int, int[]>[] CueLvlStats = new Dictionary<int, int[]>[2];
			
			public BS_CUE_EVOLUTION()
			{

			}

			// ----------변수
			// 종류
			public int Evolution_ID { get; private set; }
			// 신화명
			public int Cue_Name { get; private set; }

			// 설명
			public int Desc_Name { get; private set; }

			// 메모
			public string Memo { get; private set; }

			// 등급
			public int Grade { get; private set; }

			// 크리스탈
			public int Crystal { get; private set; }

			// 최대 레벨
			public int Max_Lvl { get; private set; }

			// 필요 재료
			public int Material_ID { get; private set; }

			// 필요 재료 수량
			public int Material_Count { get; private set; }

			// 골드
			public int Gold { get; private set; }

			// 신화의 변화(레벨업)
			public int Result_ID { get; private set; }

			// 큐 이미지 경로
			public string Cue_File { get; private set; }

			// 큐 이펙트 경로
			public string Cue_Effect_Path { get; private set; }

			// 큐 이펙트 파일
			public string Cue_Effect_File { get; private set; }

			// 큐 색상 R
			public int Red { get; private set; }

			// 큐 색상 G
			public int Green { get; private set; }

			// 큐 색상 B
			public int Blue { get; private set; }

			// 큐 색상 Scale
			public float Scale { get; private set; }

			public override bool Read( TextAssetReader reader )
			{
				try
				{
					Load( reader );
					Evolution_ID = reader.ReadInt32();
					Cue_Name = reader.ReadInt32();
					Desc_Name = reader.ReadInt32();
					// Desc_Name stays a raw id here, unlike character evolution rows, which
					// localise it while reading.
					Memo = reader.ReadString();
					Grade = reader.ReadInt32();
					Crystal = reader.ReadInt32();
					Max_Lvl = reader.ReadInt32();
					Material_ID = reader.ReadInt32();
					Material_Count = reader.ReadInt32();
					Gold = reader.ReadInt32();
					Result_ID = reader.ReadInt32();
					Cue_File = reader.ReadString();
					Cue_Effect_Path = reader.ReadString();
					Cue_Effect_File = reader.ReadString();
					// The colour channels are stored as the raw integers read, with no clamping or
					// conversion to the 0-1 range.
					Red = reader.ReadInt32();
					Green = reader.ReadInt32();
					Blue = reader.ReadInt32();
					// The value is stored in hundredths: 150 gives 1.5f and 100 gives 1f.
					Scale = reader.ReadInt32() * (1f/100f);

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
