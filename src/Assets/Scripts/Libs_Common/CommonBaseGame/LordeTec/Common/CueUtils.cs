/*
 * Static helpers and extension methods that turn cue records and table rows into UI values:
 * display names, sprite names, cached textures, stat arrays, experience totals and effect objects.
 * They also give yes/no answers for level-up, stat-up, evolution, transcendence, disassembly and
 * piece crafting. Most public methods first pass the cue through IsInvalidCue, which shows a debug
 * popup and makes the caller return a fallback value instead of reading tables. The static fields
 * are scratch state and caches shared by every call, so each check or lookup overwrites what the
 * previous call left there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LordeTec
{
	public static class CueUtils
	{
		#region STATIC_FIELD
		/// <summary>
		/// Shared by IsInvalidCue and IsInvalidCuePieceIndex; each resets it to empty first, and a
		/// non-empty value afterwards means validation failed.
		/// </summary>
		private static string debugMessage;
		/// <summary>
		/// Overwritten by the experience methods with the current cue's table row; it holds only
		/// the last cue looked up.
		/// </summary>
		private static BS_CUETABLE cueTable;

		private static CueEffectMananger inGameCueEffectMananger;
		private static CueEffectMananger cueEffectMananger;
		/// <summary>
		/// Texture cache keyed by evolution index, or index + 10000 for full-cut textures; nothing
		/// here removes entries, so a texture stays cached once loaded.
		/// </summary>
		private static Dictionary<int, Texture2D> cachedCueTexture = new Dictionary<int, Texture2D>();
		/// <summary>
		/// Scratch set for CueUpgradeCheck; a HashSet of bools only records whether true and/or
		/// false occurred.
		/// </summary>
		private static HashSet<bool> cueUpgradable = new HashSet<bool>();

		/// <summary>
		/// Three-state scratch set for the stat checks: false marks a missing material, true an
		/// available one, and null marks a stat already at max level.
		/// </summary>
		private static HashSet<bool?> enoughMaterialCheck = new HashSet<bool?>();
		private static BS_BASE_STATS currStatTable;

		private static BS_CUE_EVOLUTION originalCueTable;
		private static Dictionary<long, CueData> cueMaterial = new Dictionary<long, CueData>();

		private static BS_CUE_PIECE cuePieceTable;
		#endregion STATIC_FIELD

		#region STATIC_METHOD
		/// <summary>
		/// Returns true, after showing a popup, on the first failure in order: null cue, Index
		/// below 1000, no evolution row, no cue table row. Because the checks short-circuit, a null
		/// cue never reaches the table lookups.
		/// </summary>
		private static bool IsInvalidCue(CueData cueData)
		{
			debugMessage = string.Empty;

			if (cueData == null)
			{
				debugMessage = "큐 데이터 null exception";
			}
			else if (cueData.Index < 1000)
			{
				debugMessage = "큐 Index 오류";
			}
			else if (TableUtil.EvolutionTable(cueData) == null)
			{
				debugMessage = "큐 EvolutionTable 오류";
			}
			else if (TableUtil.cueTable(cueData.Index) == null)
			{
				debugMessage = "큐 CueTable 오류";
			}

			if (string.IsNullOrEmpty(debugMessage) == false)
			{
				GeneralUtils.DebugPopup(debugMessage);
				return true;
			}

			return false;
		}

		/// <summary>
		/// POWER, SPIN, AIM and TIME each map to their own localization key; any other value falls
		/// back to the POWER key.
		/// </summary>
		private static string CueSpecialityString(CueStat speciality)
		{
			switch (speciality)
			{
				case CueStat.POWER: return Localization.Get("25000001");
				case CueStat.SPIN: return Localization.Get("25000003");
				case CueStat.AIM: return Localization.Get("25000002");
				case CueStat.TIME: return Localization.Get("25000004");
				default: return Localization.Get("25000001");
			}
		}


		/// <summary>
		/// Arena_Type selects the rule set; all three types also require Grade 6 or more and
		/// CurrLvl at MaxLvl. Example: Arena_Type 1, Rareness 4, TranscendRank 0, Grade 6, CurrLvl
		/// equal to MaxLvl gives true, while TranscendRank 1 at Rareness 4 gives false. Unknown
		/// arena types always return false.
		/// </summary>
		public static bool IsReadyToTranscend(CueData cueData)
		{
			// 큐 퀘스트 미완료
			if (cueData.RemainingTime > 0) return false;

			switch (TableUtil.CueTable(cueData).Arena_Type)
			{
				case 0:	// 일반큐
					// 이미 초월한 큐일 경우
					if (cueData.TranscendRank > 0) return false;
					// 초월진영 큐가 아님
					if (cueData.Rareness < 5) return false;
					// 최대 강화단계가 아님
					if (cueData.Grade < 6) return false;
					// 최대레벨이 아님
					if (cueData.CurrLvl < cueData.MaxLvl) return false;
					return true;
				case 1:	// 랭크큐
					// 이미 최고 랭크이면 false
					if (cueData.TranscendRank > 1 && cueData.Rareness == 5) return false;
					// 이미 초월한 큐이면 false 
					if (cueData.TranscendRank > 0 && cueData.Rareness == 4) return false;
					// 초월진영 큐가 아님
					if (cueData.Rareness < 4) return false;
					// 최대 강화단계가 아님
					if (cueData.Grade < 6) return false;
					// 최대레벨이 아님
					if (cueData.CurrLvl < cueData.MaxLvl) return false;
					return true;
				case 2:	// PVP큐
					// 같은 진영에서는 최고 랭크이면 진화못함
					if (cueData.TranscendRank >= 2 && cueData.Rareness >= 6) return false;
					// 랭크큐에서 가장 높은 단계까지 진화했으면 진화못함
					if (cueData.TranscendRank > 1 && cueData.Rareness == 5) return false;
					// pvp큐에서 1단계까지 진화했으면 진화못함
					if (cueData.TranscendRank > 0 && cueData.Rareness == 4) return false;
					// 초월진영 큐가 아님
					if (cueData.Rareness < 4) return false;
					// 최대 강화단계가 아님
					if (cueData.Grade < 6) return false;
					// 최대레벨이 아님
					if (cueData.CurrLvl < cueData.MaxLvl) return false;
					return true;
				default:
					return false;
			}
		}

		#region Cue Common UI Utility Method
		public static string CueName(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return string.Empty;
			// Cue_Name is a numeric id, converted to a string and used as the localization key.
			return Localization.Get(TableUtil.EvolutionTable(cueData).Cue_Name.ToString());
		}

		public static string CueInfoText(this CueData cueData)
		{
			// Returns Info directly, without the IsInvalidCue check the other accessors run.
			return cueData.Info;
		}

		/// <summary>
		/// Collapses the 1–8 grade scale into four sprite colour steps. Example: grade 4 gives 3,
		/// so CueGradeSprite(4) is "cue_grade_3". Out-of-range grades show a popup and pass through
		/// unchanged.
		/// </summary>
		private static int GradeToColor(int grade)
		{
			switch (grade)
			{
				// Common, Uncommon
				case 1:
				case 2:
					return 1;
				// Rare, Super Rare, Legendary
				case 3:
				case 4:
				case 5:
					return 3;
				// Ancient, Divine
				case 6:
				case 7:
					return 4;
				// Mythic
				case 8:
					return 5;
				default:
					GeneralUtils.DebugPopup("큐 Grade 값 에러 Grade = " + grade);
					return grade;
			}
		}

		/// <summary>
		/// Values 1 and 3 to 8 map to their own sprite name; any other value shows a debug popup
		/// and falls back to "cue_grade_text_2".
		/// </summary>
		public static string CueRarenessSprite(int rarity)
		{
			switch (rarity)
			{
				case 1:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
					return "cue_grade_text_" + rarity;
				default:
					GeneralUtils.DebugPopup("큐 희귀도 값 에러");
					return "cue_grade_text_" + 2;
			}
		}

		public static string CueGradeSprite(int grade)
		{
			return "cue_grade_" + GradeToColor(grade);
		}

		public static string UpgradeGradeSprite(int grade)
		{
			return "upgrade_grade_" + GradeToColor(grade);
		}

		/// <summary>
		/// Turns on the first grade child sprites and turns off the rest; every child must carry a
		/// UISprite. Example: grade 3 with five children lights children 0–2 and dims 3–4, and
		/// grade 0 or less dims them all.
		/// </summary>
		public static void SetCueGrade(this Transform transform, int grade)
		{
			if (transform == null)
			{
				GeneralUtils.DebugPopup("큐 Grade Transform null exception");
				return;
			}

			for (int gradeChildCount = 0; gradeChildCount < transform.childCount; gradeChildCount++)
			{
				if (gradeChildCount > grade - 1)
				{
					transform.GetChild(gradeChildCount).GetComponent<UISprite>().spriteName = "cue_grade_off";
				}
				else
				{
					transform.GetChild(gradeChildCount).GetComponent<UISprite>().spriteName = "cue_grade_on";
				}
			}
		}

		/// <summary>
		/// Values outside the listed cases show a debug popup and fall back to the aim sprite.
		/// </summary>
		public static string CueSpecialitySprite(CueStat speciality)
		{
			switch (speciality)
			{
				case CueStat.POWER: return "special_power";
				case CueStat.SPIN: return "special_spin";
				case CueStat.AIM: return "special_aim";
				case CueStat.TIME: return "special_time";
				// 마크 초기화
				case CueStat.UNDEFINED: return string.Empty;
				default:
					GeneralUtils.DebugPopup("큐 Speciality 값 에러");
					return "special_aim";
			}
		}

		public static Texture2D CueTexture(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return null;
			return CueTextureByEvolutionTable(TableUtil.EvolutionTable(cueData));
		}

		public static Texture2D CueTextureByEvolutionTable(this BS_CUE_EVOLUTION BS_CUE_EVOLUTION)
		{
			return CueTextureByEvolutionTable(BS_CUE_EVOLUTION, false);
		}

		/// <summary>
		/// Only the two Cue_File names listed below have a "_full" texture; for any other cue,
		/// useFull is ignored and the normal texture is returned. The full texture is cached under
		/// index + 10000, for example 11234 for index 1234, so both variants of the same cue can be
		/// cached side by side.
		/// </summary>
		public static Texture2D CueTextureByEvolutionTable(this BS_CUE_EVOLUTION BS_CUE_EVOLUTION, bool useFull)
		{
			if (BS_CUE_EVOLUTION == null)
			{
				GeneralUtils.DebugPopup("큐 EvolutionTable 에러");
				return null;
			}
			
			// 풀 컷 텍스쳐를 사용하는 경우
			if (useFull == true)
			{
				// 데스나이트, 궁니르 큐는 풀 컷 텍스쳐가 있어서 예외처리
				if (BS_CUE_EVOLUTION.Cue_File == "Cue_deathknight" ||
					BS_CUE_EVOLUTION.Cue_File == "Cue_gungnir")
				{
					var tableHashFull = BS_CUE_EVOLUTION.index + 10000;

					if (cachedCueTexture.ContainsKey(tableHashFull))
					{
						return cachedCueTexture[tableHashFull];
					}

					var gameObjectFull = (Texture2D)ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Cue/" + BS_CUE_EVOLUTION.Cue_File + "_full.png");
					// Whatever LoadAsset returns is cached, so later calls return the same object
					// without loading again.
					cachedCueTexture.Add(tableHashFull, gameObjectFull);

					return gameObjectFull;
				}
			}
			
			int tableHash = BS_CUE_EVOLUTION.index;

			if (cachedCueTexture.ContainsKey(tableHash))
			{
				return cachedCueTexture[tableHash];
			}

			var gameObject = (Texture2D)ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Table/UI_Cue/" + BS_CUE_EVOLUTION.Cue_File + ".png");
			cachedCueTexture.Add(tableHash, gameObject);

			return gameObject;
		}

		/// <summary>
		/// Reads the level-stat row for the cue's LvlUp_ID at CurrLvl; an invalid cue yields
		/// {1,1,1,1} so UI bars still have a value.
		/// </summary>
		public static int[] GetCurrentBaseStats(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return new int[4] { 1, 1, 1, 1 };
			return TableUtil.CueLvlStats[TableUtil.cueTable(cueData.Index).LvlUp_ID][cueData.CurrLvl];
		}

		/// <summary>
		/// Array order is power, aim, spin, time. Each entry reads that stat's table at the cue's
		/// own level for that stat in CurrStatLvs, which must hold four entries.
		/// </summary>
		public static int[] GetCurrentExtraStats(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return new int[4] { 1, 1, 1, 1 };
			var currentExtraStats = new int[4];
			var cueTable = TableUtil.cueTable(cueData.Index);
			currentExtraStats[0] = TableUtil.StatsPower[cueTable.Power_ID][cueData.CurrStatLvs[0]].Param;
			currentExtraStats[1] = TableUtil.StatsAim[cueTable.Aim_ID][cueData.CurrStatLvs[1]].Param;
			currentExtraStats[2] = TableUtil.StatsSpin[cueTable.Spin_ID][cueData.CurrStatLvs[2]].Param;
			currentExtraStats[3] = TableUtil.StatsTime[cueTable.Time_ID][cueData.CurrStatLvs[3]].Param;
			return currentExtraStats;
		}
		public static int[] GetMaxBaseStats(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return new int[4] { 1, 1, 1, 1 };
			return TableUtil.CueLvlStats[TableUtil.cueTable(cueData.Index).LvlUp_ID][cueData.MaxLvl];
		}

		/// <summary>
		/// Unlike the current-stat version, all four stats are read at MaxLvl rather than at their
		/// own stat levels.
		/// </summary>
		public static int[] GetMaxExtraStats(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return new int[4] { 1, 1, 1, 1 };
			var maxExtraStats = new int[4];
			var cueTable = TableUtil.cueTable(cueData.Index);
			maxExtraStats[0] = TableUtil.StatsPower[cueTable.Power_ID][cueData.MaxLvl].Param;
			maxExtraStats[1] = TableUtil.StatsAim[cueTable.Aim_ID][cueData.MaxLvl].Param;
			maxExtraStats[2] = TableUtil.StatsSpin[cueTable.Spin_ID][cueData.MaxLvl].Param;
			maxExtraStats[3] = TableUtil.StatsTime[cueTable.Time_ID][cueData.MaxLvl].Param;
			return maxExtraStats;
		}

		/// <summary>
		/// CueLvlExp[LvlUp_ID][level] is the experience needed to go from that level to the next;
		/// at MaxLvl there is no next level, so 0 is returned.
		/// </summary>
		public static int GetNextLvlExp(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return 0;
			cueTable = TableUtil.cueTable(cueData.Index);

			// 최대 레벨인 경우
			if (cueData.CurrLvl == cueData.MaxLvl) return 0;

			return TableUtil.CueLvlExp[cueTable.LvlUp_ID][cueData.CurrLvl];
		}

		/// <summary>
		/// Looks ahead additonalLvl levels; reaching or passing MaxLvl returns 0, so a caller
		/// looping over levels can stop on 0.
		/// </summary>
		public static int GetNextLvlExp(this CueData cueData, int additonalLvl)
		{
			if (IsInvalidCue(cueData)) return 0;
			cueTable = TableUtil.cueTable(cueData.Index);

			// 최대 레벨인 경우
			if (cueData.CurrLvl + additonalLvl >= cueData.MaxLvl) return 0;

			return TableUtil.CueLvlExp[cueTable.LvlUp_ID][cueData.CurrLvl + additonalLvl];
		}

		/// <summary>
		/// Adds what is left of the current level to the full cost of every later level below
		/// MaxLvl. Example: CurrLvl 3, MaxLvl 5, CurrExp 40, costs 100 at level 3 and 150 at level
		/// 4: 100 − 40 = 60, plus 150 gives 210.
		/// </summary>
		public static int GetRemainingMaxLvlExp(this CueData cueData)
		{
			if (IsInvalidCue(cueData)) return 0;
			cueTable = TableUtil.cueTable(cueData.Index);

			// 최대 레벨인 경우
			if (cueData.CurrLvl == cueData.MaxLvl) return 0;

			int remainingMaxLvlExp = cueData.GetNextLvlExp() - (int)cueData.CurrExp;

			for (int nextLvl = cueData.CurrLvl + 1; nextLvl < cueData.MaxLvl; nextLvl++)
			{
				remainingMaxLvlExp += TableUtil.CueLvlExp[cueTable.LvlUp_ID][nextLvl];
			}

			return remainingMaxLvlExp;
		}

		public static GameObject AddCueEffect(Transform cueTransform, BS_CUE_EVOLUTION cueEvolutionTable)
		{
			return AddCueEffect(cueTransform, cueEvolutionTable, "_SHOP.prefab");
		}

		public static GameObject AddCueEffectUpgrade(Transform cueTransform, BS_CUE_EVOLUTION cueEvolutionTable)
		{
			return AddCueEffect(cueTransform, cueEvolutionTable, "_UPGRADE.prefab");
		}

		/// <summary>
		/// The instance goes into the caller's cueFX and is then passed by ref to InitEffect.
		/// Whatever cueFX holds afterwards is returned.
		/// </summary>
		public static GameObject AddCueEffectInGame(Transform cueTransform, ref GameObject cueFX, BS_CUE_EVOLUTION cueEvolutionTable)
		{
			if (cueTransform == null)
			{
				GeneralUtils.DebugPopup("큐 이펙트 Add Transform null exception");
				return null;
			}

			if (cueEvolutionTable == null)
			{
				GeneralUtils.DebugPopup("큐 이펙트 EvolutionTable null exception");
				return null;
			}

			// For "NONE" nothing is loaded; the manager stored by the last in-game call, if any,
			// is told to show no effect.
			if (cueEvolutionTable.Cue_Effect_File == "NONE")
			{
				if (inGameCueEffectMananger != null)
				{
					inGameCueEffectMananger.NoFX();
				}

				return null;
			}

			cueFX = (GameObject)ScriptSingleton<AssetFiles>.Instant.LoadAsset(cueEvolutionTable.Cue_Effect_Path + cueEvolutionTable.Cue_Effect_File + ".prefab");
			cueFX = (GameObject)AssetObject.CreateAsset(cueFX);
			// The effect is created inactive, parented under the cue as its first child, and reset
			// to identity scale, rotation and position so it lines up with the cue.
			cueFX.SetActive(false);

			var cueObjectTransform = cueFX.transform;
			cueObjectTransform.parent = cueTransform;
			cueObjectTransform.SetSiblingIndex(0);
			cueObjectTransform.localScale = Vector3.one;
			cueObjectTransform.localRotation = Quaternion.Euler(Vector3.zero);
			cueObjectTransform.localPosition = Vector3.zero;

			// Table colours are 0–255 bytes, scaled to Unity's 0–1 range. Example: 255, 128, 0
			// gives roughly (1, 0.502, 0).
			var _cueEffectColor = new Color(cueEvolutionTable.Red / 255f, cueEvolutionTable.Green / 255f, cueEvolutionTable.Blue / 255f);

			// Reuses an existing manager on the cue object or adds one, and keeps it in the static
			// field for later "NONE" calls.
			inGameCueEffectMananger = cueTransform.GetComponent<CueEffectMananger>() ?? cueTransform.gameObject.AddComponent<CueEffectMananger>();

			if (inGameCueEffectMananger != null)
			{
				inGameCueEffectMananger.InitEffect(_cueEffectColor, ref cueFX);
			}
			else
			{
				GeneralUtils.DebugPopup("큐 이펙트 CueEffectManager null exception");
			}
			
			return cueFX;
		}

		#region PRIVATE_METHOD
		/// <summary>
		/// Shared by the shop and upgrade variants, which differ only in the prefab suffix. A
		/// missing prefab is logged and gives null rather than an exception.
		/// </summary>
		private static GameObject AddCueEffect(Transform cueTransform, BS_CUE_EVOLUTION cueEvolutionTable, string suffix)
		{
			if (cueTransform == null)
			{
				GeneralUtils.DebugPopup("큐 이펙트 Add Transform null exception");
				return null;
			}

			if (cueEvolutionTable == null)
			{
				GeneralUtils.DebugPopup("큐 이펙트 EvolutionTable null exception");
				return null;
			}

			if (cueEvolutionTable.Cue_Effect_File == "NONE")
			{
				return null;
			}

			GameObject cueObject = null;

			// The first load only tests whether the prefab exists; the second load supplies the
			// object that is instantiated.
			if (ScriptSingleton<AssetFiles>.Instant.LoadAsset(cueEvolutionTable.Cue_Effect_Path + cueEvolutionTable.Cue_Effect_File + suffix) != null)
			{
				cueObject = (GameObject)ScriptSingleton<AssetFiles>.Instant.LoadAsset(cueEvolutionTable.Cue_Effect_Path + cueEvolutionTable.Cue_Effect_File + suffix);
				cueObject = (GameObject)AssetObject.CreateAsset(cueObject);
				cueObject.SetActive(false);

				var cueObjectTransform = cueObject.transform;
				cueObjectTransform.parent = cueTransform;
				cueObjectTransform.SetSiblingIndex(0);
				cueObjectTransform.localScale = Vector3.one;
				cueObjectTransform.localRotation = Quaternion.Euler(Vector3.zero);
				cueObjectTransform.localPosition = Vector3.zero;

				var _cueEffectColor = new Color(cueEvolutionTable.Red / 255f, cueEvolutionTable.Green / 255f, cueEvolutionTable.Blue / 255f);

				cueEffectMananger = cueTransform.GetComponent<CueEffectMananger>() ?? cueTransform.gameObject.AddComponent<CueEffectMananger>();

				if (cueEffectMananger != null)
				{
					cueEffectMananger.InitEffect(_cueEffectColor);
				}
				else
				{
					GeneralUtils.DebugPopup("큐 이펙트 CueEffectManager null exception");
				}
			}
			else
			{
				Debug.Log("큐 이펙트 파일명 오류 혹은 파일이 없습니다.");
			}

			return cueObject;
		}
		#endregion PRIVATE_METHOD

		/// <summary>
		/// A null source shows a popup and yields null; otherwise the four fields are copied into a
		/// new instance.
		/// </summary>
		public static MaterialData Clone(this MaterialData source)
		{
			if (source == null)
			{
				GeneralUtils.DebugPopup("MaterialData clone source data null exception");
				return null;
			}

			return new MaterialData
			{
				Index = source.Index,
				Count = source.Count,
				Serial = source.Serial,
				SelectionCount = source.SelectionCount
			};
		}


		/// <summary>
		/// Invalid cues yield null. Array members go through GeneralUtils.DeepClone, and the other
		/// listed members are assigned directly.
		/// </summary>
		public static CueData Clone(this CueData source)
		{
			if (IsInvalidCue(source)) return null;

			return new CueData
			{
				Index = source.Index,
				CurrLvl = source.CurrLvl,
				CurrExp = source.CurrExp,
				CurrStatLvs = GeneralUtils.DeepClone(source.CurrStatLvs),
				CurrBaseStats = GeneralUtils.DeepClone(source.CurrBaseStats),
				CurrExtraStats = GeneralUtils.DeepClone(source.CurrExtraStats),
				MaxBaseStats = GeneralUtils.DeepClone(source.MaxBaseStats),
				MaxExtraStats = GeneralUtils.DeepClone(source.MaxExtraStats),
				MaxLvl = source.MaxLvl,
				MaxExp = source.MaxExp,
				Serial = source.Serial,
				Owned = source.Owned,
				Selected = source.Selected,
				Permanent = source.Permanent,
				RemainingTime = source.RemainingTime,
				Info = source.Info,
				Name = source.Name,
				Grade = source.Grade,
				CueIndex = source.CueIndex,
				Rareness = source.Rareness,
				Image = source.Image
			};
		}


		/// <summary>
		/// All three checks run every time, not short-circuited. The set is cleared first so
		/// results from an earlier cue cannot leak in, and any true result makes the cue
		/// upgradable.
		/// </summary>
		public static bool CueUpgradeCheck(CueData cueData)
		{
			if (IsInvalidCue(cueData)) return false;
			cueUpgradable.Clear();

			cueUpgradable.Add(CueLvlUpCheck(cueData));
			cueUpgradable.Add(CueStatLvlUpCheck(cueData));
			cueUpgradable.Add(CueEvolutionCheck(cueData));

			// HashSet의 아이템중 하나라도 true 일 때,
			if (cueUpgradable.Contains(true)) return true;
			return false;
		}


		/// <summary>
		/// Compares the experience still needed for the next level against the total from owned
		/// upgrade materials. Example: need 500, have 200, so 300 remain; 3 materials worth 50 each
		/// and 2 worth 100 give 350, so the result is true.
		/// </summary>
		public static bool CueLvlUpCheck(CueData cueData)
		{
			if (IsInvalidCue(cueData)) return false;
			// 최대 레벨인 경우
			if (cueData.GetNextLvlExp() == 0) return false;
			if (cueData.Permanent == false) return false;

			// 레벨업에 필요한 잔여 exp
			var nextLvlRemainingExp = cueData.GetNextLvlExp() - (int)cueData.CurrExp;
			// 재료에서 얻을 수 있는 exp 총합
			var materialExpResult = 0;

			for (int i = 0; i < UIDefine.CueUpgradeMaterialIndex.Length; i++)
			{
				if (InventoryModel.MyMaterialsIndex.ContainsKey(UIDefine.CueUpgradeMaterialIndex[i]) == false) continue;
				var myMaterial = InventoryModel.MyMaterialsIndex[UIDefine.CueUpgradeMaterialIndex[i]];
				// Each owned material contributes its count times the table's Param1 value;
				// materials not in inventory are skipped.
				materialExpResult += myMaterial.Count * TableUtil.materialTable(myMaterial.Index).Param1;
			}

			if (nextLvlRemainingExp <= materialExpResult) return true;

			return false;
		}


		/// <summary>
		/// Returns true as soon as any one of the four stats can be raised. The stat table row at
		/// the current stat level is read before the max-level test, so that row must exist even at
		/// max.
		/// </summary>
		public static bool CueStatLvlUpCheck(CueData cueData)
		{
			if (IsInvalidCue(cueData)) return false;
			if (cueData.Permanent == false) return false;

			for (int stat = 0; stat < 4; stat++)
			{
				enoughMaterialCheck.Clear();

				currStatTable = TableUtil.StatsTables[stat][TableUtil.CueTable(cueData).Stat_ID[stat]][cueData.CurrStatLvs[stat]];

				// Adding null blocks this stat whatever the material results are.
				if (cueData.CurrStatLvs[stat] >= cueData.MaxLvl)
				{
					// 큐의 스탯 최대 레벨에 도달해 있는 경우에는 false
					enoughMaterialCheck.Add(null);
				}

				for (int i = 0; i < currStatTable.RequiredMaterials_ID.Length; i++)
				{
					if (currStatTable.RequiredMaterials_ID[i] != 0)
					{
						// A material counts only if enough are owned and the stat level is still
						// below the cue's level; otherwise the stat is capped by CurrLvl.
						if (InventoryModel.MaterialCount(currStatTable.RequiredMaterials_ID[i]) >= currStatTable.RequiredMaterials_Count[i] && cueData.CurrStatLvs[stat] < cueData.CurrLvl)
						{
							enoughMaterialCheck.Add(true);
						}
						else
						{
							enoughMaterialCheck.Add(false);
						}
					}
				}

				// A stat whose required material IDs are all 0 leaves the set empty and therefore
				// passes here.
				if (enoughMaterialCheck.Contains(false) == false && enoughMaterialCheck.Contains(null) == false)
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Gives a per-stat result instead of a single yes/no; index order matches StatsTables, and
		/// an invalid cue yields all false.
		/// </summary>
		public static bool[] CueStatIndividualLvlUpCheck(CueData cueData)
		{
			if(IsInvalidCue(cueData)) return new bool[4] { false, false, false, false };
			var statResult = new bool[4];

			for (int stat = 0; stat < 4; stat++)
			{
				enoughMaterialCheck.Clear();

				currStatTable = TableUtil.StatsTables[stat][TableUtil.CueTable(cueData).Stat_ID[stat]][cueData.CurrStatLvs[stat]];

				if (cueData.CurrStatLvs[stat] >= cueData.MaxLvl)
				{
					// 큐의 스탯 최대 레벨에 도달해 있는 경우에는 false
					statResult[stat] = false;
					continue;
				}

				for (int i = 0; i < currStatTable.RequiredMaterials_ID.Length; i++)
				{
					if (currStatTable.RequiredMaterials_ID[i] != 0)
					{
						if (InventoryModel.MaterialCount(currStatTable.RequiredMaterials_ID[i]) >= currStatTable.RequiredMaterials_Count[i] && cueData.CurrStatLvs[stat] < cueData.CurrLvl)
						{
							enoughMaterialCheck.Add(true);
						}
						else
						{
							enoughMaterialCheck.Add(false);
						}
					}
				}


				// Unlike CueStatLvlUpCheck, this needs at least one satisfied material, so a stat
				// with no required materials stays false. Permanent is checked per stat here.
				if (enoughMaterialCheck.Contains(false) == false &&
					enoughMaterialCheck.Contains(true) == true &&
					cueData.Permanent == true)
				{
					statResult[stat] = true;
				}
				else
				{
					statResult[stat] = false;
				}				
			}

			return statResult;
		}

		/// <summary>
		/// Collects up to Material_Count distinct usable cues from the player's collection, taking
		/// at most one new cue per pass, and requires the full count. A Material_Count of 0 gives
		/// false because at least one material is required.
		/// </summary>
		public static bool CueEvolutionCheck(CueData cueData)
		{
			if (IsInvalidCue(cueData)) return false;
			if (cueData.CurrLvl != cueData.MaxLvl) return false;
			if (cueData.Permanent == false) return false;

			cueMaterial.Clear();
			originalCueTable = TableUtil.EvolutionTable(cueData);

			for (int materialCount = 0; materialCount < originalCueTable.Material_Count; materialCount++)
			{
				foreach (var materialCueData in CueModel.MyCueData.Values)
				{
					if (IsInvalidCueMaterial(materialCueData, cueData) == true) continue;

					// 이미 추가된 큐인 경우
					if (cueMaterial.ContainsKey(materialCueData.Serial)) continue;

					cueMaterial.Add(materialCueData.Serial, materialCueData);
					break;
				}
			}

			if (cueMaterial.Count > 0 && cueMaterial.Count >= originalCueTable.Material_Count)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true when cueData cannot be spent on currentCueData. Below grade 6, the
		/// candidate's evolution index must equal the Material_ID found by following
		/// currentCueData's evolution Material_ID to another evolution row. It must also be a
		/// different serial, permanent and not equipped. At grade 6 or more, any cue that passes
		/// IsInvalidCue is accepted.
		/// </summary>
		public static bool IsInvalidCueMaterial(CueData cueData, CueData currentCueData)
		{
			if (IsInvalidCue(cueData) || IsInvalidCue(currentCueData)) return true;
			if (currentCueData.Grade < 6)
			{
				return TableUtil.EvolutionTable(cueData).index !=
					TableUtil.cueEvolutionTable(TableUtil.EvolutionTable(currentCueData).Material_ID).Material_ID ||
					cueData.Serial == currentCueData.Serial ||
					cueData.Permanent == false ||
					CueModel.IsMyEquippedCue(cueData.Serial);
			}

			return false;
		}

		/// <summary>
		/// Checks run in a fixed order and only the first failing reason is shown as a toast. The
		/// last check refuses when one or fewer permanent cues are owned.
		/// </summary>
		public static bool IsCueDisassemblePossible(CueData cueData)
		{
			if (IsInvalidCue(cueData)) return false;

			// 기간제일 경우
			if (cueData.Permanent == false)
			{
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000246")); // 영구 보유중인 장비가 아닙니다.
				return false;
			}

			// 장착중일 경우
			if (CueModel.IsMyEquippedCue(cueData.Serial))
			{
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000377")); // 장착한 큐는 분해할 수 없습니다.
				return false;
			}

			// 마지막 큐일 경우
			if (CueModel.MyPermanentCueSerials.Count <= 1)
			{
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000378")); // 마지막 큐는 분해할 수 없습니다.
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds a string sort key: "0" for equipped cues and "1" for others, then the inverted
		/// grade, rareness and level, then Index, so higher values sort first as text. Example:
		/// equipped, Grade 6, Rareness 5, CurrLvl 30, Index 1001 gives "045701001".
		/// </summary>
		public static string CueOrderSort(CueData cueData)
		{
			if (IsInvalidCue(cueData)) return "0";
			var resultString = "00000000";

			if (CueModel.IsMyEquippedCue(cueData.Serial))
			{
				resultString = 0
								+ (10 - cueData.Grade).ToString()
								+ (10 - cueData.Rareness).ToString()
								+ (100 - cueData.CurrLvl).ToString()
								+ cueData.Index;
			}
			else
			{
				resultString = 1
								+ (10 - cueData.Grade).ToString()
								+ (10 - cueData.Rareness).ToString()
								+ (100 - cueData.CurrLvl).ToString()
								+ cueData.Index;
			}

			return resultString;
		}
		#endregion Cue Common UI Utility Method

		#region Cue Piece Common UI Utility Method
		/// <summary>
		/// Looks up the piece table before the range test and stores it in the shared field. The
		/// evolution check resolves the piece's cue index and evolution step to an evolution row.
		/// </summary>
		private static bool IsInvalidCuePieceIndex(int index)
		{
			debugMessage = string.Empty;
			cuePieceTable = TableUtil.cuePieceTable(index);

			if (index < 5000)
			{
				debugMessage = "큐 Piece Index 오류";
			}
			else if (cuePieceTable == null)
			{
				debugMessage = "큐 CuePieceTable 오류";
			}
			else if (TableUtil.EvolutionTable(TableUtil.cueTable(cuePieceTable.piece_CueIndex).index, cuePieceTable.piece_Evolution) == null)
			{
				debugMessage = "큐 CuePiece EvolutionTable 오류";
			}

			if (string.IsNullOrEmpty(debugMessage) == false)
			{
				GeneralUtils.DebugPopup(debugMessage);
				return true;
			}

			return false;
		}

		/// <summary>
		/// After validation the tables are looked up again, resolving piece → cue → evolution row →
		/// localized name.
		/// </summary>
		public static string CueNameFromCuePieceIndex(int cuePieceIndex)
		{
			if (IsInvalidCuePieceIndex(cuePieceIndex)) return string.Empty;
			var currCuePieceTable = TableUtil.cuePieceTable(cuePieceIndex);
			var currBsCueEvolution = TableUtil.EvolutionTable(TableUtil.cueTable(currCuePieceTable.piece_CueIndex).index, currCuePieceTable.piece_Evolution);
			return Localization.Get(currBsCueEvolution.Cue_Name.ToString());
		}


		public static Texture2D CueTextureFromCuePieceIndex(int cuePieceIndex)
		{
			if (IsInvalidCuePieceIndex(cuePieceIndex)) return null;
			var currCuePieceTable = TableUtil.cuePieceTable(cuePieceIndex);
			return CueTextureByEvolutionTable(TableUtil.EvolutionTable(TableUtil.cueTable(currCuePieceTable.piece_CueIndex).index,
				currCuePieceTable.piece_Evolution));
		}

		/// <summary>
		/// True if any owned piece entry has CurrAmount strictly above CompleteAmount; an empty
		/// collection or exact equality gives false.
		/// </summary>
		public static bool CuePieceCreatableCheck()
		{
			var dic = CueModel.MyCuePiecesSerial.Values;
			foreach (var item in dic)
			{
				if(item.CurrAmount > item.CompleteAmount)
				{
					return true;
				}
			}
			return false;
		}
		#endregion Cue Piece Common UI Utility Method
		#endregion STATIC_METHOD
	}
}
