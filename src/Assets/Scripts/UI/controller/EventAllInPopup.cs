/*
 * Runs the two-pack event popup. The constructor subscribes to open, close, purchase-result and
 * download-finished events, and Unsubscribe removes the same handlers. ShowView starts the popup
 * timer and takes the pack array from the shared model. InitData fills in the textures and prices
 * from that array. A click sends a purchase request, and the matching purchase result closes the
 * popup. Closing through HideView asks for confirmation first, while BaseHideView closes at once
 * and stops the timer.
 */
using System.Globalization;

//해당 팝업 컨트롤러에서 에이전트를 통한 다운로드, 로컬저장 등을 제외한 모든 과정을 통제한다 (팝업 on off listen 맵핑 초기화 갱신. . .)

#region 팝업 컨트롤러
////////////////////////////////////////////////////////////////////////////////////////////////////
// 모든 업데이트는 UI model 이 가지고 있어야 한다
public class EventAllInPopupController : PopupController
{
    //변수//////////////////////////////////////////ㅇ////////////
    private EventAllInPopupVP VP;

    EventAllInPopupModel Data;

    /// <summary>
    /// Only ShowView assigns this, and InitData, OnClickPurchase and UpdateEventPurchaseTexture all
    /// index it, so they rely on ShowView having run.
    /// </summary>
    EventAllInPack[] eventAllIn;

    /// <summary>
    /// Shop index of the last purchase clicked; OnPurchaseSuccess ignores results for any other
    /// index.
    /// </summary>
    int purchaseIndex;



    //메소드////////////////////////////////////////////////////
    public EventAllInPopupController(EventAllInPopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenEventAllInPopup += ShowView;
        ReferenceManager.CloseEventAllInPopup += BaseHideView;
        ReferenceManager.PurchaseItemData += OnPurchaseSuccess;

        // FinishedDownload is subscribed only if the NetData singleton exists at construction, and
        // is removed under the same check.
        if (MonoSingleton<LordeTec.NetData>.Verify())
        {
            LordeTec.NetData.FinishedDownload += UpdateEventPurchaseTexture;
        }

        VP = popupVP;
        Data = UIModelManager.EventAllInPopup;

        // Button IDs 0 and 1 are used by OnClickPurchase as indexes into eventAllIn.
        VP.PurchaseButton_1.ID = 0;
        VP.PurchaseButton_1.Clicked += OnClickPurchase;

        VP.PurchaseButton_2.ID = 1;
        VP.PurchaseButton_2.Clicked += OnClickPurchase;

    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenEventAllInPopup -= ShowView;
        ReferenceManager.CloseEventAllInPopup -= BaseHideView;
        ReferenceManager.PurchaseItemData -= OnPurchaseSuccess;

        if (MonoSingleton<LordeTec.NetData>.Verify())
        {
            LordeTec.NetData.FinishedDownload -= UpdateEventPurchaseTexture;
        }


        base.Unsubscribe();
    }

    public override void ShowView()
    {
        
        // Cleared before the content-lock check, so a locked popup still takes the queued request
        // off.
        Data.AllInPopupQueued = false;
        

        if (GeneralUtils.IsContentLockedNoNotification(LordeTec.ConfigContents.AllInPopup))
        {
            return;
        }

        VP.TimeBarSprite.fillAmount = 1.0f;
        MonoSingleton<LordeTec.NetData>.Instant.AllInPopupTimerStart = true;
        MonoSingleton<LordeTec.NetData>.Instant.AllInPopupRemainingTime = LordeTec.PAM.Instant.GetAllInPopupLimitTime();

        // Shares the model's array, so packs replaced by a later Set are seen only after the next
        // ShowView.
        eventAllIn = Data.EventAllIn;

        base.ShowView();
    }


    public override void HideView()
    {
        // Does not hide; it opens an OK/Cancel box with NoPurchasePopup as its callback.
        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(null, NoPurchasePopup, Localization.Get("22000252"), Localization.Get("22000254"), Localization.Get("22000253"), true, true);
    }


    void NoPurchasePopup()
    {
        // Closes this popup and then opens the money popup in its place.
        BaseHideView();
        ReferenceManager.ShowEventAllInMoneyPopup();
    }


    void BaseHideView()
    {
        // Guards against a second close from the close event, a purchase result or
        // NoPurchasePopup.
        if (!IsActive)
        {
            return;
        }
        MonoSingleton<LordeTec.NetData>.Instant.AllInPopupTimerStart = false;
        base.HideView();
    }


    protected override void InitData()
    {
        // Korean culture, so the c format shows amounts in won with group separators.
        NumberFormatInfo NFI = new CultureInfo("ko-KR", false).NumberFormat;

        SetTexture1();
        SetTexture2();

        VP.PriceLabel_1.text = LordeTec.TableUtil.shopTable(eventAllIn[0].ShopIndex).shop_PaymentCost.ToString("c", NFI);
        // The original prices are fixed constants, not read from the shop table like the sale
        // prices.
        VP.OriginalPriceLabel_1.text = 11000f.ToString("c", NFI);

        VP.PriceLabel_2.text = LordeTec.TableUtil.shopTable(eventAllIn[1].ShopIndex).shop_PaymentCost.ToString("c", NFI);
        VP.OriginalPriceLabel_2.text = 22000f.ToString("c", NFI);

        base.InitData();
    }


    void OnClickPurchase()
    {
        int index = (int)UIButtonX.current.ID;
        // Stored so that the shared PurchaseItemData event can be matched to this click.
        purchaseIndex = eventAllIn[index].ShopIndex;
        (UIButton.current as UIButtonX).TempDisable();
        // Sends the pack's ShopSerial as the model left it, since Set does not assign it.
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_purchase_item(eventAllIn[index].ShopSerial, eventAllIn[index].ShopIndex);
    }


    void OnPurchaseSuccess(rs_purchase_item data)
    {
        if (!IsActive)
        {
            return;
        }

        // PurchaseItemData fires for every purchase, so results for other shop items are skipped.
        if (data.shopIndex != purchaseIndex)
        {
            return;
        }

        MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000131"));
        BaseHideView();        
    }


    void UpdateEventPurchaseTexture(int id)
    {
        if (!IsActive)
        {
            return;
        }

        // The two checks are independent, and an ID that matches neither pack does nothing.
        if (id == eventAllIn[0].ID)
        {
            SetTexture1();
        }

        if (id == eventAllIn[1].ID)
        {
            SetTexture2();
        }
    }


    void SetTexture1()
    {
        VP.EventAllInTexture_1.mainTexture = eventAllIn[0].Texture.Texture;

        // The loading animation stays on only while both packs still show WhiteTexture, so it
        // turns off as soon as either image arrives.
        if ((eventAllIn[0].Texture.Texture == UIDefine.WhiteTexture) && (eventAllIn[1].Texture.Texture == UIDefine.WhiteTexture))
        {
            VP.LoadingAnimation.SetActive(true);
        }
        else
        {
            VP.LoadingAnimation.SetActive(false);
        }
    }

    void SetTexture2()
    {
        VP.EventAllInTexture_2.mainTexture = eventAllIn[1].Texture.Texture;

        // Same rule as in SetTexture1, so both texture setters leave the animation in the same
        // state.
        if ((eventAllIn[0].Texture.Texture == UIDefine.WhiteTexture) && (eventAllIn[1].Texture.Texture == UIDefine.WhiteTexture))
        {
            VP.LoadingAnimation.SetActive(true);
        }
        else
        {
            VP.LoadingAnimation.SetActive(false);
        }
    }
}
#endregion 팝업 컨트롤러 END
