/*
 * Top-level controller of the PvP trophy shop. It creates the cue, avatar and message
 * sub-controllers, builds the cue cards once at construction and hides all three when the menu
 * hides. It listens for the open-menu signal and for purchase and roulette responses, and
 * Unsubscribe removes those same handlers. A purchase response is routed by comparing its shop
 * index with each sub-controller's stored selection, and that selection is then cleared. The
 * header switches between trophy and crystal displays around the move animations.
 */
using UnityEngine;
using LordeTec;

public class PvPShopMenuController : ComponentMenuController
{
    private PvPShopMenuVP VP;

    private Vector3 MiniCategoryStartPos;

    private Controller defaultMenu = null;
    public PvPShopCuePiecesController cuePiecesController;
    public PvPShopAvatarController avatarController;
    public PvPShopMessageController messageController;

    public PvPShopMenuController(PvPShopMenuVP vp)
        : base(vp)
    {
        // Opening the menu through ReferenceManager calls ShowView; the handler is removed again
        // in Unsubscribe.
        ReferenceManager.OpenPvPShopMenu += ShowView;

        VP = vp;
        VP.SilverTrophy.SetActive(false);
        VP.GoldTrophy.SetActive(false);

        cuePiecesController = new PvPShopCuePiecesController(VP.PvPShopCuePiecesVP);

        avatarController = new PvPShopAvatarController(VP.PvPShopAvatarVP);
        messageController = new PvPShopMessageController(VP.PvPShopMessageVP);

        // Network handlers are attached only when a NetworkSession exists, and Unsubscribe checks
        // the same before detaching them.
        if (MonoSingleton<NetworkSession>.Verify())
        {
            MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event += On_rs_purchase_item;
            MonoSingleton<NetworkSession>.Instant.Event.rs_roulette_event += NET_RS_ROULETTE;
        }

        cuePiecesController.CreateGridItem();
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();

        cuePiecesController.Unsubscribe();
        avatarController.Unsubscribe();
        messageController.Unsubscribe();

        ReferenceManager.OpenPvPShopMenu -= ShowView;

        if (MonoSingleton<NetworkSession>.Verify())
        {
            MonoSingleton<NetworkSession>.Instant.Event.rs_purchase_item_event -= On_rs_purchase_item;
            MonoSingleton<NetworkSession>.Instant.Event.rs_roulette_event -= NET_RS_ROULETTE;
        }
    }

    public override void ShowView()
    {
        base.ShowView();

        VP.TitleLabel.text = UIDefine.TrophyShop;

        CheckRouletteEventNotice();
    }

    protected override void InitData()
    {
        defaultMenu = null;
        base.InitData();
    }

    public override void HideView()
    {
        base.HideView();

        cuePiecesController.HideView();
        avatarController.HideView();
        messageController.HideView();
    }

    protected override void MoveInAnimation()
    {
        base.MoveInAnimation();

        // While the shop is shown, the header shows both trophy counts instead of crystals;
        // AfterMoveOut reverses this.
        VP.SilverTrophy.SetActive(true);
        VP.GoldTrophy.SetActive(true);
        VP.Crystal.SetActive(false);
    }

    protected override void AfterMoveIn()
    {
        base.AfterMoveIn();
    }

    protected override void MoveOutAnimation()
    {
        base.MoveOutAnimation();
    }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();

        VP.SilverTrophy.SetActive(false);
        VP.GoldTrophy.SetActive(false);
        VP.Crystal.SetActive(true);
    }

    /// <summary>
    /// Hides the loading screen on every purchase response, then updates whichever sub-controller
    /// holds a selection matching the response's shop index.
    /// </summary>
    void On_rs_purchase_item(rs_purchase_item Protocol)
    {
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        if (VP != null && VP.IsActive)
        {
            if (cuePiecesController != null && cuePiecesController.IsActive && cuePiecesController.selectedTargetData != null && cuePiecesController.selectedTargetData.data.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.SILVER_TROPHY && Protocol.shopIndex == cuePiecesController.selectedTargetData.data.index)
            {
                LogFile.Write("PvPCuePiece " + Protocol.shopIndex);

                // The response's param1 becomes the product's remaining buy count before the piece
                // count label is refreshed.
                cuePiecesController.selectedTargetData.remainBuyCount = Protocol.param1;
                cuePiecesController.SetPieceCount(cuePiecesController.selectedTarget, cuePiecesController.selectedTargetData);
                // With the selection cleared, the conditions above can no longer match a later
                // response for the same product.
                cuePiecesController.selectedTarget = null;
                cuePiecesController.selectedTargetData = null;

                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
            }
            else if (cuePiecesController != null && cuePiecesController.IsActive && cuePiecesController.selectedTargetData != null && cuePiecesController.selectedTargetData.data.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.GOLD_TROPHY && Protocol.shopIndex == cuePiecesController.selectedTargetData.data.index)
            {
                cuePiecesController.selectedTarget = null;
                cuePiecesController.selectedTargetData = null;

                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
            }
            else if (messageController != null && messageController.IsActive && messageController.selectedTargetData != null && Protocol.shopIndex == messageController.selectedTargetData.data.index)
            {
                LogFile.Write("PvPMessage " + Protocol.shopIndex);

                messageController.CheckAlreadyMessagePack(messageController.selectedTarget, messageController.selectedTargetData);
                messageController.selectedTarget = null;
                messageController.selectedTargetData = null;

                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
            }
        }
    }

    public void NET_RS_ROULETTE(rs_roulette Data)
    {
        VP.RouletteAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm(EventPageVP.CurrentMainPage.RoulettePage));
        CheckRouletteEventNotice();
    }

    /// <summary>
    /// Shows the notice for the listed event with the lowest Tab_Order and skips events with no
    /// table row. On ties the first one found wins, so orders 5, 2, 2 pick the first 2.
    /// </summary>
    public void CheckRouletteEventNotice()
    {
        int eventListOrder = System.Int32.MaxValue;
        int _index = System.Int32.MaxValue;

        BS_EVENT_LIST table;

        foreach (var item in UIModelManager.EventPagePopupModel.Get_EventList())
        {

            table = TableUtil.EventList(item.Key);
            if (table == null)
            {
                continue;
            }

            if (eventListOrder > table.Tab_Order)
            {
                eventListOrder = table.Tab_Order;
                _index = item.Key;
            }
        }

        // If both values are still Int32.MaxValue, no event qualified, so the notice is hidden.
        if (eventListOrder != System.Int32.MaxValue && _index != System.Int32.MaxValue)
        {
            VP.RouletteNoticeTrn.gameObject.SetActive(true);
            string descIndex = TableUtil.EventList(_index).Event_Name.ToString();
            VP.RouletteNoticeLabel.text = Localization.Get(descIndex);
        }
        else
        {
            VP.RouletteNoticeTrn.gameObject.SetActive(false);
        }
    }
}
