/*
 * Controller for the PvP shop's message pack page: it reuses ShopMessageController and supplies
 * the PvP message pack products sorted by shop_TabOrder.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class PvPShopMessageController : ShopMessageController
{
    private PvPShopMessageVP VP;

    public PvPShopMessageController(PvPShopMessageVP vp)
        : base(vp)
    {
        VP = vp;
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();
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
        base.InitData();
    }

    protected override void ResetData()
    {
        base.ResetData();
    }

    /// <summary>
    /// Ascending shop_TabOrder; the list from ShopProducts is sorted in place.
    /// </summary>
    protected override List<ShopProductsData> GetGridItems()
    {
        List<ShopProductsData> specialShopList = ScriptSingleton<ShopProducts>.Instant.GetDataList(BS_DATA.ESHOP_SHOP_GROUP.PVP, BS_DATA.ESHOP_SHOP_TYPE.MESSAGEPACK);
        specialShopList.Sort((a, b) => a.data.shop_TabOrder < b.data.shop_TabOrder ? -1 : a.data.shop_TabOrder > b.data.shop_TabOrder ? 1 : 0);

        return specialShopList;
    }
}
