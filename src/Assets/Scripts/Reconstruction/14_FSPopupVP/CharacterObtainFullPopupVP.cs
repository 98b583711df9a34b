/*
 * Holds the character card, share button, grade display, title and level labels, and the effect
 * objects and scale tween used by the character reveal.
 */
using UnityEngine;

public class CharacterObtainFullPopupVP : FSPopupVP
{
	public CharacterCardObtainVP CharacterCardVP;
	public UIButtonX ShareButton;

	[Header("Character")]
	public Transform CharacterGradeTransform;
	public UIGrid CharacterGradeGrid;
	public UILabel Title;
	public UILabel LvCount;
	
	[Header("Animation")]
	public GameObject LineFX;
    public Animation LineFXAnimation;
	public GameObject OneShotFXPrefab;
	public GameObject ParticleFX;
	public TweenScale CueScaleAnimation;
}
