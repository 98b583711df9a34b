/// <summary>
/// Keeps, for each GOLD shop row, the repeat purchase count the coin popup shows: the product's
/// remainBuyCount plus one. The array is rebuilt from scratch every time ReferenceManager raises
/// SalesItemData, and stays null until that first happens.
/// </summary>
public class CoinPurchasePopupModel
{
	public int[] CoinMultiPurchaseAmount;

	public CoinPurchasePopupModel()
	{
		ReferenceManager.SalesItemData += UpdateMultiPurchaseCount;
	}

	private void UpdateMultiPurchaseCount()
	{
		var shopProductList = LordeTec.TableUtil.ShopTableByType[CashShopTableType.GOLD];

		CoinMultiPurchaseAmount = new int[shopProductList.Count];

		for (int i = 0; i < shopProductList.Count; i++ )
		{
			// Index i lines up with GOLD table row i, the same indexing the coin popup's amount
			// buttons use.
			CoinMultiPurchaseAmount[i] = ShopProducts.Instant.GetData(shopProductList[i].index).remainBuyCount + 1;
		}
	}
}
