/*
 * Builds and runs the cue tab of the shop. It reads the NORMAL-group cue products that have a sale
 * serial, sorts them by tab order, clones one card per product under the view's grid, and handles
 * purchase clicks from those cards. Cards are built only once, on the first InitData. Each card's
 * name ends in its position in itemDataList, and that suffix is how a click is mapped back to its
 * product. A click stores the card and product in selectedTarget and selectedTargetData, which
 * PurchaseOk reads when the confirm popup or a zero-cost buy calls it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;
using static LordeTec.BS_DATA;

public class ShopCueController : Controller
{
    protected ShopCueVP VP;
    /// <summary>
    /// Stays true until the first InitData builds the cards, so later InitData calls keep the
    /// existing cards rather than cloning a second set.
    /// </summary>
    private bool firstSet = true;
    /// <summary>
    /// Sorted product list; position i matches the suffix of the card name Cue_{index}_{i}.
    /// </summary>
    private List<ShopProductsData> itemDataList;

    /// <summary>
    /// Cards created by CreateGridItem, kept so that ClearGridItem can destroy them.
    /// </summary>
    private readonly List<CueShopCardVP> gridItemList = new List<CueShopCardVP>();
    public CueShopCardVP selectedTarget;
    public ShopProductsData selectedTargetData;

    public ShopCueController(ShopCueVP vp)
    {
        VP = vp;
    }

    public override void Unsubscribe()
    {
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();

        VP.Hide();
    }

    protected override void InitData()
    {
        if (firstSet)
        {
            CreateGridItem();
            firstSet = false;
        }
    }

    protected override void ResetData()
    {
    }

    /// <summary>
    /// Only products with a positive saleItemSerial are listed; the filtered list is then sorted in
    /// place. The method is virtual, so a subclass can supply its own list.
    /// </summary>
    protected virtual List<ShopProductsData> GetGridItems()
    {
        var data =
            ScriptSingleton<ShopProducts>.Instant.GetDataList(ESHOP_SHOP_GROUP.NORMAL, ESHOP_SHOP_TYPE.CUE).FindAll(p => p.saleItemSerial > 0);
        // Orders by ascending shop_TabOrder, so tab orders 3, 1, 2 become 1, 2, 3. List.Sort is
        // not stable, so products with equal tab order get no guaranteed relative order.
        data.Sort((a, b) =>
        {
            if (a.data.shop_TabOrder < b.data.shop_TabOrder)
                return -1;
            if (a.data.shop_TabOrder > b.data.shop_TabOrder)
                return 1;
            return 0;
        });
        return data;
    }

    private void CreateGridItem()
    {
        itemDataList = GetGridItems();

        for (var i = 0; i < itemDataList.Count; i++)
        {
            var shopItem = itemDataList[i];
            var item = MonoSingleton<NetData>.Instant.Instantiater(VP.CueTemplate).transform;
            item.gameObject.SetActive(true);
            item.transform.parent = VP.GridTransform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // OnClickedPurchaseBtn reads the trailing i back; for example, the fifth product is
            // named Cue_{index}_4 and maps to itemDataList[4].
            item.name = string.Format("Cue_{0}_{1}", shopItem.data.index, i);

            var cardVP = item.GetComponent<CueShopCardVP>();

            var cue = CueModel.CreateShopCueData(shopItem.data.shop_CueIndex, shopItem.data.shop_Param_1);
            // If the cue data has an empty name, the card's cue display stays unset, but the price
            // and badges below are still filled in.
            if (!string.IsNullOrEmpty(cue.Name))
            {
                cardVP.Set(cue);
            }

            cardVP.PurchaseButton.Clicked += OnClickedPurchaseBtn;
            cardVP.Shop.SetActive(true);
            cardVP.Trophy.SetActive(false);
            // The 1+1 marker is considered only for permanent cues of rareness 5 or more, and is
            // shown when OnePlusOneEventList contains 10; other cards leave PlusEvent as the
            // template has it.
            if (cue.Rareness >= 5 && shopItem.temporaryCueTime <= 0)
            {
                cardVP.PlusEvent.gameObject.SetActive(MonoSingleton<NetData>.Instant.OnePlusOneEventList.Contains(10));
            }


            // Temporary cues keep the SaleBG panel with its deadline text; permanent cues hide the
            // whole panel.
            var deadLine = cardVP.transform.Find("Shop/SaleBG/DeadlineLabel (1)").GetComponent<UILabel>();
            if (shopItem.temporaryCueTime > 0)
            {
                deadLine.text = Localization.Get("22000154");
            }
            else
            {
                cardVP.transform.Find("Shop/SaleBG").gameObject.SetActive(false);
            }


            cardVP.PermanentCue.SetActive(false);
            cardVP.TempCue.SetActive(false);
            // Exactly one of TempCue and PermanentCue is left active. Temporary cues show their
            // remaining time; permanent cues show their cost and the payment-type sprite.
            if (shopItem.temporaryCueTime > 0) //임시큐
            {
                cardVP.TempCue.SetActive(true);
                cardVP.TimeLabel.text = string.Format(Localization.Get("22000285"),
                    GeneralUtils.ParseRemainingCueShopTime(shopItem.temporaryCueTime));
            }
            else //영구큐
            {
                cardVP.PermanentCue.SetActive(true);
                cardVP.Price.text = shopItem.data.shop_PaymentCost.ToString();
                cardVP.PriceImage.spriteName =
                    GeneralUtils.ShopPaymentTypeSprite(shopItem.data.index);
            }

            // The deadline and purchase-count labels are filled only when the card has both
            // Deadline and Limited; a card lacking either also skips SetPurchaseCount.
            if ((cardVP.Deadline != null) && (cardVP.Limited != null))
            {
                if (shopItem.data.shop_PaymentType == ESHOP_PAYMENT_TYPE.GOLD)
                {
                    // TimeSpan.Days truncates toward zero, so 1 day 23 hours gives 1 and 20 hours
                    // gives 0. Zero, like any past time, falls through to the else text.
                    int remainDay = (shopItem.remainUpdateTime - DateTime.Now).Days;
                    if (remainDay > 0)
                    {
                        cardVP.DeadlineLabel.text = string.Format(Localization.Get("22000155"), remainDay);
                    }
                    else
                    {
                        cardVP.DeadlineLabel.text = string.Format(Localization.Get("22000156"));
                    }
                }
                else
                {
                    cardVP.Deadline.SetActive(false);
                }
                SetPurchaseCount(cardVP, shopItem);
            }
            cardVP.Hot.SetActive(shopItem.isHot);

            // When the legend sale mark is enabled, both branches set the sprite, native size,
            // position and label visibility. Rare permanent cues and all other cards therefore
            // each get a complete Hot layout.
            if (PAM.Instant.isShopLegendCueSaleMark())
            {
                if (cue.Rareness >= 5 && shopItem.temporaryCueTime <= 0)
                {
                    cardVP.Hot.GetComponent<UISprite>().spriteName = "NewSpecialSale";
                    cardVP.Hot.GetComponent<UISprite>().MakePixelPerfect();
                    cardVP.Hot.transform.localPosition = new Vector3(50, 17, 0);
                    cardVP.Hot.transform.FindChild("Label").gameObject.SetActive(false);
                }
                else
                {
                    cardVP.Hot.GetComponent<UISprite>().spriteName = "shop_cue_hot";
                    cardVP.Hot.GetComponent<UISprite>().MakePixelPerfect();
                    cardVP.Hot.transform.localPosition = new Vector3(118, 20, 0);
                    cardVP.Hot.transform.FindChild("Label").gameObject.SetActive(true);
                }
            }

            gridItemList.Add(cardVP);
        }

        // Runs once, after every card has been parented, so the list view lays out the full set.
        VP.FullReset();
    }

    private void ClearGridItem()
    {
        // Each card is deactivated and then passed to NetData's Destroyer; afterwards the list is
        // emptied so it holds no destroyed cards.
        foreach (var itemVp in gridItemList)
        {
            itemVp.gameObject.SetActive(false);
            MonoSingleton<NetData>.Instant.Destroyer(itemVp.gameObject);
        }
        gridItemList.Clear();
    }

    /// <summary>
    /// GOLD items show remaining versus daily purchases; for example, 2 and 5 fill the format's two
    /// slots. Any other payment type hides the Limited panel.
    /// </summary>
    public void SetPurchaseCount(CueShopCardVP cardVP, ShopProductsData shopItem)
    {
        if (shopItem.data.shop_PaymentType == ESHOP_PAYMENT_TYPE.GOLD)
        {
            cardVP.LimitedLabel.text = string.Format(
                Localization.Get("22000157"),
                shopItem.remainBuyCount,
                shopItem.data.shop_DailyBuy);
        }
        else
        {
            cardVP.Limited.SetActive(false);
        }
    }

    private void OnClickedPurchaseBtn()
    {
        // The nearest CueShopCardVP ancestor of the clicked button is the card. The third '_' part
        // of its name (for example, 4 in Cue_{index}_4) indexes itemDataList.
        selectedTarget = NGUITools.FindInParents<CueShopCardVP>(UIButtonX.current.gameObject);
        selectedTargetData = itemDataList[int.Parse(selectedTarget.name.Split('_')[2])];
        // Money is checked before the purchase count; when funds are short, this method returns
        // without a popup of its own.
        if (GeneralUtils.IsNotEnoughMoney(selectedTargetData.data))
        {
            return;
        }
        // With purchases left, a cost of zero or less buys at once without a confirm popup, while
        // a positive cost asks first and passes PurchaseOk as the confirm action. With no
        // purchases left, a toast is shown.
        if (selectedTargetData.remainBuyCount > 0)
        {
            if (selectedTargetData.data.shop_PaymentCost <= 0)
            {
                PurchaseOk();
                return;
            }

            PopupMenu.Instant.OpenPurchaseConfirmPopup(
                string.Format(Localization.Get("22000158"),
                    selectedTargetData.data.shop_PaymentCost,
                    GeneralUtils.ShopPaymentTypeLocalize(selectedTargetData.data.shop_PaymentType)),
                PurchaseOk);
            return;
        }
        MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000159"));
    }

    private void PurchaseOk()
    {
        // Analytics go to Flurry and Firebase only for the NORMAL and CRYSTAL groups, each under
        // its own event name with the localized cue name. Every group still reaches
        // SendPurchasePacket.
        switch (selectedTargetData.data.shop_Group)
        {
            case ESHOP_SHOP_GROUP.NORMAL:
                var cueNameNormal = Localization.Get(TableUtil.cueTable(selectedTargetData.data.shop_CueIndex).cue_Name.ToString());
                FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.RecommendQue_Normal.ToString(), cueNameNormal);
                ScriptSingleton<FirebaseManager>.Instant.Get()
                    .SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.RecommendQue_Normal.ToString(), cueNameNormal);
                break;
            case ESHOP_SHOP_GROUP.CRYSTAL:
                var cueNameRare = Localization.Get(TableUtil.cueTable(selectedTargetData.data.shop_CueIndex).cue_Name.ToString());
                FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.RecommendQue_Rare.ToString(), cueNameRare);
                ScriptSingleton<FirebaseManager>.Instant.Get()
                    .SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.RecommendQue_Rare.ToString(), cueNameRare);
                break;
        }
        selectedTargetData.SendPurchasePacket();
    }
}
