/*
 * Holds the management list and info views plus the save and leave buttons.
 */
using UnityEngine;

public class ManagementMenuVP : ViewPresentation {    
	[Header ("ViewPresentations")]
	public ManagementListVP ManagementListVP;
	public ManagementInfoVP ManagementInfoVP;
	[Header ("Mamangement Buttons")]
	public UIButtonX SaveButton;
	public UIButtonX DisassembleButton;
}
