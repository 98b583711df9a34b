/*
 * Stores the name, price, currency sprite and item sprite of a purchased item so a listener can
 * draw them. ItemPurchase raises CuePurchase when a cue texture is set and OtherPurchase
 * otherwise. Each event fires only if it has subscribers.
 */
using UnityEngine;

public class PurchasePopupModel
{
	public delegate void _CuePurchase();

	public delegate void _OtherPurchase();

	public string ItemName { get; private set; }

	public string ItemPrice { get; private set; }

	public string MoneyTypeSprite { get; private set; }

	public Texture CueTexture { get; private set; }

	public string ItemSprite { get; private set; }

	public event _CuePurchase CuePurchase;

	public event _OtherPurchase OtherPurchase;

	/// <summary>
	/// Starts with empty strings, so labels bound before the first purchase show nothing.
	/// </summary>
	public PurchasePopupModel()
	{
		ItemName = string.Empty;
		ItemPrice = string.Empty;
		MoneyTypeSprite = string.Empty;
		CueTexture = null;
		ItemSprite = string.Empty;
	}

	public void ItemPurchase(int cueIndex, string itemSprite, string itemName, string itemPrice, string moneyType)
	{
		CueTexture = null;
		ItemSprite = string.Empty;
		ItemSprite = itemSprite;
		ItemName = itemName;
		ItemPrice = itemPrice;
		MoneyTypeSprite = moneyType;
		// The null checks on the events stop a call with no subscribers from throwing.
		if (CueTexture != null)
		{
			if (this.CuePurchase != null)
			{
				this.CuePurchase();
			}
		}
		else if (this.OtherPurchase != null)
		{
			this.OtherPurchase();
		}
	}
}
