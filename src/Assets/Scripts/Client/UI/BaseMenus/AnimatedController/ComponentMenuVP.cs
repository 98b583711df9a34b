/*
 * Holds the inspector references ComponentMenuController uses: the exit button, the title, the top
 * bar and three tweens.
 */
using UnityEngine;

public class ComponentMenuVP : ViewPresentation
{
	//Generic UIElemnts that can be used
	[Header("Base ViewPresentation")]
	public UIButtonX ExitButton;
	public UILabel TitleLabel;
	public GameObject Top;
	public TweenPosition TopAnimation;
	public TweenPosition BottomAnimation;
	public TweenAlpha MiddleAnimation;
}
