/*
 * Drives the recommended shop tab. Each of the view's two category buttons shows one of two cue
 * child controllers and hides the other. Purchase replies from the network session go to whichever
 * child holds the matching selected item. The constructor subscribes to button clicks and the
 * purchase event, and Unsubscribe releases the purchase event and each child's subscriptions.
 * ShowView opens the second category by simulating a click through UIButton.current, so
 * OnClickCategoryButton is the one path that changes the visible child.
 */
using UnityEngine;

public class ShopRecommendedController : Controller
{
    ShopRecommendedVP VP;
    /// <summary>
    /// Child controller currently shown. The constructor starts it at the cue controller, InitData
    /// clears it, and OnClickCategoryButton replaces it.
    /// </summary>
    Controller defaultMenu = null;
    /// <summary>
    /// Kept in the same order as the view's category buttons (cue, then rare cue), so button i maps
    /// to controller i.
    /// </summary>
    Controller[] categoryControllers;
    ShopCueController cueController;
    ShopRareCueController rareCueController;
    UIButtonX currButton = null;
    /// <summary>
    /// Button whose tab is currently highlighted; a second click on it is ignored.
    /// </summary>
    UIButtonX activeButton = null;

    public ShopRecommendedController(ShopRecommendedVP vp)
    {
        this.VP = vp;

        foreach (var button in this.VP.RecommendedShopCategories())
        {
            button.Clicked += this.OnClickCategoryButton;
        }

        this.cueController = new ShopCueController(vp.ShopCueVP);
        this.rareCueController = new ShopRareCueController(vp.RareShopCueVP);
        this.defaultMenu = this.cueController;

        this.categoryControllers = new Controller[] { this.cueController, this.rareCueController };

        // Subscribes only when the network session singleton exists; Unsubscribe makes the same
        // check before removing the handler.
        if (MonoSingleton<LordeTec.NetworkSession>.Verify())
        {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event += this.On_rs_purchase_item;
        }
    }

    public override void Unsubscribe()
    {
        for (int i = 0; i < this.categoryControllers.Length; ++i)
        {
            if (this.categoryControllers[i] != null)
            {
                this.categoryControllers[i].Unsubscribe();
            }
        }

        if (MonoSingleton<LordeTec.NetworkSession>.Verify())
        {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event -= this.On_rs_purchase_item;
        }
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        // Points UIButton.current at the second button (rare cue) so the click handler, which
        // reads UIButton.current, treats this as a click on that tab. It is cleared afterwards so
        // later code does not see a leftover sender.
        UIButton.current = this.VP.RecommendedShopCategories()[1];
        this.OnClickCategoryButton();

        UIButton.current = null;
    }

    protected override void InitData()
    {
        for (int i = 0; i < this.categoryControllers.Length; ++i)
        {
            // Hides every child and forgets the active button, so the simulated click in the next
            // ShowView is not swallowed by the same-button check.
            this.categoryControllers[i].HideView();
        }

        this.defaultMenu = null;
        activeButton = null;
    }

    void OnClickCategoryButton()
    {
        this.currButton = (UIButtonX)UIButton.current;

        if (this.activeButton == this.currButton)
            return;

        // Resets every tab to its inactive sprite, then gives the clicked button the active
        // sprite, hides the previous child and shows the matching one. Example: clicking
        // RareCueButton (index 1) shows categoryControllers[1] with TopTwoTabActive[1].
        for (int i = 0; i < ShopRecommendedVP.CategoryCount; ++i)
        {
            this.VP.RecommendedShopCategories()[i].normalSprite = UIDefine.TopTwoTabInactive[i];

            if (this.currButton == this.VP.RecommendedShopCategories()[i])
            {
                this.activeButton = this.VP.RecommendedShopCategories()[i];
                this.activeButton.normalSprite = UIDefine.TopTwoTabActive[i];

                if (this.defaultMenu != null)
                {
                    this.defaultMenu.HideView();
                }

                this.defaultMenu = this.categoryControllers[i];
                this.defaultMenu.ShowView();
            }

        }
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    protected override void ResetData()
    {

    }

    void On_rs_purchase_item(rs_purchase_item Protocol)
    {
        // The loading screen is hidden before the visibility check, so it is dismissed even when
        // this tab is not shown.
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        if (this.VP == null || this.VP.IsActive == false)
        {
            return;
        }

        // A reply is applied only to an active child whose selected item has the same shop index,
        // and the cue child is checked first. param1 becomes the remaining buy count, then the
        // selection is cleared so a later reply for the same index is not applied again.
        if(this.cueController != null && this.cueController.IsActive && this.cueController.selectedTargetData != null && Protocol.shopIndex == this.cueController.selectedTargetData.data.index)
        {
            LogFile.Write("Cue "+Protocol.shopIndex);

            this.cueController.selectedTargetData.remainBuyCount = Protocol.param1;
            this.cueController.SetPurchaseCount(this.cueController.selectedTarget, this.cueController.selectedTargetData);

            ReferenceManager.ReceivedPostCue(this.cueController.selectedTargetData.data.shop_CueIndex, this.cueController.selectedTargetData.data.shop_Param_1);
            this.cueController.selectedTarget = null;
            this.cueController.selectedTargetData = null;

            ScriptSingleton<ShopProducts>.Instant.CallShopAlarmCallback();
        }
        else if (this.rareCueController != null && this.rareCueController.IsActive && this.rareCueController.selectedTargetData != null && Protocol.shopIndex == this.rareCueController.selectedTargetData.data.index)
        {
            LogFile.Write("Cue " + Protocol.shopIndex);

            this.rareCueController.selectedTargetData.remainBuyCount = Protocol.param1;
            this.rareCueController.SetPurchaseCount(this.rareCueController.selectedTarget, this.rareCueController.selectedTargetData);

            ReferenceManager.ReceivedPostCue(this.rareCueController.selectedTargetData.data.shop_CueIndex, this.rareCueController.selectedTargetData.data.shop_Param_1);
            this.rareCueController.selectedTarget = null;
            this.rareCueController.selectedTargetData = null;

            ScriptSingleton<ShopProducts>.Instant.CallShopAlarmCallback();
        }
    }
}
