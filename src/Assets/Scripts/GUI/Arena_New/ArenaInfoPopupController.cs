/*
 * Controls a popup whose four tab buttons each reveal one content panel. The first time it is
 * shown, it fills the arena reward point labels and the card combo labels from data tables. The
 * constructor routes the open event to ShowView and every tab button's Clicked to OnClickButton.
 * Unsubscribe detaches the open event before the base cleanup. HideView and InitData both reset
 * the focus to the first tab.
 */
using UnityEngine;
using LordeTec;

public class ArenaInfoPopupController : PopupController
{
	#region member
	/// <summary>
	/// Static, so every new controller overwrites the view that all instances use.
	/// </summary>
	private static ArenaInfoPopupVP VP;
	/// <summary>
	/// Becomes true after the first ShowView, so the table labels are written once per controller
	/// instance.
	/// </summary>
	bool isFillLabel = false;
	#endregion
	
	#region controller
	public ArenaInfoPopupController (ArenaInfoPopupVP vp) : base (vp)
	{
		ReferenceManager.OpenArenaInfoPopup += ShowView;
		
		VP = vp;
		foreach(UIButtonX btn in VP.ArenaButtons())
		{
			btn.Clicked += OnClickButton;
		}
	}
	#endregion

	#region unsubscribe
	public override void Unsubscribe ()
	{
		ReferenceManager.OpenArenaInfoPopup -= ShowView;
		base.Unsubscribe ();
	}
	
	public void ShowViewFromBattleMenu()
	{
		ShowView();
	}
	#endregion
	
	#region show/hide
	public override void ShowView ()
	{
		base.ShowView ();
		
		if(!isFillLabel)
		{
			// Rows 0 to 2 are indexed directly, so the list needs at least three rows. Each row's
			// RewardPoint array must be no longer than its arena's label array.
			var temp = Document.Instant.Table.FindList<BS_ARENA>();	
			if(temp != null)
			{
				for(int i = 0 ; i < temp[0].RewardPoint.Length ; i++)
					VP.uiArena1Point[i].text = temp[0].RewardPoint[i].ToString();
				
				for(int i = 0 ; i < temp[1].RewardPoint.Length ; i++)
					VP.uiArena2Point[i].text = temp[1].RewardPoint[i].ToString();
				
				for(int i = 0 ; i < temp[2].RewardPoint.Length ; i++)
					VP.uiArena3Point[i].text = temp[2].RewardPoint[i].ToString();
			}
			
			var temp2 = Document.Instant.Table.FindList<LordeTec.BS_CARDTABLE>();
			if(temp2 != null)
			{
				// Writes one label per card table row; for example, a BonusCombo of 5 displays
				// "+5". uiCardCombo needs at least as many labels as the table has rows.
				for(int i = 0 ; i < temp2.Count ; i++)
					VP.uiCardCombo[i].text = "+" + temp2[i].BonusCombo.ToString();
			}
			
			// Set even when a table lookup returned null, so later shows do not try again.
			isFillLabel = true;
		}
	}
	
	public override void HideView ()
	{
		base.HideView ();
		SetDefult();
	}
	#endregion
	
	#region initialize
	protected override void InitData ()
	{
		base.InitData ();	
		
		SetDefult();
	}
	
	/// <summary>
	/// Hides every content panel, then shows panel 0 (Summary), so the popup reopens on the first
	/// tab.
	/// </summary>
	private void SetDefult()
	{
		for(int i = 0 ; i < VP.ArenaButtons().Length ; i++)
		{
			VP.ArenaButtonFocuses()[i].SetActive(false);
		}
		VP.ArenaButtonFocuses()[0].SetActive(true);
	}
	#endregion
	
	#region event
	private void OnClickButton()
	{
		// The Clicked handler takes no sender, so the clicked button is read from
		// UIButton.current. The button and panel arrays are paired by index, so the matching panel
		// turns on and all others turn off.
		UIButtonX btn = (UIButtonX)UIButton.current;
		for(int i = 0 ; i < VP.ArenaButtons().Length ; i++)
		{
			if(VP.ArenaButtons()[i] == btn)
			{
				VP.ArenaButtonFocuses()[i].SetActive(true);
			}
			else
			{
				VP.ArenaButtonFocuses()[i].SetActive(false);
			}
		}
	}
	#endregion
}
