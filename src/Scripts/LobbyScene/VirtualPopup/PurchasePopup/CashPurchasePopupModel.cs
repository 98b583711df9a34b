/*
 * Builds the gem products list from ShopProducts, sorted ascending by shop_TabOrder. Array.Sort is
 * not stable, so rows with equal tab order have no fixed order. In local play the list stays null.
 */
using LordeTec;

public sealed class CashPurchaseModel
{
	public ShopProductsData[] SortedGemTable;

	public CashPurchaseModel()
	{
		if (global::LordeTec.GlobalGameData.Instant.localGamePlay)
		{
			return;
		}
		SortedGemTable = ShopProducts.Instant.GetDataList(BS_DATA.ESHOP_SHOP_TYPE.GEM).ToArray();
		System.Array.Sort(SortedGemTable, (shopItem1, shopItem2) => shopItem1.data.shop_TabOrder.CompareTo(shopItem2.data.shop_TabOrder));
	}
}
