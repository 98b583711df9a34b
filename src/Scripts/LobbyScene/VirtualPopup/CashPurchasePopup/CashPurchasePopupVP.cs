/*
 * Serves as the view object for the cash shop popup, holding the reward tier, daily purchase and
 * daily pack widgets that are wired in the scene. It also lazily collects per-product widgets from
 * the children of CashShopGrid. Each accessor walks the grid children once, in child order, and
 * looks up a fixed child path. It then caches the array, so later calls return the same widgets.
 * Index i in every accessor therefore refers to the same grid child, letting callers pair a button
 * with its price, name, currency and bonus widgets.
 */
using System.Collections.Generic;
using UnityEngine;

public class CashPurchasePopupVP : PopupVP
{
	public UIButtonX RewardInfoButton;
	public UILabel CurrRewardTierLabel;
	public UILabel NextRewardTierLabel;
	public UILabel RewardExpLabel;
	public UISprite RewardRateSprite;

	public UIScrollView CashShopScrollView;
	public Transform CashShopGrid;

	public UILabel DailyPurchaseWarningLabel;
	public UILabel DailyPurchaseCashInfoLabel;

	[Header("DailyPack PrePurchase")]
	public GameObject DailyPackPrePurcahse;
	public UILabel TotalDailyPurchaseCashAmountLabel;
	public UILabel DailyPurchasePriceLabel;
	public UILabel DailyPurchaseOrginalPriceLabel;

	[Header("DailyPack AfterPurchase")]
	public GameObject DailyPackAfterPurchase;
	public UILabel DailyReceiveAmountLabel;
	public UILabel DailyRemainingDaysLabel;
	public GameObject NotYetReceivedTodayLabel;
	public GameObject ReceivedTodayLabel;

	/// <summary>
	/// Each cache below stays null until its accessor first runs; children added to or removed from
	/// CashShopGrid after that are not picked up.
	/// </summary>
	private List<UIButtonX> purchaseButtons;
	private UILabel[] purchasePriceLabels;
	private UILabel[] purchaseNameLabels;
	private UISprite[] purchaseCurrencyLabels;
	private UISprite[] purchaseCashSprites;
	private GameObject[] bonusAmount;
	private UILabel[] bonusAmountLabels;
	private GameObject[] bonusAmountCrystal;
	private UILabel[] bonusAmountCrystalLabels;

	/// <summary>
	/// Caches the UIButtonX on each product's "BG" child; the list capacity is the grid's child
	/// count at the moment of the first call.
	/// </summary>
	public List<UIButtonX> PurchaseButtons()
	{
		if (purchaseButtons != null)
		{
			return purchaseButtons;
		}

		var shopButtonCount = CashShopGrid.childCount;
		purchaseButtons = new List<UIButtonX>(shopButtonCount);
		for (var i = 0; i < shopButtonCount; i++)
		{
			// Assumes every grid child has a "BG" child carrying a UIButtonX; a child without it
			// fails here rather than leaving a gap.
			purchaseButtons.Add(CashShopGrid.GetChild(i).FindChild("BG").GetComponent<UIButtonX>());
		}
		return purchaseButtons;
	}

	public UILabel[] PurchasePriceLabels()
	{
		if (purchasePriceLabels != null)
		{
			return purchasePriceLabels;
		}

		var shopButtonCount = CashShopGrid.childCount;
		purchasePriceLabels = new UILabel[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			purchasePriceLabels[i] = CashShopGrid.GetChild(i).FindChild("PriceLabel").GetComponent<UILabel>();
		}
		return purchasePriceLabels;
	}

	public UILabel[] PurchaseNameLabels()
	{
		if (purchaseNameLabels != null)
		{
			return purchaseNameLabels;
		}

		var shopButtonCount = CashShopGrid.childCount;
		purchaseNameLabels = new UILabel[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			purchaseNameLabels[i] = CashShopGrid.GetChild(i).FindChild("NameLabel").GetComponent<UILabel>();
		}
		return purchaseNameLabels;
	}

	/// <summary>
	/// Despite the plural "Labels", these are UISprite components found under each price label's
	/// "WonLabel" child.
	/// </summary>
	public UISprite[] PurchaseCurrencyLabels()
	{
		if (purchaseCurrencyLabels != null)
		{
			return purchaseCurrencyLabels;
		}

		var shopButtonCount = CashShopGrid.childCount;
		purchaseCurrencyLabels = new UISprite[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			purchaseCurrencyLabels[i] = CashShopGrid.GetChild(i).FindChild("PriceLabel/WonLabel").GetComponent<UISprite>();
		}
		return purchaseCurrencyLabels;
	}

	public UISprite[] PurchaseCashSprites()
	{
		if (purchaseCashSprites != null)
		{
			return purchaseCashSprites;
		}

		var shopButtonCount = CashShopGrid.childCount;
		purchaseCashSprites = new UISprite[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			purchaseCashSprites[i] = CashShopGrid.GetChild(i).FindChild("MoneyBG").GetComponent<UISprite>();
		}
		return purchaseCashSprites;
	}

	/// <summary>
	/// Returns the bonus background GameObjects themselves, so callers can toggle a whole bonus
	/// badge on or off.
	/// </summary>
	public GameObject[] BonusAmount()
	{
		if (bonusAmount != null)
		{
			return bonusAmount;
		}

		var shopButtonCount = CashShopGrid.childCount;
		bonusAmount = new GameObject[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			bonusAmount[i] = CashShopGrid.GetChild(i).FindChild("BonusBG").gameObject;
		}
		return bonusAmount;
	}

	public UILabel[] BonusAmountLabels()
	{
		if (bonusAmountLabels != null)
		{
			return bonusAmountLabels;
		}

		var shopButtonCount = CashShopGrid.childCount;
		bonusAmountLabels = new UILabel[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			// Finds the label nested inside the "BonusBG" object that BonusAmount returns at the
			// same index.
			bonusAmountLabels[i] = CashShopGrid.GetChild(i).FindChild("BonusBG/BonusAmountLabel").GetComponent<UILabel>();
		}
		return bonusAmountLabels;
	}
	public GameObject[] BonusAmountCrystal()
	{
		if (bonusAmountCrystal != null)
		{
			return bonusAmountCrystal;
		}

		var shopButtonCount = CashShopGrid.childCount;
		bonusAmountCrystal = new GameObject[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			bonusAmountCrystal[i] = CashShopGrid.GetChild(i).FindChild("BonusCrystalBG").gameObject;
		}
		return bonusAmountCrystal;
	}

	public UILabel[] BonusAmountCrystalLabels()
	{
		if (bonusAmountCrystalLabels != null)
		{
			return bonusAmountCrystalLabels;
		}

		var shopButtonCount = CashShopGrid.childCount;
		bonusAmountCrystalLabels = new UILabel[shopButtonCount];
		for (var i = 0; i < shopButtonCount; i++)
		{
			// Finds the label nested inside the "BonusCrystalBG" object that BonusAmountCrystal
			// returns at the same index.
			bonusAmountCrystalLabels[i] = CashShopGrid.GetChild(i).FindChild("BonusCrystalBG/BonusAmountCrystalLabel").GetComponent<UILabel>();
		}
		return bonusAmountCrystalLabels;
	}
}
