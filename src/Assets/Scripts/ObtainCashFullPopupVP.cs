/*
 * Scene references for the reward popup, grouped into the title labels, the single reward card,
 * the animation tweens, and the rune grid with the template its icons are copied from.
 */
using UnityEngine;

public class ObtainCashFullPopupVP : FSPopupVP 
{
	[Header("Popup")]
	public UILabel TitleLabel;
	public UILabel SecondTitleLabel;

	//Obtain Card Image
	[Header("Obtain Card Image")]
	public Transform ObtainCard;
	public UISprite ObtainImage;
	public UILabel ObtainAmountLabel;

	// Animation
	[Header("Animation")]
	public TweenRotation RotationAnimationBig;
	public TweenRotation RotationAnimationSmall;
	public TweenScale ScaleAnimationSmall;
	public TweenScale ScaleAnimation;

	//FOR OBTAIN RUNES
	[Header("For Obtain Runes")]
	public Transform ObtainRunes;
	public UIGrid RuneGrid;
	public GameObject RuneTemplate;
}
