/*
 * Holds the local player's cues and cue pieces in static collections, fills them from server load
 * and create messages, and keeps them current through enhance, upgrade and transcend events that
 * the static constructor subscribes to on ReferenceManager. A cue load arrives in pages through
 * SetCueData, and SetCueDataEnd then chooses the equipped cue once, on the first load. Each owned
 * CueData is filled by an UpdateData overload, which reads the cue tables and CueUtils and
 * registers the cue's index-plus-grade key in MyCueIndexGradeSet; IsOwnedCue and RemoveCueData
 * consult that set. The factory methods for the opponent, shop, profile and library cues build
 * unowned CueData and leave the inventory collections untouched. Cue pieces are stored twice, by
 * serial and by table index, and both dictionaries point at the same objects.
 */
using System;
using System.Collections.Generic;

namespace LordeTec
{
	public static class CueModel
	{
		/// <summary>
		/// Owned cues keyed by cue serial. After every SetCueData page it keeps only serials that
		/// are present in MyCueSerials.
		/// </summary>
		public static Dictionary<long, CueData> MyCueData = new Dictionary<long, CueData>();
		//나와 내 상대의 실루엣
		public static CueInfo MyCue = new CueInfo();
		public static CueInfo Player1Cue = new CueInfo();
		public static CueInfo Player2Cue = new CueInfo();
		//온라인 상대의 큐
		public static CueInfo OpponentCue = new CueInfo();

		/// <summary>
		/// Serials reported by the server. The set is cleared only when page 0 arrives, so each
		/// later page adds to it.
		/// </summary>
		public static HashSet<long> MyCueSerials = new HashSet<long>();
		/// <summary>
		/// Filled by the UpdateData overloads for cues whose destroyType is 0. Within this class
		/// only RemoveCueData takes entries out of it.
		/// </summary>
		public static HashSet<long> MyPermanentCueSerials = new HashSet<long>();
		/// <summary>
		/// Filled when a cue becomes ready to transcend. It is emptied per cue by CueTranscend and
		/// RemoveCueData.
		/// </summary>
		public static HashSet<long> MyTranscendReadyCueSerials = new HashSet<long>();
		/// <summary>
		/// Ownership keys of the form Index + Grade*10000. For example, index 1203 at grade 5 gives
		/// 51203. Keys stay distinct only while Index is below 10000.
		/// </summary>
		public static BetterList<int> MyCueIndexGradeSet = new BetterList<int>();

		/// <summary>
		/// Lets SetCueDataEnd run the equip selection and the alarm refresh only on the first
		/// completed load.
		/// </summary>
		public static bool FirstLoad = true;

		/// <summary>
		/// The piece objects here are the same instances as those in MyCuePiecesIndex, so a change
		/// to a piece through one dictionary shows through the other.
		/// </summary>
		public static Dictionary<long, CuePieceData> MyCuePiecesSerial = new Dictionary<long, CuePieceData>();
		public static Dictionary<int, CuePieceData> MyCuePiecesIndex = new Dictionary<int, CuePieceData>();

		/// <summary>
		/// Serials of pieces this class has seen. It is never cleared here, and SetCuePieceData
		/// uses it as its keep list when pruning.
		/// </summary>
		public static HashSet<long> CuePieceSerials = new HashSet<long>();

		private static ReferenceManager._UpgradePartData upgradePartDataEvent;
		private static ReferenceManager._CueEnhanceData cueEnhanceDataEvent;
		private static ReferenceManager._CueUpgradeData cueUpgradeDataEvent;
		private static ReferenceManager._CueTranscendData cueTranscendDataEvent;

		/// <summary>
		/// Runs on the first use of any CueModel member. ReferenceManager events raised before that
		/// use do not reach these handlers.
		/// </summary>
		static CueModel ()
		{
			
			ReferenceManager.UpgradePartData += CuePartUpgraded;
			ReferenceManager.CueEnhanceData += CueLvlUp;
			ReferenceManager.CueUpgradeData += CueUpgrade;
			ReferenceManager.CueTranscendData += CueTranscend;

		}
		#region MyCueData

		/// <summary>
		/// Handles one page of a cue load. Page 0 resets the serial set and the ownership set. Each
		/// entry is then created or updated in place. Finally, every cached cue whose serial is not
		/// yet in MyCueSerials is dropped. For example, if A, B and C are cached and page 0 brings
		/// A and B, then C is removed, and it is rebuilt as a new CueData if a later page brings
		/// it.
		/// </summary>
		public static void SetCueData(rs_cue_load data)
		{
			// The per-cue lists in the message are read in parallel at index i, so they are
			// expected to have the same length as cueSerial.
			var count = data.cueSerial.Count;
			if(data.pageIndex == 0)
			{
				MyCueSerials.Clear();
				MyCueIndexGradeSet.Clear();
			}
			for(int i=0; i < count; ++i)
			{
				var cueSerial = data.cueSerial[i];
				MyCueSerials.Add(cueSerial);
				//기존 큐데이터가 없을 때에는 새로 생성
				if(!MyCueData.ContainsKey(cueSerial))
				{
					var newCueData = new CueData();
					MyCueData.Add(cueSerial, UpdateData(data, newCueData, i));
				}
				//큐데이터가 있을 때에는 갱신
				else
				{
					MyCueData[cueSerial] = UpdateData(data, MyCueData[cueSerial], i);
				}
			}
			// The keys are copied first because removing entries from a Dictionary while
			// enumerating it would throw.
			var keylist = new List<long>(MyCueData.Keys);
			for(int i = 0; i < keylist.Count; ++ i)
			{
				var cueKey = keylist[i];
				if(!MyCueSerials.Contains(cueKey))
				{
					MyCueData.Remove(cueKey);
				}
			}

		}

		/// <summary>
		/// Only the first end-of-load message selects the equipped cue. The flag is then cleared,
		/// so later reloads skip the selection.
		/// </summary>
		public static void SetCueDataEnd(rs_cue_load_end data)
		{
			if(FirstLoad)
			{
				SetMyCue();
				ReferenceManager.UpdateMyEquipmentAlarm();
				FirstLoad = false;
			}
		}

		//큐 생성
		public static void CreateCueData(rs_cue_create data)
		{
			// The serial goes into MyCueSerials before the data is built, which keeps it from
			// being pruned by a later SetCueData page.
			MyCueSerials.Add(data.cueSerial);
			//기존 큐데이터가 없을 때에는 새로 생성
			if(!MyCueData.ContainsKey(data.cueSerial))
			{
				var newCueData = new CueData();
				MyCueData.Add(data.cueSerial, UpdateData(data, newCueData));
			}
			//큐데이터가 있을 때에는 갱신
			else
			{
				MyCueData[data.cueSerial] = UpdateData(data, MyCueData[data.cueSerial]);
			}
		}

		//큐 파괴
		public static void DestroyCueData(long cueSerial)
		{
			// Removal happens only if RemoveCueData finds both the cue and its ownership key.
			RemoveCueData(cueSerial);
		}
		#endregion//CueData

		//서버에 큐가 없으면, 가장 좋은 큐로 장착한다
		static void SetMyCue()
		{
			// If the server's equipped serial is cached, MyCue simply points at that cue.
			// Otherwise the method picks the highest grade and breaks ties by the higher level,
			// with the first seen cue winning exact ties. It then asks the server to equip that
			// cue instead of setting MyCue itself. For example, cues with grade/level (5,40),
			// (6,10) and (6,30) give (6,30).
			if(MyCueData.ContainsKey(NetData.Instant.AccountProfile.account.equippedCueSerial))
			{
				SetCueInfo(MyCue, MyCueData[NetData.Instant.AccountProfile.account.equippedCueSerial]);
			}
			else
			{
				int maxGrade = 0;
				int maxLevel = 0;
				long bestCueSerial = 0;
				foreach(CueData data in MyCueData.Values)
				{
					if(data.Grade > maxGrade)
					{
						maxGrade = data.Grade;
						maxLevel = data.CurrLvl;
						bestCueSerial = data.Serial;
					}
					else if(data.Grade == maxGrade)
					{
						if(data.CurrLvl > maxLevel)
						{
							maxGrade = data.Grade;
							maxLevel = data.CurrLvl;
							bestCueSerial = data.Serial;
						}
					}	
				}
				// The search starts from grade 0, so the serial stays 0 when no cue has a grade
				// above 0, and in that case no change request is sent.
				if(bestCueSerial != 0)
					NetworkSession.Instant.On_rq_cue_change(bestCueSerial);
			}
		}

		//큐 시리얼에 해당하는 큐를 장착
		public static void SetMyCue(long cueSerial)
		{
			// Throws KeyNotFoundException if the serial has not been loaded.
			SetCueInfo(MyCue, MyCueData[cueSerial]);
		}

		public static int MaxStat()
		{
			//베이스 스탯 최고수치 또는 추가스탯 최고수치 공출
			return 400;
		}

		public static int MaxAddExtraStat()
		{
			return 200;
		}

		#region Online
		//온라인 대전 상대가 쓰는 큐를 지정받아 생성함
		public static CueData CreateCueData(int cueIndex, int cueGrade, int cueLevel, List<int> cueAdvStat)
		{
			// Builds a display-only cue from four advanced stat levels, so cueAdvStat needs at
			// least four items. It sets no Serial, Name or maximum values and does not add the cue
			// to the inventory. The stat levels are assigned before the CueUtils calls, which read
			// them from the cue.
			var newCueData = new CueData();
			newCueData.Index = cueIndex;
			newCueData.Grade = cueGrade;
			newCueData.CurrLvl = cueLevel;
			newCueData.CurrStatLvs = new int[]
			{
				cueAdvStat[0],
				cueAdvStat[1],
				cueAdvStat[2],
				cueAdvStat[3]
			};
			//나머지 갱신
			newCueData.Image = CueUtils.CueTexture(newCueData);
			//베이스 스탯 갱신
			newCueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(newCueData);
			//확장 스탯 갱신
			newCueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(newCueData);
			
			return newCueData;
		}
		/// <summary>
		/// Replaces the cue referenced by the shared Player1Cue object. Anything holding that
		/// CueInfo sees the new data.
		/// </summary>
		public static void SetPlayer1Cue(int cueIndex, int cueGrade, int cueLevel, List<int> cueAdvStat)
		{
			var newCueData = CreateCueData(cueIndex, cueGrade, cueLevel, cueAdvStat);
			SetCueInfo(Player1Cue, newCueData);
		}

		public static void SetPlayer2Cue(int cueIndex, int cueGrade, int cueLevel, List<int> cueAdvStat)
		{
			var newCueData = CreateCueData(cueIndex, cueGrade, cueLevel, cueAdvStat);
			SetCueInfo(Player2Cue, newCueData);
		}

		public static void SetOpponentCue(int cueIndex, int cueGrade, int cueLevel, List<int> cueAdvStat)
		{
			var newCueData = CreateCueData(cueIndex, cueGrade, cueLevel, cueAdvStat);
			SetCueInfo(OpponentCue, newCueData);
		}
		/// <summary>
		/// Array version of the list overload. It builds the same fields inline and then assigns
		/// the result to OpponentCue.
		/// </summary>
		public static void SetOpponentCue(int cueIndex, int cueGrade, int cueLevel, int[] cueAdvStat)
		{
			//새로운 큐 데이터를 만듬
			//큐인덱스 등급 레벨 어드밴스 스탯을 정해주어 생성함
			var newCueData = new CueData();
			newCueData.Index = cueIndex;
			newCueData.Grade = cueGrade;
			newCueData.CurrLvl = cueLevel;
			newCueData.CurrStatLvs = new int[]
			{
				cueAdvStat[0],
				cueAdvStat[1],
				cueAdvStat[2],
				cueAdvStat[3]
			};
			//나머지 갱신
			newCueData.Image = CueUtils.CueTexture(newCueData);
			//베이스 스탯 갱신
			newCueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(newCueData);
			//확장 스탯 갱신
			newCueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(newCueData);
			SetCueInfo(OpponentCue, newCueData);
		}
		#endregion
		//cueInfo에 생성된 cueData를 지정해주어 갱신함.
		private static void SetCueInfo(CueInfo cueInfo, CueData cueData)
		{
			// Only the reference is swapped, so the CueInfo instance itself stays the same and
			// holders of it see the new data.
			cueInfo.ThisCueData = cueData;
		}

		/// <summary>
		/// Fills cueData from row i of a load message. If the cue table has no row for the index,
		/// cueData is returned unchanged after a debug message. In that case the caller still
		/// stores it, with default fields, under the serial.
		/// </summary>
		private static CueData UpdateData(rs_cue_load data, CueData cueData, int i)
		{
			var table = TableUtil.cueTable(data.cueIndex[i]);
			if(table != null)
			{
				cueData.Serial = data.cueSerial[i];
				cueData.Index = table.index;
				cueData.CueIndex = table.index;
				cueData.Grade = data.cueGrade[i];
				cueData.Rareness = table.Rareness;
				cueData.CurrLvl = data.cueLevel[i];
				cueData.CurrExp = data.cueExp[i];
				cueData.CurrStatLvs = new int[]
				{
					data.cueAdvStat1[i],
					data.cueAdvStat2[i],
					data.cueAdvStat3[i],
					data.cueAdvStat4[i]
				};
				//나머지 갱신
				cueData.Name = CueUtils.CueName(cueData);
				cueData.Image = CueUtils.CueTexture(cueData);
				//베이스 스탯 갱신
				cueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(cueData);
				//확장 스탯 갱신
				cueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(cueData);
				// Both values come from Grade. Grade 7 gives MaxLvl 70 and TranscendRank 1, while
				// grade 6 or lower gives rank 0.
				cueData.MaxLvl = cueData.Grade * 10;
				cueData.TranscendRank = (cueData.Grade <= 6) ? 0 : cueData.Grade - 6;
				cueData.MaxBaseStats = CueUtils.GetMaxBaseStats(cueData);
				cueData.MaxExtraStats = CueUtils.GetMaxExtraStats(cueData);
				cueData.MaxExp = CueUtils.GetNextLvlExp(cueData);
				cueData.Owned = true;
				cueData.Selected = false;
				cueData.Info = Localization.Get(TableUtil.EvolutionTable(cueData).Desc_Name.ToString());
				cueData.CueSpecialityType = table.Speciality_ID;
				// A destroyType of 0 marks a permanent cue. Any other value makes the cue timed,
				// with RemainingTime taken from destroyTime.
				cueData.Permanent = (data.destroyType[i] == 0);
				if(!cueData.Permanent)
				{
					cueData.RemainingTime = data.destroyTime[i];
				}
				if(cueData.Permanent)
				{
					MyPermanentCueSerials.Add(cueData.Serial);
				}
				// The transcend check runs after level, grade and stats are set, because it is
				// given the filled cue.
				cueData.TranscendReady = CueUtils.IsReadyToTranscend(cueData);
				if(cueData.TranscendReady)
				{
					MyTranscendReadyCueSerials.Add(cueData.Serial);
				}
				cueData.CardmodeSlot = new int[]
					{
						data.cueSlot1[i],
						data.cueSlot2[i],
						data.cueSlot3[i]
					};
				// Registers ownership for this index and grade. The set is cleared on page 0, so a
				// full reload rebuilds it from scratch.
				MyCueIndexGradeSet.Add(cueData.Index+cueData.Grade*10000);
			}
			else
			{
				PopupManager.Instant.AddDebugMsg("UpdateData Table Null Error");
			}
			return cueData;
		}

		/// <summary>
		/// Builds a newly created cue from a create message. Unlike the load overload, it does not
		/// check whether the table row is missing.
		/// </summary>
		private static CueData UpdateData(rs_cue_create data, CueData cueData)
		{				
			var table = TableUtil.cueTable(data.cueIndex);
			cueData.Serial = data.cueSerial;
			cueData.Index = table.index;
			cueData.CueIndex = table.index;
			cueData.Grade = data.grade;
			cueData.Rareness = table.Rareness;
			cueData.CurrLvl = data.level;
			cueData.CurrExp = data.exp;
			cueData.CurrStatLvs = new int[]
			{
				data.cueAdvStat[0],
				data.cueAdvStat[1],
				data.cueAdvStat[2],
				data.cueAdvStat[3]
			};
			//나머지 갱신
			cueData.Name = CueUtils.CueName(cueData);
			cueData.Image = CueUtils.CueTexture(cueData);
			//베이스 스탯 갱신
			cueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(cueData);
			//확장 스탯 갱신
			cueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(cueData);
			cueData.MaxLvl = cueData.Grade * 10;
			cueData.TranscendRank = (cueData.Grade <= 6) ? 0 : cueData.Grade - 6;
			cueData.MaxBaseStats = CueUtils.GetMaxBaseStats(cueData);
			cueData.MaxExtraStats = CueUtils.GetMaxExtraStats(cueData);
			cueData.MaxExp = CueUtils.GetNextLvlExp(cueData);
			cueData.Owned = true;
			cueData.Selected = false;
			cueData.Info = Localization.Get(TableUtil.EvolutionTable(cueData).Desc_Name.ToString());
			cueData.CueSpecialityType = table.Speciality_ID;
			cueData.Permanent = (data.destroyType == 0);
			if(!cueData.Permanent)
			{
				cueData.RemainingTime = data.destroyTime;
				// A timed cue triggers an equip request to the server as soon as it is created.
				NetworkSession.Instant.On_rq_cue_change(cueData.Serial);
			}
			if(cueData.Permanent)
			{
				MyPermanentCueSerials.Add(cueData.Serial);
			}
			cueData.TranscendReady = CueUtils.IsReadyToTranscend(cueData);
			if(cueData.TranscendReady)
			{
				MyTranscendReadyCueSerials.Add(cueData.Serial);
			}
			cueData.CardmodeSlot = new int[]
				{
					data.cueSlot1,
					data.cueSlot2,
					data.cueSlot3
				};
			MyCueIndexGradeSet.Add(cueData.Index+cueData.Grade*10000);
			

			return cueData;
		}

		//상점에 표시할 샘플 큐를 생성
		public static CueData CreateShopCueData(int cueIndex, int cueGrade)
		{
			//큐인덱스 등급 레벨 어드밴스 스탯을 정해주어 생성함

			CueData newCueData = new CueData();
			// A shop sample is shown at its cap. CurrLvl is Grade*10, every advanced stat level
			// equals that level, and the experience is read from the level table. For example,
			// grade 3 gives level 30 and stat levels {30,30,30,30}.
			var table = TableUtil.cueTable(cueIndex);
			if(table != null)
			{
				newCueData.Index = cueIndex;
				newCueData.CueIndex = cueIndex;
				newCueData.Grade = cueGrade;
				newCueData.Rareness = table.Rareness;
				newCueData.CurrLvl = cueGrade * 10;
				newCueData.CurrExp = TableUtil.CueLvlExp[table.LvlUp_ID][newCueData.CurrLvl];
				newCueData.CurrStatLvs = new int[]
				{
					newCueData.CurrLvl,
					newCueData.CurrLvl,
					newCueData.CurrLvl,
					newCueData.CurrLvl
				};
				newCueData.Name = CueUtils.CueName(newCueData);
				newCueData.Image = CueUtils.CueTexture(newCueData);
				//베이스 스탯 갱신
				newCueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(newCueData);
				//확장 스탯 갱신
				newCueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(newCueData);
				newCueData.MaxLvl = newCueData.Grade * 10;
				newCueData.TranscendRank = (newCueData.Grade <= 6) ? 0 : newCueData.Grade - 6;
				newCueData.MaxBaseStats = CueUtils.GetMaxBaseStats(newCueData);
				newCueData.MaxExtraStats = CueUtils.GetMaxExtraStats(newCueData);
				newCueData.MaxExp = TableUtil.CueLvlExp[table.LvlUp_ID][newCueData.MaxLvl];
				newCueData.Owned = false;
				newCueData.Info = Localization.Get(TableUtil.EvolutionTable(newCueData).Desc_Name.ToString());
				newCueData.CueSpecialityType = table.Speciality_ID;
				newCueData.CardmodeSlot = new int[]
					{
						newCueData.CardmodeSlot[0],
						newCueData.CardmodeSlot[1],
						newCueData.CardmodeSlot[2]
					};
			}
			else
			{
				PopupManager.Instant.AddDebugMsg("CreateShopCueData Table Null Error");
			}
			return newCueData;
			
		}
		//어떤 유저의 큐 정보를 담은 UserInfo로부터 큐데이터를 생성함. 친구 프로필 등에서 쓰임
		public static CueData CreateProfileCueData(UserInfo data)
		{
			// Builds a cue from another user's equipped-cue fields. CurrExp is the table value for
			// the level, not the user's own experience.
			CueData newCueData = new CueData();
			var table = TableUtil.cueTable(data.equippedCueIndex);
			if(table != null)
			{
				newCueData.Index = data.equippedCueIndex;
				newCueData.CueIndex = data.equippedCueIndex;
				newCueData.Grade = data.equippedCueGrade;
				newCueData.Rareness = table.Rareness;
				newCueData.CurrLvl = data.equippedCueLvl;
				// Indexes the level-exp table by LvlUp_ID and then by level, so both must exist in
				// the table.
				newCueData.CurrExp = TableUtil.CueLvlExp[table.LvlUp_ID][newCueData.CurrLvl];
				newCueData.CurrStatLvs = new int[]
				{
					data.equippedCueStatLvl[0],
					data.equippedCueStatLvl[1],
					data.equippedCueStatLvl[2],
					data.equippedCueStatLvl[3]
				};

				//나머지 갱신
				newCueData.Name = CueUtils.CueName(newCueData);
				newCueData.Image = CueUtils.CueTexture(newCueData);
				//베이스 스탯 갱신
				newCueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(newCueData);
				//확장 스탯 갱신
				newCueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(newCueData);
				newCueData.MaxLvl = newCueData.Grade * 10;
				newCueData.TranscendRank = (newCueData.Grade <= 6) ? 0 : newCueData.Grade - 6;
				newCueData.MaxBaseStats = CueUtils.GetMaxBaseStats(newCueData);
				newCueData.MaxExtraStats = CueUtils.GetMaxExtraStats(newCueData);
				newCueData.MaxExp = TableUtil.CueLvlExp[table.LvlUp_ID][newCueData.MaxLvl];
				newCueData.Owned = false;
				newCueData.Info = Localization.Get(TableUtil.EvolutionTable(newCueData).Desc_Name.ToString());
				newCueData.CueSpecialityType = table.Speciality_ID;
			}
			else
			{
				PopupManager.Instant.AddDebugMsg("CreateProfileCueData Table Null Error");
			}
			return newCueData;
		}

		//도감에 표시할 큐를 생성
		public static CueData CreateLibraryCueData(BS_CUETABLE cueTable, int grade)
		{
			// Builds a library entry at its maximum level without checking the table. Owned comes
			// from the index-plus-grade key, so it is true only if a cue with this exact index and
			// grade is in the ownership set.
			var newCueData = new CueData();
			newCueData.Index = cueTable.index;
			newCueData.CueIndex = cueTable.index;
			newCueData.Grade = grade;
			newCueData.Rareness = cueTable.Rareness;
			
			newCueData.CurrLvl = newCueData.Grade * 10; //큐 레벨 최고로
			newCueData.CurrExp = TableUtil.CueLvlExp[cueTable.LvlUp_ID][newCueData.CurrLvl];
			newCueData.CurrStatLvs = new int[]
			{
				newCueData.CurrLvl, //어드밴스 스탯 레벨 최고로
				newCueData.CurrLvl,
				newCueData.CurrLvl,
				newCueData.CurrLvl
			};

			//나머지 갱신
			newCueData.Name = CueUtils.CueName(newCueData);
			newCueData.Image = CueUtils.CueTexture(newCueData);
			//베이스 스탯 갱신
			newCueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(newCueData);
			//확장 스탯 갱신
			newCueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(newCueData);
			newCueData.MaxLvl = newCueData.Grade * 10;
			newCueData.MaxBaseStats = CueUtils.GetMaxBaseStats(newCueData);
			newCueData.MaxExtraStats = CueUtils.GetMaxExtraStats(newCueData);
			newCueData.MaxExp = TableUtil.CueLvlExp[cueTable.LvlUp_ID][newCueData.MaxLvl];
			newCueData.TranscendRank = (newCueData.Grade <= 6) ? 0 : newCueData.Grade - 6;
			newCueData.Owned = IsOwnedCue(newCueData);
			newCueData.Info = Localization.Get(TableUtil.EvolutionTable(newCueData).Desc_Name.ToString());
			newCueData.CueSpecialityType = cueTable.Speciality_ID;
			
			return newCueData;
		}

		//여기서 부터는 Event 따라옴
		static void CuePartUpgraded(rs_cue_advstat_enhance data)
		{
			// A non-zero result leaves the cue unchanged. cueAdvStatType is used directly as the
			// index into the four stat levels.
			if(data.result != 0)
				return;
			CueData cueData = MyCueData[data.cueSerial];
			cueData.CurrStatLvs[data.cueAdvStatType] = data.cueAdvStatLevel;
			cueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(cueData);
		}
		/// <summary>
		/// Runs after a level-up. Base stats are recomputed only after the new level is set. If the
		/// cue now qualifies for transcending, it joins the ready set and the transcend grid is
		/// rebuilt. ProcessedCueEnhanceData is always signaled at the end.
		/// </summary>
		static void CueLvlUp(rs_cue_enhance enhanceData)
		{
			CueData cueData = MyCueData[enhanceData.cueSerial];
			cueData.CurrLvl = enhanceData.cueLevel;
			cueData.CurrBaseStats = CueUtils.GetCurrentBaseStats(cueData);
			cueData.CurrExp = enhanceData.cueExp;
			cueData.MaxExp = CueUtils.GetNextLvlExp(cueData);
			cueData.TranscendReady = CueUtils.IsReadyToTranscend(cueData);
			if(cueData.TranscendReady)
			{
				MyTranscendReadyCueSerials.Add(cueData.Serial);
				ReferenceManager.CreateTranscendGrid();
			}
			ReferenceManager.ProcessedCueEnhanceData();
		}
		/// <summary>
		/// Grade is part of the ownership key, so the old key is removed before Grade changes and
		/// the new key is added afterwards. For example, index 1203 moving from grade 5 to 6 swaps
		/// 51203 for 61203. Experience resets to 0 and the level is kept.
		/// </summary>
		static void CueUpgrade(rs_cue_upgrade data)
		{//큐 승급

			CueData cueData = MyCueData[data.cueSerial];
			MyCueIndexGradeSet.Remove(cueData.Index+cueData.Grade*10000);
			cueData.Grade = data.cueGrade;
			MyCueIndexGradeSet.Add(cueData.Index+cueData.Grade*10000);
			cueData.CurrExp = 0;
			//나머지 갱신
			cueData.Name = CueUtils.CueName(cueData);
			cueData.Image = CueUtils.CueTexture(cueData);
			cueData.MaxLvl = cueData.Grade * 10;
			cueData.MaxBaseStats = CueUtils.GetMaxBaseStats(cueData);
			cueData.MaxExtraStats = CueUtils.GetMaxExtraStats(cueData);
			cueData.MaxExp = CueUtils.GetNextLvlExp(cueData);
			cueData.Owned = true;
			cueData.Info = Localization.Get(TableUtil.EvolutionTable(cueData).Desc_Name.ToString());
		}
		/// <summary>
		/// Swaps the ownership key the same way as CueUpgrade and then recomputes the transcend
		/// rank. For cues with Rareness 6 or more, rank 1 sets card slot 1 to 1 and rank 2 sets
		/// card slot 2. For example, grade 8 gives rank 2, so CardmodeSlot[2] becomes 1. The cue
		/// always leaves the ready set.
		/// </summary>
		static void CueTranscend(rs_cue_transcend data)
		{//큐 초월
			CueData cueData = MyCueData[data.cueSerial];
			MyCueIndexGradeSet.Remove(cueData.Index+cueData.Grade*10000);
			cueData.Grade = data.cueGrade;
			MyCueIndexGradeSet.Add(cueData.Index+cueData.Grade*10000);
			cueData.CurrExp = 0;
			//나머지 갱신
			cueData.Name = CueUtils.CueName(cueData);
			cueData.Image = CueUtils.CueTexture(cueData);
			cueData.MaxLvl = cueData.Grade * 10;
			cueData.MaxBaseStats = CueUtils.GetMaxBaseStats(cueData);
			cueData.MaxExtraStats = CueUtils.GetMaxExtraStats(cueData);
			cueData.MaxExp = CueUtils.GetNextLvlExp(cueData);
			cueData.Owned = true;
			cueData.Info = Localization.Get(TableUtil.EvolutionTable(cueData).Desc_Name.ToString());
			cueData.TranscendRank = (cueData.Grade <= 6) ? 0 : cueData.Grade - 6;
			cueData.TranscendReady = CueUtils.IsReadyToTranscend(cueData);
			if(cueData.Rareness >= 6)
			{
				switch(cueData.TranscendRank)
				{
					case 1:
						cueData.CardmodeSlot[1] = 1;
						break;
					case 2:
						cueData.CardmodeSlot[2] = 1;
						break;
					default:
						break;
				}
			}
			MyTranscendReadyCueSerials.Remove(cueData.Serial);
		}

		/// <summary>
		/// Compares against the equipped serial in the account profile, not against MyCue.
		/// </summary>
		public static bool IsMyEquippedCue(long serial)
		{
			return (serial == NetData.Instant.AccountProfile.account.equippedCueSerial);
		}

		/// <summary>
		/// Uses the same grade-then-level selection as SetMyCue, but it only returns the cue and
		/// sends no equip request.
		/// </summary>
		public static CueData MyEquippedCueData()
		{
			if(MyCueData.ContainsKey(NetData.Instant.AccountProfile.account.equippedCueSerial))
			{
				return MyCueData[NetData.Instant.AccountProfile.account.equippedCueSerial];
			}
			else
			{
				int maxGrade = 0;
				int maxLevel = 0;
				long bestCueSerial = 0;
				foreach(CueData data in MyCueData.Values)
				{
					if(data.Grade > maxGrade)
					{
						maxGrade = data.Grade;
						maxLevel = data.CurrLvl;
						bestCueSerial = data.Serial;
					}
					else if(data.Grade == maxGrade)
					{
						if(data.CurrLvl > maxLevel)
						{
							maxGrade = data.Grade;
							maxLevel = data.CurrLvl;
							bestCueSerial = data.Serial;
						}
					}	
				}
				return MyCueData[bestCueSerial];
			}
		}

		/// <summary>
		/// Also writes the result into cueData.Owned, so calling this changes the cue passed in.
		/// </summary>
		public static bool IsOwnedCue(CueData cueData)
		{
			//기존 보유 여부 확인
			cueData.Owned = (MyCueIndexGradeSet.Contains(cueData.Index+cueData.Grade*10000));
			return cueData.Owned;
		}

		/// <summary>
		/// Does nothing unless the serial is cached and its index-plus-grade key is in the
		/// ownership set. Only then does it remove the cue from every collection.
		/// </summary>
		private static void RemoveCueData(long cueSerial)
		{
			if(!MyCueData.ContainsKey(cueSerial))
			{
				return;
			}
			else
			{
				if(!MyCueIndexGradeSet.Contains(MyCueData[cueSerial].Index+MyCueData[cueSerial].Grade*10000))
				{
					return;
				}	
			}
			MyCueIndexGradeSet.Remove(MyCueData[cueSerial].Index+MyCueData[cueSerial].Grade*10000);
			MyCueData.Remove(cueSerial);
			MyCueSerials.Remove(cueSerial);
			if(MyPermanentCueSerials.Contains(cueSerial))
			{
				MyPermanentCueSerials.Remove(cueSerial);
			}
			if(MyTranscendReadyCueSerials.Contains(cueSerial))
			{
				MyTranscendReadyCueSerials.Remove(cueSerial);
			}
		}

		/// <summary>
		/// Loads piece data with no page reset. Each piece is refreshed or created and stored in
		/// both dictionaries.
		/// </summary>
		public static void SetCuePieceData(rs_piece_load data)
		{
			var count = data.pieceSerial.Count;
			for(int i=0; i < count; ++ i)
			{
				CuePieceSerials.Add(data.pieceSerial[i]);
				//큐 조각 데이터가 있을 때에는 갱신
				if(MyCuePiecesSerial.ContainsKey(data.pieceSerial[i]))
				{
					// CreatePieces returns null for an unknown piece table. In that case the
					// existing objects are left in the dictionaries, although Serial, Index and
					// CurrAmount have already been overwritten on them.
					var cuePieceData = CreatePieces(data, MyCuePiecesSerial[data.pieceSerial[i]], i);
					if(cuePieceData != null)
					{
						MyCuePiecesSerial[data.pieceSerial[i]] = cuePieceData;
						MyCuePiecesIndex[data.pieceIndex[i]] = cuePieceData;
					}
				}
				//기존 큐 조각 데이터가 없을 때에는 새로 생성
				else
				{
					var newCuePieceData = new CuePieceData();
					newCuePieceData = CreatePieces(data, newCuePieceData, i);
					if(newCuePieceData != null)
					{
						MyCuePiecesSerial.Add(data.pieceSerial[i], newCuePieceData);
						MyCuePiecesIndex.Add(data.pieceIndex[i], newCuePieceData);
					}
				}
			}
			
			// Each index entry is removed before its serial entry, because the index is read from
			// the piece stored under that serial.
			var keylist = new List<long>(MyCuePiecesSerial.Keys);
			for(int i = 0; i < keylist.Count; ++ i)
			{
				var cueKey = keylist[i];
				if(!CuePieceSerials.Contains(cueKey))
				{
					MyCuePiecesIndex.Remove(MyCuePiecesSerial[cueKey].Index);
					MyCuePiecesSerial.Remove(cueKey);
				}
			}
		}

		/// <summary>
		/// Sets the message fields first. It returns null if the piece table has no row, and
		/// otherwise derives the cue index, grade, rarity, name and image from the piece and
		/// evolution tables.
		/// </summary>
		static CuePieceData CreatePieces(rs_piece_load data, CuePieceData pieces, int i)
		{
			//serial에 해당하는 큐파편 정보를 갱신함
			pieces.Serial = data.pieceSerial[i];
			pieces.Index = data.pieceIndex[i];
			pieces.CurrAmount = data.pieceAmount[i];
			var cuePieceTable = TableUtil.cuePieceTable(pieces.Index);
            if(cuePieceTable == null)
			{
				return null;
			}
			var cueTable = TableUtil.cueTable(cuePieceTable.piece_CueIndex); 
			BS_CUE_EVOLUTION evolvedCue = TableUtil.EvolutionTable(cueTable.index, cuePieceTable.piece_Evolution);
			pieces.CompleteAmount = cuePieceTable.piece_Count;
			pieces.CueCompleteLvl = cuePieceTable.piece_Lv;
			pieces.Grade = cuePieceTable.piece_Evolution;
			pieces.Rareness = cueTable.Rareness;
			pieces.CueIndex = cueTable.index;
			pieces.Image = CueUtils.CueTextureByEvolutionTable(evolvedCue);
			pieces.Name = Localization.Get(evolvedCue.Cue_Name.ToString());
			pieces.CueSpecialityType = cueTable.Speciality_ID;

			return pieces;
			
		}


		/// <summary>
		/// Builds a standalone piece for display. It is not stored and does not check whether the
		/// table row is missing.
		/// </summary>
		public static CuePieceData CreateSingleMissionPieces(int index, int amount)
		{
			CuePieceData newPiece = new CuePieceData();
			newPiece.Index = index;
			newPiece.CurrAmount = amount;

			BS_CUE_PIECE cuePieceTable = TableUtil.cuePieceTable(newPiece.Index);
			BS_CUETABLE cueTable = TableUtil.cueTable(cuePieceTable.piece_CueIndex); 
			BS_CUE_EVOLUTION evolvedCue = TableUtil.EvolutionTable(cueTable.index, cuePieceTable.piece_Evolution);
			
			newPiece.CueIndex = cueTable.index;
			newPiece.Grade = cuePieceTable.piece_Evolution;
			newPiece.Image = CueUtils.CueTextureByEvolutionTable(evolvedCue);
			newPiece.Name = Localization.Get(evolvedCue.Cue_Name.ToString());

			return newPiece;
		}



		/// <summary>
		/// If the serial is already known, both views are refreshed with the same object. For a new
		/// serial whose index is already present, the piece is stored only by serial and the index
		/// view keeps its older object.
		/// </summary>
		public static void CreateCuePieceData(rs_piece_create data)
		{
			CuePieceSerials.Add(data.pieceSerial);
			//큐 조각 데이터가 있을 때에는 갱신
			if(MyCuePiecesSerial.ContainsKey(data.pieceSerial))
			{
				LogFile.Write("큐 조각 인벤에 존재하는데 rs_piece_create 시도: " + data.pieceSerial + "\n cue piece create 개수: " + data.pieceAmount);
				var cuePieceData = CreatePiece(data, MyCuePiecesSerial[data.pieceSerial]);
				MyCuePiecesSerial[data.pieceSerial] = cuePieceData;
				//cheatkey.piece += percel.amount를 하기 때문에 pieceIndex의 갱신이 꼭 필요하다.
				MyCuePiecesIndex[data.pieceIndex] = cuePieceData;
			}
			//기존 큐 조각 데이터가 없을 때에는 새로 생성
			else
			{
				var newCuePieceData = new CuePieceData();
				newCuePieceData = CreatePiece(data, newCuePieceData);
				MyCuePiecesSerial.Add(data.pieceSerial, newCuePieceData);
				if(MyCuePiecesIndex.ContainsKey(data.pieceIndex))
				{
					GeneralUtils.DebugPopup("MyCuePiecesSerial 없는데 MyCuePiecesIndex 이미 생성된 cue piece data 처리: " + data.pieceIndex + "\n cue piece create 개수: " + data.pieceAmount);
					return;
				}
				MyCuePiecesIndex.Add(data.pieceIndex, newCuePieceData);
				
			}
		}

		/// <summary>
		/// Same mapping as CreatePieces, but it does not check whether the piece table row is
		/// missing.
		/// </summary>
		static CuePieceData CreatePiece(rs_piece_create data, CuePieceData pieces)
		{
			//serial에 해당하는 큐파편 정보를 갱신함
			pieces.Serial = data.pieceSerial;
			pieces.Index = data.pieceIndex;
			pieces.CurrAmount = data.pieceAmount;
			var cuePieceTable = TableUtil.cuePieceTable(pieces.Index);
			var cueTable = TableUtil.cueTable(cuePieceTable.piece_CueIndex); 
			BS_CUE_EVOLUTION evolvedCue = TableUtil.EvolutionTable(cueTable.index, cuePieceTable.piece_Evolution);
			
			pieces.CueIndex = cueTable.index;
			pieces.CompleteAmount = cuePieceTable.piece_Count;
			pieces.CueCompleteLvl = cuePieceTable.piece_Lv;
			pieces.Grade = cuePieceTable.piece_Evolution;
			pieces.Rareness = cueTable.Rareness;
			pieces.Image = CueUtils.CueTextureByEvolutionTable(evolvedCue);
			pieces.Name = Localization.Get(evolvedCue.Cue_Name.ToString());
			pieces.CueSpecialityType = cueTable.Speciality_ID;
			
			return pieces;
			
		}

		/// <summary>
		/// Only the amount changes. The index dictionary holds the same object, so it sees the new
		/// amount as well.
		/// </summary>
		public static void UpdateCuePieceData(rs_piece_update data)
		{
			if(!MyCuePiecesSerial.ContainsKey(data.pieceSerial))
			{
				GeneralUtils.DebugPopup("큐 피스 인벤에 없는데 rs_piece_update 시도: " + data.pieceSerial + "\n cue piece update 개수: " + data.pieceAmount);
				return;
			}
			MyCuePiecesSerial[data.pieceSerial].CurrAmount = data.pieceAmount;
		}
	}
}

//소모 큐파편, 소모 캐쉬큐의 정보를 보여준다
public class MaterialData
{
	/// <summary>
	/// Describes a consumable cue piece or cash cue shown for selection.
	/// </summary>
	public long Serial;
	public int Index;
	public int Count;
	int selectionCount;

	/// <summary>
	/// Reading a negative stored count returns 0 and also writes 0 back. For example, setting -3
	/// and then reading returns 0 and leaves the field at 0.
	/// </summary>
	public int SelectionCount
	{
		get
		{
			if(selectionCount < 0)
			{
				return selectionCount = 0;
			}
			else
			{
				return selectionCount;
			}
			
		}
		set
		{

			selectionCount = value;
		}
	}
}
