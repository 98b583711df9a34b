/*
 * Drives a lobby screen for transcending cues. It fills a grid with the cues in
 * CueModel.MyTranscendReadyCueSerials, shows how much material a transcend needs and how much the
 * player owns, and lets the player buy that material or jump to the shop. ShowView attaches button
 * and ReferenceManager handlers and HideView detaches the same set, so the two must stay paired. A
 * transcend runs from OnClickTranscendButton through a confirm box to Net_cue_transcend, and the
 * server reply arrives through CueTranscendData in CueTranscend, which rebuilds the grid. The
 * isFristLoad flag decides whether CreateCueGridItem rebuilds the grid or leaves it as it is.
 */
using UnityEngine;
using System.Linq;
using LordeTec;

public class TranscendMenuController : AnimatedController
{
    private TranscendMenuVP VP;
    private const float AnimationDuration = 0.3f;
    /// <summary>
    /// Start point of the slide tween, captured once from the tween so that move-in and move-out
    /// can swap it with Vector3.zero as start and end.
    /// </summary>
    private Vector3 upgradeFromPos;

    private BS_SHOPTABLE shopTable;
    private UIButtonX currButton;

    /// <summary>
    /// Shop index of the transcend material item, used to look up shopTable and the ShopProducts
    /// data and to filter purchase replies.
    /// </summary>
    private int transcendItemIndex = 100500;
    /// <summary>
    /// When false, CreateCueGridItem keeps the existing grid; CueTranscend sets it back to true to
    /// force a rebuild.
    /// </summary>
    private bool isFristLoad = true;

    public TranscendMenuController(TranscendMenuVP vp)
    {
        VP = vp;

        upgradeFromPos = VP.transcedAnimation.from;
        shopTable = LordeTec.TableUtil.shopTable(transcendItemIndex);
        // Unlike the handlers added in ShowView, this one stays attached while the view is hidden
        // and is removed only in Unsubscribe.
        ReferenceManager.DirectCreateGrid += DirectCreateGrid;
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();
        UpdateData();
        VP.TranscendTop.gameObject.SetActive(true);
         
        // On a return from the character screen, tab 2 is shown when PAM reports a transcend
        // character, and the cue grid is not built in that branch.
        if (BackButtonManager.Instant.ReturnMenuName == "CharacterToTranscend")
        {
            if (LordeTec.PAM.Instant.isTranscendCharacter())
            {
              VP.Set_TapMenu(2);
            }
            else
            {
                VP.Set_TapMenu(1);
                CreateCueGridItem();
            }
            
        }
        else
        {
            VP.Set_TapMenu(1);
            CreateCueGridItem();   
        }
        VP.saveCharCard = null;

        //<=OnClick Event=>
        if (VP.transcendButton != null)
        {
            // Handlers are added with +=, so each ShowView needs a matching HideView or every
            // handler would fire twice.
            VP.transcendButton.Clicked += OnClickTranscendButton;
        }
        if (VP.buyItemButton != null)
        {
            VP.buyItemButton.Clicked += OnClickBuyButton;
        }
        if (VP.shopButton != null)
        {
            VP.shopButton.Clicked += OnClickToShopButton;
        }
        ReferenceManager.CueTranscendData += CueTranscend;
        ReferenceManager.PurchaseItemData += UpdateData;
        VP.OnFinished += UpdateData;
        foreach (var way in VP.buttons)
        {
            way.Clicked += OnClickDirectionButton;
        }
    }

    public override void HideView()
    {
        // The early return means VP.Hide and base.HideView run once for each shown period.
        if (!IsActive) return;
        VP.Hide();
        base.HideView();
        VP.TranscendTop.gameObject.SetActive(false);
        //<=OnClick Event=>
        if (VP.transcendButton != null)
        {
            VP.transcendButton.Clicked -= OnClickTranscendButton;
        }
        if (VP.buyItemButton != null)
        {
            VP.buyItemButton.Clicked -= OnClickBuyButton;
        }
        if(VP.shopButton != null)
        {
            VP.shopButton.Clicked -= OnClickToShopButton;
        }
        ReferenceManager.CueTranscendData -= CueTranscend;
        ReferenceManager.PurchaseItemData -= UpdateData;
        VP.OnFinished -= UpdateData;
        foreach (var way in VP.buttons)
        {
            way.Clicked -= OnClickDirectionButton;
        }
    }

    public override void Unsubscribe()
    {
        // Removes the event and VP handlers, including DirectCreateGrid; the button handlers are
        // left to HideView.
        ReferenceManager.CueTranscendData -= CueTranscend;
        ReferenceManager.PurchaseItemData -= UpdateData;
        ReferenceManager.DirectCreateGrid -= DirectCreateGrid;
        VP.OnFinished -= UpdateData;
    }

    protected override void InitData()
    {
    }

    protected override void ResetData()
    {
    }

    protected override void MoveInAnimation()
    {
        base.MoveInAnimation();

        TweenUtils.Set(VP.transcedAnimation
            , upgradeFromPos
            , Vector3.zero
            , AnimationDuration
            , UITweener.Method.EaseInOut);

        // EventDelegate.Set replaces the existing onFinished list, so AfterMoveIn becomes the
        // tween's only finish callback.
        EventDelegate.Set(VP.transcedAnimation.onFinished, AfterMoveIn);
    }

    protected override void MoveOutAnimation()
    {
        base.MoveOutAnimation();

        TweenUtils.Set(VP.transcedAnimation
            , Vector3.zero
            , upgradeFromPos
            , AnimationDuration
            , UITweener.Method.EaseOut);

        EventDelegate.Set(VP.transcedAnimation.onFinished, AfterMoveOut);
    }

    private void AfterMoveIn()
    {

    }

    private void AfterMoveOut()
    {
        // Runs after the slide-out tween ends, so the view is hidden only after it has left the
        // screen.
        VP.Hide();
        VP.TranscendTop.gameObject.SetActive(false);
    }


    public void CreateCueGridItem()
    {

        // A null or empty list shows the no-data panel and clears isFristLoad, just as a full
        // build does.
        if (CueModel.MyTranscendReadyCueSerials == null || CueModel.MyTranscendReadyCueSerials.Count == 0)
        {
            SetNoData();
            isFristLoad = false;
            return;
        }

        if (!isFristLoad)
        {
            return;
        }

        // Clears the old rows first so that a rebuild does not add duplicate entries.
        NGUITools.DestroyChildren(VP.cueGrid);

        VP.noTargetItemList.SetActive(false);
        VP.targetItemList.SetActive(true);

        foreach (var item in CueModel.MyTranscendReadyCueSerials)
        {
            GameObject template = NGUITools.AddChild(VP.cueGrid.gameObject, VP.cueTemplate);
            // Each serial is looked up in MyCueData, and the row's CueTranscendenceVP is filled
            // from that CueData.
            CueData reward = CueModel.MyCueData[item];
            template.GetComponent<CueTranscendenceVP>().Set(reward);
            template.SetActive(true);
        }
        // Reposition lays out the rows that were just added.
        VP.cueGrid.GetComponent<UIGrid>().Reposition();
        isFristLoad = false;
    }

    private void DirectCreateGrid()
    {
        // Rebuilds without checking isFristLoad and without switching to the no-data panel.
        NGUITools.DestroyChildren(VP.cueGrid);

        VP.noTargetItemList.SetActive(false);
        VP.targetItemList.SetActive(true);

        foreach (var item in CueModel.MyTranscendReadyCueSerials)
        {
            GameObject template = NGUITools.AddChild(VP.cueGrid.gameObject, VP.cueTemplate);
            CueData reward = CueModel.MyCueData[item];
            template.GetComponent<CueTranscendenceVP>().Set(reward);
            template.SetActive(true);
        }
        VP.cueGrid.GetComponent<UIGrid>().Reposition();
    }

    private void SetNoData()
    {
        VP.noTargetItemList.SetActive(true);
        VP.targetItemList.SetActive(false);
    }

    void OnClickDirectionButton()
    {
        currButton = UIButtonX.current;

        // Scrolls to the index of the clicked button; clicking the third entry in VP.buttons calls
        // SetScrollTarget(2).
        for (int i = 0; i < VP.buttons.Length; i++)
        {
            if (VP.buttons[i] == currButton)
            {
                VP.SetScrollTarget(i);
            }
        }
    }


    private void UpdateData(rs_purchase_item protocol)
    {
        // Ignores purchase replies while the view is inactive or when they are for another shop
        // index; otherwise it shows a toast and refreshes.
        if (!VP.gameObject.activeInHierarchy)
        {
            return;
        }

        if (protocol.shopIndex != transcendItemIndex)
        {
            return;
        }

        PopupManager.Instant.AddToastMsg(null, Localization.Get("22021006"));
        UpdateData();
    }

    private void UpdateData()
    {
        // Also bound to VP.OnFinished and to the filtered purchase reply, so the labels refresh
        // after any of these.
        SetTranscendInfo();
        SetTranscendItemInfo();
    }

    private void SetTranscendInfo()
    {
        BS_CUE_EVOLUTION evoData;

        if (VP.currCueData == null)
        {
            // With no cue selected, the label shows the material count of a fixed evolution entry
            // instead of staying blank.
            evoData = TableUtil.EvolutionInfo[TableUtil.cueTable(1122).Evolution_ID][6];
            VP.transcendValue.text = evoData.Material_Count.ToString();
            return;
        }

        evoData = LordeTec.TableUtil.EvolutionTable(VP.currCueData);
        VP.transcendValue.text = evoData.Material_Count.ToString();
    }

    private void SetTranscendItemInfo()
    {
        // Shows the owned count, or 0 when the material index is not in the inventory.
        VP.ItemCount.text = (InventoryModel.MyMaterialsIndex.ContainsKey(shopTable.shop_MaterialIndex) ? InventoryModel.MyMaterialsIndex[shopTable.shop_MaterialIndex].Count : 0).ToString();
        VP.ItemAmount.text = string.Format(Localization.Get("22021007"), shopTable.shop_Param_1);
        VP.ItemCost.text = shopTable.shop_PaymentCost.ToString();
    }

    private void CueTranscend(rs_cue_transcend protocol)
    {
        // Forces CreateCueGridItem to rebuild from the updated serial list, then scrolls to the
        // first row if any rows exist.
        isFristLoad = true;
        CreateCueGridItem();
        VP.SetDefult();
        
        if (VP.cueGrid.childCount > 0)
        {
           VP.SetScrollTranscendCue(0);
        }

        UpdateData();
        ReferenceManager.ShowCueUpgradeFXPopup(UpgradeType.TRANSCEND);
    }

    private void OnClickTranscendButton()
    {
        // Does nothing while the no-data panel is shown. Otherwise it shows a toast when the
        // material is missing or short (owning 3 against a Material_Count of 5 sends no request),
        // and in every other case opens a confirm box whose OK calls Net_cue_transcend.
        if (VP.noTargetItemList.gameObject.activeInHierarchy) return;

        if (!InventoryModel.MyMaterialsIndex.ContainsKey(shopTable.shop_MaterialIndex))
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22021011"));
            return;
        }

        if (shopTable == null)
        {
            return;
        };

        int currCount = 0;
        int needCount = 0;

        BS_CUE_EVOLUTION evoData = LordeTec.TableUtil.EvolutionTable(VP.currCueData);
        currCount = InventoryModel.MyMaterialsIndex[shopTable.shop_MaterialIndex].Count;
        needCount = evoData.Material_Count;
      
        if (currCount < needCount)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22021011"));
            return;
        }

        PopupManager.Instant.AddMsgBoxOkCancel(Net_cue_transcend, null, string.Format(Localization.Get("22021012"), needCount, Localization.Get(evoData.Cue_Name.ToString())), GeneralUtils.OK, GeneralUtils.CANCEL, false, true);
    }

    private void Net_cue_transcend()
    {
        // Passes the selected cue to UpgradeMenu before the request is sent by that cue's serial.
        UIModelManager.UpgradeMenu.SetCurrentCueData(VP.currCueData);
        NetworkSession.Instant.On_rq_cue_transcend(VP.currCueData.Serial);
    }

    private void OnClickBuyButton()
    {
        if (shopTable == null)
        {
            return;
        }

        // Checks the crystal balance against shop_PaymentCost first, then
        // GeneralUtils.IsNotEnoughMoney on the product data.
        long crystal = NetData.Instant.AccountProfile.money.Crystal;
        if (crystal < shopTable.shop_PaymentCost)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000382"));
        }
        else
        {
            ShopProductsData data = ScriptSingleton<ShopProducts>.Instant.GetData(transcendItemIndex);
            if (GeneralUtils.IsNotEnoughMoney(data.data))
                return;

            // A zero-cost item is bought at once; otherwise the packet is sent only when the
            // player confirms the popup.
            if (data.data.shop_PaymentCost <= 0.0f)
            {
                data.SendPurchasePacket();
            }
            else
            {
                PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000158")
                    , data.data.shop_PaymentCost
                    , GeneralUtils.ShopPaymentTypeLocalize(data.data.shop_PaymentType))
                    , data.SendPurchasePacket);
            }
        }

        // Runs straight after the click in every branch; counts that change after a purchase
        // arrive through the purchase-reply overload.
        UpdateData();
    }

    private void OnClickToShopButton()
    {
       
        HideView();

        // Hides this view, then records the shop as the previous menu with "CueTranscendMenu" as
        // the return name, so the back button can route back.
        VP.directShop = true;

        BackButtonManager.Instant.PreviousMenu = UIControllerManager.Instant.ShopMenu;
        BackButtonManager.Instant.ReturnMenuName = "CueTranscendMenu";
        BackButtonManager.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.Idle;
                
        BackButtonManager.Instant.CloseLatestUI();

        // Sends the same event name and label to both Flurry and Firebase.
        FlurryEvent.SendFlurryEvent(LOBBY.Transcend.EventName
            , LOBBY.Transcend.Name.Transcend_MovementShop.ToString()
            , "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().
            SendLogEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend_MovementShop.ToString(), "Click");
    }
}
