/*
 * Counts the amount label up from 0 to EarnAmount over 0.4 seconds once PlayEarnMoneyAnimation is
 * set, eased with MathfX.Sinerp.
 */
using UnityEngine;

public class EarnMoneyPopupVP : PopupVP
{
	public UILabel MoneyAmount;
	public UISprite MoneyType;

	[HideInInspector]public int EarnAmount;
	[HideInInspector]public bool PlayEarnMoneyAnimation;

	private float earnMoneyCurrentLerpTime;
	private float earnMoneyPerc;
	private float maxEarnMoneyLerpTime = 0.4f;

	protected override void UnityUpdate() {
		base.UnityUpdate();

		if(!PlayEarnMoneyAnimation) 
			return;
		
		earnMoneyCurrentLerpTime += Time.deltaTime;

		// Past 0.4 s the timer resets to zero and playback stops; the zero timer then forces a
		// fraction of 1, so the last frame shows the full amount. At 0.2 s the fraction is 0.5.
		if(earnMoneyCurrentLerpTime > maxEarnMoneyLerpTime) {
			earnMoneyCurrentLerpTime = 0f;
			PlayEarnMoneyAnimation = false;
		}

		if(earnMoneyCurrentLerpTime == 0f)
			earnMoneyPerc = 1f;
		else
			earnMoneyPerc = earnMoneyCurrentLerpTime / maxEarnMoneyLerpTime;
		
		MoneyAmount.text = ((int)MathfX.Sinerp(0,EarnAmount,earnMoneyPerc)).ToString();
	}
}
