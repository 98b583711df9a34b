/*
 * Widgets for the coupon popup: register button, entered-text label and input.
 */
using UnityEngine;

public class CouponRegisterPopupVP : PopupVP {
	public UIButtonX CouponRegisterButton;

	public UILabel CouponRegisterLabel;
	public UIInput CouponRegisterInput;
}
