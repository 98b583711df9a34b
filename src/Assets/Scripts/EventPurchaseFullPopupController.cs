/// <summary>
/// Drives the full-screen purchase popup through the model's packs one at a time, with the pack on
/// screen held in eventPurchasePack. Opening starts at the first pack. Closing, or a purchase
/// result that matches the pack, moves to the next pack and redraws; only after the last pack does
/// the popup close and the after-login queue continue. A finished download whose id matches the
/// current pack redraws its picture, and Unsubscribe removes the handlers the constructor added.
/// </summary>
public class EventPurchaseFullPopupController : FSPopupController
{
    private EventPurchaseFullPopupVP VP;
    private EventPurchaseFullPopupModel Data;

	private EventPurchasePack eventPurchasePack;

	public EventPurchaseFullPopupController(EventPurchaseFullPopupVP fsPopupVP) : base(fsPopupVP)
    {
		ReferenceManager.OpenEventPurchasePopup += ShowView;
		ReferenceManager.PurchaseItemData += OnPurchaseSuccess;

		if (MonoSingleton<LordeTec.NetData>.Verify())
		{
			LordeTec.NetData.FinishedDownload += UpdateEventPurchaseTexture;
		}

        VP = fsPopupVP;
        VP.PurchaseButton.Clicked += OnClickPurchase;
        Data = UIModelManager.EventPurchaseFullPopup;
    }

	public override void Unsubscribe()
	{
		ReferenceManager.OpenEventPurchasePopup -= ShowView;
		ReferenceManager.PurchaseItemData -= OnPurchaseSuccess;

		if (MonoSingleton<LordeTec.NetData>.Verify())
		{
			LordeTec.NetData.FinishedDownload -= UpdateEventPurchaseTexture;
		}

		base.Unsubscribe();
	}

	public override void ShowView()
	{
		// Requires the model to hold at least one pack.
		eventPurchasePack = Data.EventPurchasePacks[0];
		base.ShowView();
	}

	public override void HideView()
	{
		// The closer doesn't close the popup immediately (used to prevent duplicate calls), so...
		if (UIButton.current != null)
		{
			((UIButtonX)UIButton.current).TempDisable(0.15f);
		}

		// With three packs, closing on pack 0 gives index 1, so the next pack is shown; closing on
		// pack 2 gives 3, which ends the sequence.
		int index = Data.EventPurchasePacks.IndexOf(eventPurchasePack) + 1;
		if (index < Data.EventPurchasePacks.size)
		{
			eventPurchasePack = Data.EventPurchasePacks[index];
			InitData();
		}
		else
		{
			base.HideView();
			QueueManager.IterateAfterLoginQueue();
		}
	}

	protected override void InitData()
	{
		SetTexture();
		base.InitData();
	}

    protected override void ResetData()
    {
		base.ResetData();
	}

	private void OnClickPurchase()
	{
		((UIButtonX)UIButton.current).TempDisable();
		MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_purchase_item(eventPurchasePack.ShopSerial, eventPurchasePack.ShopIndex);
	}

	private void OnPurchaseSuccess(rs_purchase_item data)
	{
		if (IsActive == false)
		{
			return;
		}

		// Results for other shop items are ignored, so only the pack on screen is marked
		// purchased.
		if (data.shopIndex != eventPurchasePack.ShopIndex)
		{
			return;
		}

		eventPurchasePack.Purchased = true;
		MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
		HideView();
	}

	private void UpdateEventPurchaseTexture(int id)
	{
		if (IsActive == false)
		{
			return;
		}

		if (id != eventPurchasePack.ID)
		{
			return;
		}

		SetTexture();
	}

	private void SetTexture()
	{
		VP.EventPageTexture.height = eventPurchasePack.Texture.Texture.height;
		VP.EventPageTexture.width = eventPurchasePack.Texture.Texture.width;
		VP.EventPageTexture.mainTexture = eventPurchasePack.Texture.Texture;
		// The loading animation stays visible while the texture is still UIDefine.WhiteTexture.
		VP.LoadingAnimation.SetActive(eventPurchasePack.Texture.Texture == UIDefine.WhiteTexture);

		// Every widget under Popup is re-anchored, inactive ones included, so the layout follows
		// the new texture size.
		foreach (var widget in VP.transform.FindChild("Popup").GetComponentsInChildren<UIWidget>(true))
		{
			widget.UpdateAnchors();
		}
	}
}
