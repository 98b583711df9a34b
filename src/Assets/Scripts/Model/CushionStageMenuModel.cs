/*
 * Shared state for the carom stage menu: mission and page counts, the selected page and stage, and
 * each stage's reward items grouped by kind. Counts refresh on every mission-stage event. Reward
 * lists are built once in the constructor from the table.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class CushionStageMenuModel {

	/// <summary>
	/// Index of the last page, not a page count.
	/// </summary>
	public int TotalStageCount;
	public int TotalMissionCount;
	public int SelectedPage;
	/// <summary>
	/// -1 means no stage has been started; the controller uses this to decide whether to reset the
	/// selection.
	/// </summary>
	public int LastPlayedStage = -1;
	public int SelectedGroup = CAROM;
	public int SelectedStage = -1;
	public const int CAROM = 1;
	public const int POCKET = 2;
	public Dictionary<int,List<List<List<int>>>> SingleMissionRewardItems = new Dictionary<int, List<List<List<int>>>>();
	//[stageID][종류 index][정보]
	//종류 index 0 : Material,  1 : CuePiece,  2 : Money,  3 : Cue

	public CushionStageMenuModel() {
		// Stage counts are also refreshed directly below, because the handler ignores its
		// argument.
		ReferenceManager.MissionStageData += UpdateStageCount;
		
		UpdateStageCount(new rs_load_mission_stages());
		SingleMissionReward();
	}
	
	private void UpdateStageCount(rs_load_mission_stages Protocol) {
		TotalMissionCount = TableUtil.MissionStageTableListCount();
		// Rounds up to whole pages and subtracts one. For example, 20 missions give (27)/8 - 1 =
		// 2, so pages 0, 1 and 2.
		TotalStageCount = (TableUtil.MissionStageTableListCount() + 7)/8 - 1;
	}


	/// <summary>
	/// Keys are 1-based stage ids, matching missionStageTable lookups. Each key gets four lists in
	/// the kind order noted above. Each reward becomes [rewardIndex, rewardParam1], and None,
	/// Accessory and Table rewards add nothing.
	/// </summary>
	private void SingleMissionReward(){
		for (int i = 0; i < TableUtil.MissionStageTableListCount(); i++) {
			LordeTec.BS_MISSIONSTAGE stageInfo = TableUtil.missionStageTable(CAROM, i+1);
			SingleMissionRewardItems.Add (i + 1, new  List<List<List<int>>>());
			for (int k = 0; k < 4; k++) {
				SingleMissionRewardItems[i + 1].Add(new  List<List<int>>());
			}

			for (int j = 0; j < stageInfo.rewardCount; j ++) {
				List<int> Reward = new List<int>();
				switch (stageInfo.rewardType[j]) {
				case LordeTec.BS_DATA.SINGLE_MISSION_REWARD_TYPE.None:
					break;
				case LordeTec.BS_DATA.SINGLE_MISSION_REWARD_TYPE.Money:
					Reward.Add(stageInfo.rewardIndex[j]);
					Reward.Add(stageInfo.rewardParam1[j]);
					SingleMissionRewardItems[i+1][2].Add(Reward);
					break;
				case LordeTec.BS_DATA.SINGLE_MISSION_REWARD_TYPE.Cue:
					Reward.Add(stageInfo.rewardIndex[j]);
					Reward.Add(stageInfo.rewardParam1[j]);
					SingleMissionRewardItems[i+1][3].Add(Reward);
					break;
				case LordeTec.BS_DATA.SINGLE_MISSION_REWARD_TYPE.Accessory:
					break;
				case LordeTec.BS_DATA.SINGLE_MISSION_REWARD_TYPE.Table:
					break;
				case LordeTec.BS_DATA.SINGLE_MISSION_REWARD_TYPE.CuePiece:
					Reward.Add(stageInfo.rewardIndex[j]);
					Reward.Add(stageInfo.rewardParam1[j]);
					SingleMissionRewardItems[i+1][1].Add(Reward);
					break;
				case LordeTec.BS_DATA.SINGLE_MISSION_REWARD_TYPE.Material:
					Reward.Add(stageInfo.rewardIndex[j]);
					Reward.Add(stageInfo.rewardParam1[j]);
					SingleMissionRewardItems[i+1][0].Add(Reward);
					break;
				}
			}

		}
	}
}
