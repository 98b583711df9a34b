using UnityEngine;

/// <summary>
/// Arena ranking popup model.
/// </summary>
public class ArenaRankingPopupModel {
	
}
