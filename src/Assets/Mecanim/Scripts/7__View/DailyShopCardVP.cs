/*
 * Fills a daily-shop card from a shop product in one of two layouts: material items use the normal
 * layout with a purchase limit, and rune items use the option layout with a grade border and a
 * parameter-driven notice. Both look up the material row by the product's material index and show
 * how many the player holds, the bundle size, payment type, price and a sold-out mark. Any other
 * shop type leaves the card unchanged.
 */
using UnityEngine;
using LordeTec;

public class DailyShopCardVP : MonoBehaviour
{
	[Header("DailyShop")]
	public UISprite      ItemImage;
	public UITexture     ItemTexture;
	public UISprite      ItemGrade;
	public Transform     NormalItem;
	public UILabel       ItemNotice;
	public UILabel       ItemRetain;
	public Transform     OptionItem;
	public UILabel       OptionItemName;
	public UILabel       OptionItemNotice;
	public UILabel       OptionItemRetain;
	public UILabel       PurchaseAmount;
	public UISprite      PurchaseType;
	public UILabel       PurchasePrice;
	public Transform     ItemLimit;
	public UILabel       LimitedLabel;
	public Transform     SoldOut;

	[Header("Button")]
	public UIButtonX PurchaseButton;
	/// <summary>
	/// Records which layout Set last applied.
	/// </summary>
	public BS_DATA.ESHOP_SHOP_TYPE type = BS_DATA.ESHOP_SHOP_TYPE.MATERIAL;

	public void Set(ShopProductsData shopData)
	{
		switch (shopData.data.shop_Type)
		{
		case BS_DATA.ESHOP_SHOP_TYPE.MATERIAL:
			BS_MATERIAL product = TableUtil.materialTable(shopData.data.shop_MaterialIndex);

			// A missing material row logs, destroys the card's GameObject and returns; Unity
			// destroys it at the end of the frame, so the caller still holds the card until then.
			if(product == null)
			{
				LogFile.Write("Daily Shop Table NULL!!!");
				Destroy(this.gameObject);
				return;
			}

			type = BS_DATA.ESHOP_SHOP_TYPE.MATERIAL;
			ItemImage.enabled = true;
			ItemTexture.enabled = false;
			ItemGrade.enabled = false;
			ItemLimit.gameObject.SetActive(true);
			NormalItem.gameObject.SetActive(true);
			OptionItem.gameObject.SetActive(false);

			ItemImage.spriteName = product.Icon_Name;
			ItemNotice.text      = Localization.Get(product.Material_Name.ToString());
			// The held count is 0 when the material is not in the inventory.
			ItemRetain.text      = string.Format(Localization.Get("22080003"), InventoryModel.MyMaterialsIndex.ContainsKey(shopData.data.shop_MaterialIndex)? InventoryModel.MyMaterialsIndex[shopData.data.shop_MaterialIndex].Count : 0);

			PurchaseAmount.text  = string.Format(Localization.Get("22080004"), shopData.data.shop_Param_1);
			PurchaseType.spriteName = GeneralUtils.ShopPaymentTypeSprite(shopData.data.index);
			PurchasePrice.text   = shopData.data.shop_PaymentCost.ToString();

			LimitedLabel.text = string.Format(Localization.Get("22000157"), shopData.remainBuyCount, shopData.data.shop_DailyBuy);

			// Sold out once remainBuyCount is 0 or below.
			SoldOut.gameObject.SetActive(shopData.remainBuyCount <= 0);
			break;

		case BS_DATA.ESHOP_SHOP_TYPE.RUNE:
			BS_MATERIAL optionProduct = TableUtil.materialTable(shopData.data.shop_MaterialIndex);

			if(optionProduct == null)
			{
				LogFile.Write("Daily Shop Table NULL!!!");
				Destroy(this.gameObject);
				return;
			}

			type = BS_DATA.ESHOP_SHOP_TYPE.RUNE;
			ItemImage.enabled = true;
			ItemTexture.enabled = false;
			ItemGrade.enabled = true;
			// Runes show no purchase limit, so LimitedLabel is not set.
			ItemLimit.gameObject.SetActive(false);
			NormalItem.gameObject.SetActive(false);
			OptionItem.gameObject.SetActive(true);

			ItemImage.spriteName = optionProduct.Icon_Name;
			ItemGrade.spriteName = GeneralUtils.OptionItemBorderSetting(optionProduct.Grade);
			OptionItemName.text  = Localization.Get(optionProduct.Material_Name.ToString());

			// The notice text key is the material name key plus 100. Param1 2 fills two slots,
			// Param3 scaled by 10/1000 and Param2; Param1 4 fills one slot with Param2 scaled the
			// same way, so 2500 gives 25; any other Param1 uses Param2 as is.
			if (optionProduct.Param1 == 2)
			{
				OptionItemNotice.text = string.Format(Localization.Get((optionProduct.Material_Name+100).ToString()), 10 * optionProduct.Param3 / 1000, optionProduct.Param2);
			}
			else if (optionProduct.Param1 == 4)
			{
				OptionItemNotice.text = string.Format(Localization.Get((optionProduct.Material_Name + 100).ToString()), 10 * optionProduct.Param2 / 1000);
			}
			else
			{
				OptionItemNotice.text = string.Format(Localization.Get((optionProduct.Material_Name + 100).ToString()), optionProduct.Param2);
			}

			OptionItemRetain.text  = string.Format(Localization.Get("22080003"), InventoryModel.MyMaterialsIndex.ContainsKey(shopData.data.shop_MaterialIndex)? InventoryModel.MyMaterialsIndex[shopData.data.shop_MaterialIndex].Count : 0);

			PurchaseAmount.text    = string.Format(Localization.Get("22080004"), shopData.data.shop_Param_1);
			PurchaseType.spriteName = GeneralUtils.ShopPaymentTypeSprite(shopData.data.index);
			PurchasePrice.text     = shopData.data.shop_PaymentCost.ToString();

			SoldOut.gameObject.SetActive(shopData.remainBuyCount <= 0);
			break;
		}
	}
}
