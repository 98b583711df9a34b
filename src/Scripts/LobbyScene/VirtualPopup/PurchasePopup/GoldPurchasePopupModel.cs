/// <summary>
/// Keeps, for each GOLD shop row, the product's remainBuyCount plus one. The array is rebuilt
/// whenever ReferenceManager raises SalesItemData and stays null until that first happens.
/// </summary>
public sealed class GoldPurchaseModel
{
	public int[] GoldPurchaseAmount;

	public GoldPurchaseModel()
	{
		ReferenceManager.SalesItemData += UpdateGoldPurchaseAmount;
	}

	private void UpdateGoldPurchaseAmount()
	{
		var shopProductList = LordeTec.TableUtil.ShopTableByType[CashShopTableType.GOLD];

		GoldPurchaseAmount = new int[shopProductList.Count];

		for (int i = 0; i < shopProductList.Count; i++ )
		{
			GoldPurchaseAmount[i] = ShopProducts.Instant.GetData(shopProductList[i].index).remainBuyCount + 1;
		}
	}
}
