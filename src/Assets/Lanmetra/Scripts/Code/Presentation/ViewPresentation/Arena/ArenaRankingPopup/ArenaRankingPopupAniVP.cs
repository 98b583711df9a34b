using UnityEngine;

/// <summary>
/// Ani animation.
/// </summary>
public class ArenaRankingPopupAniVP : PopupVP {
	/// <summary>
	/// Inner list view that the animation controller hands to ArenaRankingPopupController.
	/// </summary>
	[Header("ViewPresentation")]
	public ArenaRankingPopupVP ArenaRankingPopupVP;//Class Arena ranking popup vp
}
