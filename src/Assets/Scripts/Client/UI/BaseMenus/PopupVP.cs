/*
 * On wake, stores PositionAnimation's from value as FromPos, the off-screen point that popups
 * slide in from and back to.
 */
using UnityEngine;

public class PopupVP : ViewPresentation
{
	public UIButtonX ExitButton;
	public TweenAlpha BlackBGFadeAnimation;
	public TweenPosition PositionAnimation;

	[HideInInspector]
	public Vector3 FromPos;

	protected override void UnityAwake()
	{
		base.UnityAwake();
		if (PositionAnimation != null)
		{
			FromPos = PositionAnimation.from;
		}
	}
}
