/*
 * Init caches the tween's from and to values as the outside and inside positions that the
 * controller's move-out and move-in tweens travel between.
 */
using UnityEngine;

public class RSScrollMenuVP : ScrollMenuVP
{
	[Header("RoomSelectionObject")]
	public TweenPosition PositionAnimation;
	public UIScaleOnCenter ScaleOnCenter;
	public UICenterOnChild CenterOnChild;

	[HideInInspector] public Vector3 OutsidePos;
	[HideInInspector] public Vector3 InsidePos;

	public override void Init()
	{
		OutsidePos = PositionAnimation.from;
		InsidePos = PositionAnimation.to;
	}
}
