/*
 * Holds the arena info popup's inspector references: four tab buttons with their content panels,
 * reward point labels for three arenas, and card combo labels. ArenaButtons and ArenaButtonFocuses
 * build their arrays on first call and cache them.
 */
using UnityEngine;

public class ArenaInfoPopupVP : PopupVP
{
	#region Tabs
	[Header("TabButtons")]
	public UIButtonX Summary;
	public UIButtonX Result;
	public UIButtonX Rules;
	public UIButtonX Information;
	
	[Header("TabContents")]
	public GameObject Summary_Obj;
	public GameObject Result_Obj;
	public GameObject Rules_Obj;
	public GameObject Information_Obj;
		
	private UIButtonX[] arenaButtons = null;
	private GameObject[] arenaButtonFocuses = null;
	
	public UIButtonX[] ArenaButtons()
	{
		if(arenaButtons == null)
		{
			// The order must match ArenaButtonFocuses, because the controller pairs the two arrays
			// by index.
			arenaButtons =  new UIButtonX[4]
			{
				Summary,
				Result, 
				Rules, 
				Information
			};
		}
		return arenaButtons;
	}
	
	public GameObject[] ArenaButtonFocuses()
	{
		if(arenaButtonFocuses == null)
		{
			arenaButtonFocuses = new GameObject[4]
			{
				Summary_Obj, 
				Result_Obj,
				Rules_Obj,
				Information_Obj
			};
		}
		return arenaButtonFocuses;
	}
	#endregion
	
	#region Arena Point
	/// <summary>
	/// Each array is filled from one row's RewardPoint values, one label per entry.
	/// </summary>
	[Header("ArenaPoint")]
	public UILabel[] uiArena1Point;
	public UILabel[] uiArena2Point;
	public UILabel[] uiArena3Point;
	#endregion
	
	#region Card Combo
	[Header("CardCombo")]
	public UILabel[] uiCardCombo;
	#endregion
}
