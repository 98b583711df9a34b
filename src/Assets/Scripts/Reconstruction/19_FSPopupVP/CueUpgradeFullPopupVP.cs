/*
 * Holds the upgraded cue view, title label, share button, line effect and scale tween for the cue
 * upgrade popup.
 */
using UnityEngine;

public class CueUpgradeFullPopupVP : FSPopupVP
{
    public CueUpgradeVP CueUpgradeVP;
    public UILabel TitleLabel;
	public UIButtonX ShareButton;

	[Header("Animation")]
	public GameObject LineFX;
    public Animation LineFXAnimation;
    public TweenScale CueScaleAnimation;
}
