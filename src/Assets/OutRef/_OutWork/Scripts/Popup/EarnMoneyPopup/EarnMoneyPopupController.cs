/*
 * Shows an earned-money popup. The model's EarnMoney event resets the amount label and picks the
 * currency sprite. Once the popup has moved in, the controller plays a sound, resets the gather
 * particle, and hands the parsed amount to the view, whose per-frame update counts the label up.
 */
using UnityEngine;

public class EarnMoneyPopupController : PopupController {
	private EarnMoneyPopupVP VP;

	private EarnMoneyPopupModel earnMoneyPopup;
	private SocialPlatformController socialPlatform;

	public EarnMoneyPopupController (PopupVP popupVP) : base (popupVP) {
		VP = (EarnMoneyPopupVP)popupVP;
	
		ReferenceManager.OpenEarnMoneyPopup += ShowView;
		
		earnMoneyPopup = UIModelManager.EarnMoneyPopup;

		earnMoneyPopup.EarnMoney += UpdateMoney;

	}

	public override void Unsubscribe() {
		base.Unsubscribe();

		ReferenceManager.OpenEarnMoneyPopup -= ShowView;

		earnMoneyPopup.EarnMoney -= UpdateMoney;

		if(VP == null)
			return;
	}

	protected override void AfterMoveIn () {
		base.AfterMoveIn();
		MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_EarnCoin, false);
		UIModelManager.GatherParticle.SetCallback(null);
		UIModelManager.GatherParticle.SetStart(Vector3.zero);
		PlayEarnMoneyAnimation();
	}

	
	private void UpdateMoney(){
		VP.MoneyAmount.text = "0";
		switch(earnMoneyPopup.MoneyType) {
		case EarnMoneyPopupModel.PrizeType.Coin :
			VP.MoneyType.spriteName = "UI_shop_gold";
			break;
				
		case EarnMoneyPopupModel.PrizeType.Cash:
			VP.MoneyType.spriteName = "UI_shop_rubi";
			break;

		// Free spins reuse the cash sprite; None leaves the sprite as it was.
		case EarnMoneyPopupModel.PrizeType.FreeSpin:
			VP.MoneyType.spriteName = "UI_shop_rubi";
			break;
		}
	}

	private void PlayEarnMoneyAnimation() {
		// int.Parse throws on a MoneyAmount that isn't a plain integer.
		VP.EarnAmount = int.Parse(earnMoneyPopup.MoneyAmount);
		VP.PlayEarnMoneyAnimation = true;
	}
}
