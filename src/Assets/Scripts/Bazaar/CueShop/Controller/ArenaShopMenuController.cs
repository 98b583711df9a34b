/*
 * Opens and closes the arena shop menu from ReferenceManager events, and routes two network
 * responses, discount rate and reward item list, straight to the view's handlers. Network handlers
 * are attached only when NetworkSession.Verify() passes at construction, and Unsubscribe checks it
 * again before detaching them. The menu refuses to close while its view reports an animation
 * running.
 */
using LordeTec;

public class ArenaShopMenuController : ComponentMenuController
{
	private ArenaShopMenuVP VP;
	
	public ArenaShopMenuController (ArenaShopMenuVP popupVP) : base(popupVP)
	{
		VP = popupVP;

        ReferenceManager.OpenArenaShop += ShowView;
        ReferenceManager.CloseArenaShop += HideView;

		if(NetworkSession.Verify())  // 네트워크 session 이 start 되어진 경우만  동작 
		{
			NetworkSession.Instant.Event.rs_item_discount_rate_event += VP.Net_rs_item_discount_rate;
			NetworkSession.Instant.Event.rs_reward_item_list_event   += VP.Net_rs_reward_item_list;
		}
	}

	public override void Unsubscribe()
    {
        base.Unsubscribe();

		ReferenceManager.OpenArenaShop -= ShowView;
		ReferenceManager.CloseArenaShop -= HideView;

		if(NetworkSession.Verify())  // 네트워크 session 이 start 되어진 경우만  동작 
		{
			NetworkSession.Instant.Event.rs_item_discount_rate_event -= VP.Net_rs_item_discount_rate;
			NetworkSession.Instant.Event.rs_reward_item_list_event   -= VP.Net_rs_reward_item_list;
		}
	}

	public override void ShowView()
    { 
		base.ShowView();
	}

	public override void HideView()
    {
		// A close request that arrives during the animation is dropped, not queued, so the caller
		// must ask again once it ends.
		if (VP.runningAnimation)
			return;

		base.HideView();
	}

	protected override void InitData ()
    { 
		base.InitData();
	}


}
