/*
 * Carries a single position tween for a menu view.
 */
using UnityEngine;

public class MenuVP : ViewPresentation
{
	public TweenPosition PositionAnimation;

}
