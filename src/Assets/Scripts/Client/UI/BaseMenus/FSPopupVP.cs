using UnityEngine;

/// <summary>
/// ExitButton must be assigned, because the controller subscribes to it at construction.
/// </summary>
public class FSPopupVP : ViewPresentation
{	
	//Generic UIElemnts that can be used
	public UIButtonX ExitButton;
}
