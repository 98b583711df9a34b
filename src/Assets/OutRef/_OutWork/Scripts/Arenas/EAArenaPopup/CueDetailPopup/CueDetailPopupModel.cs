/*
 * Keeps the cue shown in the detail popup and a map of its evolution family, keyed from 1 upward
 * and rebuilt each time the current cue is set.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class CueDetailPopupModel {

	public Dictionary<int, CueData> FamilyCueData = new Dictionary<int, CueData>();
	public CueData CurrentCueData { get; private set; }

	public CueDetailPopupModel() {
	}

	public void SetCurrentCueData(CueData cueData) {
		CurrentCueData = cueData;
		CreateFamilyCueData();
	}

	private void CreateFamilyCueData() {
		FamilyCueData.Clear();

		// Looked up by the Evolution_ID in the current cue's table row.
		var evolutionList = TableUtil.EvolutionInfo[TableUtil.cueTable(CurrentCueData.Index).Evolution_ID]; 

		for(int i = 1; i <= evolutionList.Count; i++) {
			var evolutionInfo = evolutionList[i];
			var cueTable = TableUtil.cueTable(CurrentCueData.Index);
			FamilyCueData.Add(i, CueModel.CreateLibraryCueData(cueTable, evolutionInfo.Grade));
		}
	}
}
