/*
 * Drives a purchase popup that either buys arena tickets or pays an arena entry fee. OpenPopup,
 * hooked to the open event, has the view set its mode in VP.status and then shows the popup.
 * ShowView subscribes to the two network responses and HideView unsubscribes them. A purchase
 * click checks the player's cash against the shop table cost, sends the matching request and puts
 * up a loading screen. Either response then shows a toast, hides the loading screen, requests
 * fresh arena info and closes the popup.
 */
using UnityEngine;
using LordeTec;

public class ArenaTicketPopupController : PopupController
{
	#region member
	private static ArenaTicketPopupVP VP;
	
	/// <summary>
	/// Shop table keys for the ticket and entry purchases; ArenaTicketPopupVP.OpenPopup uses the
	/// same numbers as literals.
	/// </summary>
	private int ArenaTicketIndex = 100600;
	private int ArenaEntryIndex = 111010;
	#endregion
	
	#region controller
	public ArenaTicketPopupController(ArenaTicketPopupVP vp) : base (vp)
	{
		VP = vp;
		
		vp.purchaseButton.Clicked += OnClickPurchaseButton;
		ReferenceManager.OpenArenaTicketPopup += OpenPopup;
	}
	#endregion
	
	#region unsubscribe
	public override void Unsubscribe ()
	{
		ReferenceManager.OpenArenaTicketPopup -= OpenPopup;
		base.Unsubscribe ();
	}
	#endregion
	
	#region data set
	public void OpenPopup(bool isTicketPurchase, ArenaRound round)
	{
		VP.OpenPopup(isTicketPurchase, round);
		ShowView();
	}
	#endregion
	
	#region show/hide
	public override void ShowView ()
	{
		base.ShowView ();
		
		NetworkSession.Instant.Event.rs_arena_entry_event += Net_rs_arena_entry;
		NetworkSession.Instant.Event.rs_reward_item_list_event += Net_rs_purchase_ticket;
	}
	
	public override void HideView ()
	{
		base.HideView ();
		
		NetworkSession.Instant.Event.rs_arena_entry_event -= Net_rs_arena_entry;
		NetworkSession.Instant.Event.rs_reward_item_list_event -= Net_rs_purchase_ticket;
	}
	#endregion
	
	#region initialize
	protected override void InitData ()
	{
		base.InitData ();	
	
		//dummy code
		UIButton.current = VP.purchaseButton;	
		UIButton.current = null;
	}
	#endregion
	
	#region event
	private void OnClickPurchaseButton()
	{
		// Ignores clicks unless the current button is this popup's purchase button.
		if(UIButton.current == VP.purchaseButton)
		{
			switch(VP.status)
			{
			case aStatus.NONE:
			{
				break;
			}
				
			case aStatus.TICKET:
			{
				// 캐시가 모자라다면
				if(NetData.Instant.AccountProfile.money.Cash < (int)TableUtil.shopTable(ArenaTicketIndex).shop_PaymentCost)
				{
					PopupManager.Instant.AddToastMsg(null, Localization.Get("22000151"));
					
					ReferenceManager.ShowCashShopPopup();
					
					// Resetting status and closing here returns early, so no request is sent and
					// no loading screen appears.
					VP.status = aStatus.NONE;
					HideView();
					return;
				}
				// The reply arrives through rs_reward_item_list_event and is handled by
				// Net_rs_purchase_ticket.
				NetworkSession.Instant.On_rq_purchase_item(0, ArenaTicketIndex);
				break;
			}
				
			case aStatus.FAIL:
			{
				// 캐시가 모자라다면
				if(NetData.Instant.AccountProfile.money.Cash < (int)TableUtil.shopTable(ArenaEntryIndex).shop_PaymentCost)
				{
					PopupManager.Instant.AddToastMsg(null, Localization.Get("22000151"));
					
					ReferenceManager.ShowCashShopPopup();
					
					VP.status = aStatus.NONE;
					HideView();
					return;
				}
				// The reply arrives through rs_arena_entry_event and is handled by
				// Net_rs_arena_entry.
				NetworkSession.Instant.On_rq_arena_entry();
				break;
			}
			}
			
			// For NONE no request was sent, so no loading screen is shown. The reset below makes
			// further clicks do nothing until OpenPopup sets a mode again.
			if(VP.status != aStatus.NONE)
			{
				PopupManager.Instant.AddLoadingScreen(true);
			}
			
			VP.status = aStatus.NONE;
		}
	}
	
	/// <summary>
	/// Runs for any reward item list response that arrives while the popup is shown, because the
	/// subscription lasts only from ShowView to HideView.
	/// </summary>
	public void Net_rs_purchase_ticket(rs_reward_item_list list)
	{
		PopupManager.Instant.AddToastMsg(null, Localization.Get("22000105"));
		PopupManager.Instant.HideLoadingScreen();
		NetworkSession.Instant.On_rq_arena_info();
		
		HideView();
	}
	
	public void Net_rs_arena_entry(rs_arena_entry entry)
	{
		PopupManager.Instant.AddToastMsg(null, Localization.Get("22000105"));
		PopupManager.Instant.HideLoadingScreen();
		NetworkSession.Instant.On_rq_arena_info();
		
		HideView();
	}
	#endregion
}
