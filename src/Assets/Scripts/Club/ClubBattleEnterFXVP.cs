/*
 * Fading label effect that destroys its own GameObject when the alpha tween finishes.
 */
using UnityEngine;

public class ClubBattleEnterFXVP : ViewPresentation
{
	public UILabel FXLabel;
	public TweenAlpha AlphaAnimation;

	protected override void UnityStart()
	{
		base.UnityStart();
		EventDelegate.Set(AlphaAnimation.onFinished, SelfDestroy);
	}

	void SelfDestroy()
	{
		Destroy(gameObject);
	}
}
