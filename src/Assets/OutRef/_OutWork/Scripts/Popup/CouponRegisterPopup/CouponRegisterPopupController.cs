/*
 * Lets the player enter a coupon code. The register button sends the label's text to the server,
 * and the asynchronous CouponResult reply logs a success or fail analytics event. Known result
 * codes show a toast, and success also closes the popup. InitData clears the input and re-enables
 * the button each time the popup opens.
 */
using UnityEngine;
using LordeTec;

public class CouponRegisterPopupController : PopupController {
	private CouponRegisterPopupVP VP;

	public CouponRegisterPopupController(CouponRegisterPopupVP popupVP) : base(popupVP) {
		ReferenceManager.OpenCouponRegisterPopup += ShowView;
		ReferenceManager.CouponResult += OnReceiveCouponData;

		VP = popupVP;
		VP.CouponRegisterButton.Clicked += OnClickCouponRegisterButton;
	}

	public override void Unsubscribe() {
		ReferenceManager.OpenCouponRegisterPopup -= ShowView;
		ReferenceManager.CouponResult -= OnReceiveCouponData;

		base.Unsubscribe();
	}

	public override void ShowView() {
		base.ShowView();
	}

	public override void HideView() {
		base.HideView();
	}

    protected override void InitData() {
        base.InitData();

		VP.CouponRegisterInput.value = string.Empty;

		VP.CouponRegisterButton.enabled = true;
	}

	private void OnClickCouponRegisterButton() {
        // Reads the label's text, not CouponRegisterInput.value; an empty string shows a toast and
        // sends nothing.
        string couponVal = VP.CouponRegisterLabel.text;

        if( string.IsNullOrEmpty(couponVal) ) {
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000270")); // 쿠폰을 입력해 주세요.
			return;
        }

        NetworkSession.Instant.On_rq_use_coupon(couponVal);
    }

	private void OnReceiveCouponData(rs_use_coupon data) {
		sbyte returnCode = data.result;

      	// Code 0 logs success to both Flurry and Firebase; every other code, including ones
      	// without a toast, logs Fail.
      	if(returnCode == 0)
      	{
	      	FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Coupon_Register.ToString(), "Success");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Coupon_Register.ToString(), "Success");
      	}
      	else
      	{
	      	FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Coupon_Register.ToString(), "Fail");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Coupon_Register.ToString(), "Fail");
      	}

		switch(data.result) {
			case 0:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000271")); // 쿠폰 코드가 정상적으로 등록되었습니다. 큐대에 등록하여 혜택을 받으시기 바랍니다.
				HideView();
				break;
			case 1:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000272")); // 쿠폰을 보유하고 있지 않습니다.
				break;
			case 2:
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000273")); // 이미 등록된 쿠폰입니다.
				break;
			// Unknown codes show nothing and leave the popup open.
			default : break;
		}
	}
}
