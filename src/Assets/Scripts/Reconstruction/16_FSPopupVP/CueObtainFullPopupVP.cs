/*
 * Holds the cue view, share button, line effect and scale tween that the cue reveal drives.
 */
using UnityEngine;

public class CueObtainFullPopupVP : FSPopupVP
{
    public CueObtainVP CueObtainVP;
	public UIButtonX ShareButton;

	[Header("Animation")]
	public GameObject LineFX;
    public Animation LineFXAnimation;
    public TweenScale CueScaleAnimation;
}
