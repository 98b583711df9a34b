/*
 * Drives the cue section of the PvP trophy shop. CreateGridItem builds one card per PvP cue
 * product in the gold trophy grid, and the purchase handlers map the clicked card back to its
 * product, check funds and open a confirm popup. The chosen card and product are kept in
 * selectedTarget and selectedTargetData. PurchaseOk and MultiPurchaseOk send them, and
 * PvPShopMenuController reads and clears them when the purchase response arrives. purchaseCount
 * carries the quantity from OnClickedMultiPurchaseBtn to its confirm callback.
 */
using System;
using System.Collections.Generic;
using LordeTec;
using UnityEngine;

public class PvPShopCuePiecesController : Controller
{
    private PvPShopCuePiecesVP VP;
    private List<ShopProductsData> silverTrophyList;
    private List<ShopProductsData> goldTrophyList;
    /// <summary>
    /// Cards built by CreateGridItem, kept so ClearGridItem can destroy them.
    /// </summary>
    private List<CueShopCardVP> gridItemList = new List<CueShopCardVP>();

    /// <summary>
    /// Public so the menu controller can match and clear the selection when the purchase response
    /// arrives.
    /// </summary>
    public CueShopCardVP selectedTarget = null;
    public ShopProductsData selectedTargetData = null;
    int purchaseCount = 0;

    public PvPShopCuePiecesController(PvPShopCuePiecesVP vp)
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
        VP.Hide();
        base.HideView();
    }

    protected override void InitData()
    {
    }

    protected override void ResetData()
    {
    }

    public void Reset_ScrollView()
    {
        VP.FullReset();
    }

    /// <summary>
    /// 1 shows the main grid and 2 the gold trophy grid; any other value changes neither.
    /// </summary>
    public void Set_GridShow(int num)
    {
        switch (num)
        {
            case 1:
                VP.Grid.gameObject.SetActive(true);
                VP.GoldTrophyGrid.gameObject.SetActive(false);
                break;

            case 2:
                VP.Grid.gameObject.SetActive(false);
                VP.GoldTrophyGrid.gameObject.SetActive(true);
                break;
        }
    }

    private List<ShopProductsData> GetSivlerGridItem()
    {
        var silverSpecialShopList = ScriptSingleton<ShopProducts>.Instant.GetDataList(BS_DATA.ESHOP_SHOP_GROUP.PVP, BS_DATA.ESHOP_SHOP_TYPE.CUE_PIECE);
        // Ascending shop_TabOrder; List.Sort is not stable, so products with equal order may come
        // back in any order.
        silverSpecialShopList.Sort((a, b) => a.data.shop_TabOrder < b.data.shop_TabOrder ? -1 : a.data.shop_TabOrder > b.data.shop_TabOrder ? 1 : 0);

        return silverSpecialShopList;
    }

    private List<ShopProductsData> GetGoldGridItem()
    {
        var goldSpecialShopList = ScriptSingleton<ShopProducts>.Instant.GetDataList(BS_DATA.ESHOP_SHOP_GROUP.PVP, BS_DATA.ESHOP_SHOP_TYPE.CUE);
        goldSpecialShopList.Sort((a, b) => a.data.shop_TabOrder < b.data.shop_TabOrder ? -1 : a.data.shop_TabOrder > b.data.shop_TabOrder ? 1 : 0);

        return goldSpecialShopList;
    }

    public void CreateGridItem()
    {
        // Cards are named Gold_{product index}_{position}; the click handler uses the position to
        // find the product in goldTrophyList.
        goldTrophyList = GetGoldGridItem();
        for (int i = 0; i < goldTrophyList.Count; i++)
        {
            var productData = goldTrophyList[i];

            Transform newItemT = NetData.Instant.Instantiater(VP.CueTemplate).transform;
            newItemT.gameObject.SetActive(true);
            newItemT.transform.parent = VP.GoldTrophyGrid.transform;
            newItemT.transform.localScale = Vector3.one;
            newItemT.transform.localPosition = Vector3.zero;
            newItemT.name = string.Format("Gold_{0}_{1}", productData.data.index, i);

            CueShopCardVP cueCardVP = newItemT.GetComponent<CueShopCardVP>();
            CueData cueData = CueModel.CreateShopCueData(productData.data.shop_CueIndex, 3);
            // The card is filled from the cue data only when that data has a name.
            if (!string.IsNullOrEmpty(cueData.Name))
            {
                cueCardVP.Set(cueData);
            }

            // Each card's purchase button calls OnClickGoldTrophyPurchaseBtn, which finds its card
            // through UIButtonX.current.
            cueCardVP.PurchaseButton.Clicked += OnClickGoldTrophyPurchaseBtn;
            cueCardVP.Price.text = productData.data.shop_PaymentCost.ToString();
            cueCardVP.PriceImage.spriteName = GeneralUtils.ShopPaymentTypeSprite(productData.data.index);
            cueCardVP.Shop.SetActive(true);
            cueCardVP.Trophy.SetActive(false);
            cueCardVP.PermanentCue.SetActive(true);
            cueCardVP.TempCue.SetActive(false);
            cueCardVP.Hot.SetActive(false);

            gridItemList.Add(cueCardVP);
        }
    }

    /// <summary>
    /// Deactivates each card before destroying it, then empties the list so a later CreateGridItem
    /// starts from an empty list.
    /// </summary>
    protected void ClearGridItem()
    {
        foreach (var item in gridItemList)
        {
            item.gameObject.SetActive(false);
            NetData.Instant.Destroyer(item.gameObject);
        }
        gridItemList.Clear();
    }

    /// <summary>
    /// Shows owned pieces against the table's required count; when the player owns none of this
    /// piece, a new CuePieceData supplies the owned amount.
    /// </summary>
    public void SetPieceCount(CueShopCardVP cardVP, ShopProductsData shopItem)
    {
        CuePieceData tempPieceData = new CuePieceData();
        if (CueModel.MyCuePiecesIndex.ContainsKey(shopItem.data.shop_CuePieceIndex))
        {
            tempPieceData = CueModel.MyCuePiecesIndex[shopItem.data.shop_CuePieceIndex];
        }
        cardVP.CuePieceData = tempPieceData;
        cardVP.CurrentPieceCountLabel.text = string.Format(Localization.Get("22000163"), tempPieceData.CurrAmount, TableUtil.cuePieceTable(shopItem.data.shop_CuePieceIndex).piece_Count);
    }

    protected void OnClickSiverTrophyPurchaseBtn()
    {
        selectedTarget = NGUITools.FindInParents<CueShopCardVP>(UIButtonX.current.gameObject);
        // Reads the list position from the third part of the card name, as for the gold cards, but
        // indexes silverTrophyList.
        selectedTargetData = silverTrophyList[int.Parse(selectedTarget.name.Split('_')[2])];

        if (GeneralUtils.IsNotEnoughMoney(selectedTargetData.data))
            return;

        PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000158"), selectedTargetData.data.shop_PaymentCost, GeneralUtils.ShopPaymentTypeLocalize(selectedTargetData.data.shop_PaymentType)), PurchaseOk);
    }

    protected void OnClickGoldTrophyPurchaseBtn()
    {
        selectedTarget = NGUITools.FindInParents<CueShopCardVP>(UIButtonX.current.gameObject);
        // The third part of the card name is the list position, so Gold_120_4 selects
        // goldTrophyList[4].
        selectedTargetData = goldTrophyList[int.Parse(selectedTarget.name.Split('_')[2])];

        if (GeneralUtils.IsNotEnoughMoney(selectedTargetData.data))
            return;

        PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000158"), selectedTargetData.data.shop_PaymentCost, GeneralUtils.ShopPaymentTypeLocalize(selectedTargetData.data.shop_PaymentType)), PurchaseOk);
    }

    /// <summary>
    /// Confirm callback; sends the purchase for the product stored by the click handler.
    /// </summary>
    void PurchaseOk()
    {
        selectedTargetData.SendPurchasePacket();
    }

    /// <summary>
    /// Works out how many units to buy so owned pieces reach the next multiple of the required
    /// count, caps that by the player's silver trophies, then asks for confirmation.
    /// </summary>
    protected void OnClickedMultiPurchaseBtn()
    {
        selectedTarget = NGUITools.FindInParents<CueShopCardVP>(UIButtonX.current.gameObject);
        selectedTargetData = silverTrophyList[int.Parse(selectedTarget.name.Split('_')[2])];

        if (GeneralUtils.IsNotEnoughMoney(selectedTargetData.data))
            return;

        int required = TableUtil.cuePieceTable(selectedTargetData.data.shop_CuePieceIndex).piece_Count;
        int currenct = selectedTarget.CuePieceData.CurrAmount;
        int unitPiece = selectedTargetData.data.shop_Param_1;
        purchaseCount = 0;
        int rest = 0;
        int price = (int)selectedTargetData.data.shop_PaymentCost;
        int trophyCount = MonoSingleton<NetData>.Instant.AccountProfile.money.SilverTrophy;

        if (currenct < required) //보유량이 필요량 보다 적은 경우
        {
            // Below the requirement, it buys enough units to cover the gap, rounding up: with
            // required 10, owned 3 and unit 4, the gap 7 gives 1 with remainder 3, so 2 units (8
            // pieces).
            purchaseCount = (required - currenct) / unitPiece; //구매개수 = (필요량 - 보유량)/구매단위
            rest = (required - currenct) % unitPiece;
            if (rest != 0)
                purchaseCount++;
        }
        else if (currenct >= required) //보유량이 필요량 보다 큰 경우
        {
            // At or above the requirement, it tops up to the next full multiple: with required 10,
            // owned 12 and unit 4, tempCount is 1, the gap to 20 is 8, so 2 units.
            int tempCount = currenct / required;

            purchaseCount = (required * tempCount - currenct + required) / unitPiece;
            rest = (required * tempCount - currenct + required) % unitPiece;

            if (rest != 0)
                purchaseCount++;
        }

        int totalPrice = purchaseCount * price;
        // If that costs more than the silver trophies held, it buys as many whole units as they
        // pay for: with price 50 and 80 trophies, 2 units (100) drop to 1 unit (50).
        if (totalPrice > trophyCount)  //TrophyCount가 부족할 경우 만큼 구매
        {
            purchaseCount = trophyCount / price;
            totalPrice = purchaseCount * price;
        }

        // The message shows total pieces (units times unit size) and the total price.
        PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000413"), purchaseCount * unitPiece, totalPrice, GeneralUtils.ShopPaymentTypeLocalize(selectedTargetData.data.shop_PaymentType)), MultiPurchaseOk);
    }

    /// <summary>
    /// Sends the quantity computed in OnClickedMultiPurchaseBtn for the stored product.
    /// </summary>
    void MultiPurchaseOk()
    {
        selectedTargetData.SendMultiPurchasePacket(purchaseCount);
    }
}
