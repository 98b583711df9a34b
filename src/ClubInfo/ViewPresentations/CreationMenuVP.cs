/*
 * Groups the list and info panels that CreationMenuController passes to its child controllers,
 * plus the create button.
 */
using UnityEngine;
using LordeTec;

public class CreationMenuVP : ViewPresentation
{
	[Header("ViewPresentations")]
	public CreationListVP CreationListVP;
	public CreationInfoVP CreationInfoVP;

	[Header("Manangement Buttons")]
	public UIButtonX CreateClubButton;
}
