/*
 * Empty model with no fields; the coupon popup keeps no state here.
 */
using UnityEngine;

public class CouponRegisterPopupModel {
	public CouponRegisterPopupModel() {
	}
}
