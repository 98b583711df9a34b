/*
 * Holds the purchase popup's NGUI widgets and destroys its GameObject as soon as it is disabled.
 */
using UnityEngine;

public class PurchasePopupVP : PopupVP
{
	public UISprite Item;

	public UITexture Cue;

	public UILabel ItemName;

	public UILabel Price;

	public UISprite MoneyType;

	private void OnDisable()
	{
		Object.Destroy(base.gameObject);
	}
}
