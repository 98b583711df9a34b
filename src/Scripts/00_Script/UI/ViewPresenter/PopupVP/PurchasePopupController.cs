/*
 * Connects a PurchasePopupModel to a PurchasePopupVP. ItemPurchased hides both the cue texture and
 * the item sprite, then passes the values to the model, which raises one event. The handler copies
 * the values into the widgets, positions the labels and shows one image. AfterMoveOut removes the
 * subscriptions and destroys the view object.
 */
using LordeTec;

public class PurchasePopupController : PopupController
{
	/// <summary>
	/// These fields are static, so they are shared by every instance, and constructing a new
	/// controller replaces them.
	/// </summary>
	private static PurchasePopupModel purchasePopup;

	private static PurchasePopupVP purchasePopupVP;

	public PurchasePopupController(PopupVP popupVP)
		: base(popupVP)
	{
		purchasePopupVP = (PurchasePopupVP)popupVP;
		purchasePopup = new PurchasePopupModel();
		purchasePopup.CuePurchase += CuePurchase;
		purchasePopup.OtherPurchase += OtherPurchase;
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();
		purchasePopup.CuePurchase -= CuePurchase;
		purchasePopup.OtherPurchase -= OtherPurchase;
	}

	protected override void AfterMoveOut()
	{
		base.AfterMoveOut();
		Unsubscribe();
		MonoSingleton<NetData>.Instant.Destroyer(purchasePopupVP.gameObject);
	}

	public void ItemPurchased(int cueIndex, string itemSprite, string itemName, string itemPrice, string moneyType)
	{
		// Both images are hidden first, so only the one enabled by the event handler is visible.
		purchasePopupVP.Cue.gameObject.SetActive(false);
		purchasePopupVP.Item.gameObject.SetActive(false);
		purchasePopup.ItemPurchase(cueIndex, itemSprite, itemName, itemPrice, moneyType);
	}

	private void CuePurchase()
	{
		purchasePopupVP.Cue.mainTexture = purchasePopup.CueTexture;
		purchasePopupVP.ItemName.text = purchasePopup.ItemName;
		purchasePopupVP.Price.text = purchasePopup.ItemPrice;
		purchasePopupVP.MoneyType.spriteName = purchasePopup.MoneyTypeSprite;
		// The cue layout places the price and name labels at different offsets from the item
		// layout in OtherPurchase.
		purchasePopupVP.Price.transform.localPosition = new UnityEngine.Vector3(21f, -33.3f);
		purchasePopupVP.ItemName.transform.localPosition = new UnityEngine.Vector3(0f, 101.9f);
		purchasePopupVP.Cue.gameObject.SetActive(true);
		purchasePopupVP.MoneyType.gameObject.SetActive(true);
	}

	private void OtherPurchase()
	{
		purchasePopupVP.Item.spriteName = purchasePopup.ItemSprite;
		purchasePopupVP.ItemName.text = purchasePopup.ItemName;
		purchasePopupVP.Price.text = purchasePopup.ItemPrice;
		purchasePopupVP.MoneyType.spriteName = purchasePopup.MoneyTypeSprite;
		purchasePopupVP.Price.transform.localPosition = new UnityEngine.Vector3(21f, -49.5f);
		purchasePopupVP.ItemName.transform.localPosition = new UnityEngine.Vector3(0f, 105f);
		purchasePopupVP.Item.gameObject.SetActive(true);
		purchasePopupVP.MoneyType.gameObject.SetActive(true);
	}
}
