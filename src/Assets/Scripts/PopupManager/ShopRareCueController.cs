/*
 * Shows crystal-priced cues through ShopCueController's grid. It adds showing and hiding of its
 * view and a grid reset on each show; the other lifecycle overrides only call the base.
 */
using System;
using System.Collections.Generic;
using static LordeTec.BS_DATA;

public class ShopRareCueController : ShopCueController
{
	public ShopRareCueController(ShopCueVP vp) : base(vp)
	{
	}

	public override void ShowView()
	{
		base.ShowView();
		this.VP.Show();
		this.VP.FullReset();
	}

	public override void HideView()
	{
		base.HideView();
		this.VP.Hide();
	}

	protected override void InitData()
	{
		base.InitData();
	}

	protected override void ResetData()
	{
		base.ResetData();
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();
	}

	protected override List<ShopProductsData> GetGridItems()
	{
		// Keeps products with a sale item serial, sorted by shop_TabOrder ascending.
		List<ShopProductsData> dataList = ScriptSingleton<ShopProducts>.Instant.GetDataList(ESHOP_SHOP_GROUP.CRYSTAL, ESHOP_SHOP_TYPE.CUE);
		dataList = dataList.FindAll((ShopProductsData p) => p.saleItemSerial > 0L);
		dataList.Sort(delegate(ShopProductsData a, ShopProductsData b)
		{
			if (a.data.shop_TabOrder < b.data.shop_TabOrder)
			{
				return -1;
			}
			return (a.data.shop_TabOrder <= b.data.shop_TabOrder) ? 0 : 1;
		});
		return dataList;
	}
}
