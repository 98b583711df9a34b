using UnityEngine;

/// <summary>
/// ScalePopupController uses ExitButton, BlackBGFadeAnimation and ScaleAnimation.
/// </summary>
public class ScalePopupVP : ViewPresentation
{	
	//Generic UIElemnts that can be used
	public UIButtonX ExitButton;
	public TweenAlpha BlackBGFadeAnimation;
	public TweenScale ScaleAnimation;
}
