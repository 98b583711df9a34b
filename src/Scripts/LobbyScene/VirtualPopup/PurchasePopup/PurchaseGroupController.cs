/// <summary>
/// Hosts the purchase popup group and opens it on the cash or coin page in response to the matching
/// ReferenceManager events. It forwards purchase-result and gem pass network responses straight to
/// the view's handlers, and on opening asks the server for gem pass info. Closing notifies
/// MissionStageMatch when one exists. In local play nothing is subscribed.
/// </summary>
public class PurchaseGroupController : PopupController
{
	private PurchaseGroupVP VP;

	public PurchaseGroupController(PurchaseGroupVP popupVP) : base(popupVP)
	{
		if (global::LordeTec.GlobalGameData.Instant.localGamePlay)
		{
			return;
		}
		VP = popupVP;

		ReferenceManager.OpenCashShopPopup += ShowViewCashPurchasePage;
		ReferenceManager.OpenCoinShopPopup += ShowViewCoinPurchasePage;

		if (LordeTec.NetworkSession.Verify())
		{
			LordeTec.NetworkSession.Instant.Event.rs_purchase_item_event += VP.NET_RS_PURCHASE_ITEM;
			LordeTec.NetworkSession.Instant.Event.rs_gem_pass_info_event += VP.NET_RS_GEM_PASS_INFO;
		}
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();

		ReferenceManager.OpenCashShopPopup -= ShowViewCashPurchasePage;
		ReferenceManager.OpenCoinShopPopup -= ShowViewCoinPurchasePage;

		if (LordeTec.NetworkSession.Verify())
		{
			LordeTec.NetworkSession.Instant.Event.rs_purchase_item_event -= VP.NET_RS_PURCHASE_ITEM;
			LordeTec.NetworkSession.Instant.Event.rs_gem_pass_info_event -= VP.NET_RS_GEM_PASS_INFO;
		}
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();

		if (LordeTec.MissionStageMatch.Instant != null)
		{
			LordeTec.MissionStageMatch.Instant.NotifyCashShopClose();
		}
	}

	protected override void InitData()
	{
		// Only requests gem pass info when the popup is actually active.
		if (!IsActive)
		{
			return;
		}

		LordeTec.NetworkSession.Instant.On_rq_gem_pass_info();

		base.InitData();
	}

	public void ShowViewCashPurchasePage()
	{
		// Shows the view first, then selects the page on the VP.
		ShowView();
		VP.Setting_MainPage(PurchaseGroupVP.CurrentMainPage.CashPurchasePage);
	}

	public void ShowViewCoinPurchasePage()
	{
		ShowView();
		VP.Setting_MainPage(PurchaseGroupVP.CurrentMainPage.CoinPurchasePage);
	}
}
