/*
 * Holds the coin shop popup's widgets. It lazily collects the first four children of
 * PurchaseAmountButtonsTransform as amount buttons and their "AmountLabel" texts, caching each
 * array after the first call.
 */
using UnityEngine;

public class CoinPurchasePopupVP : PopupVP
{
	public UIButtonX RewardInfoButton;

	public UILabel CashPriceLabel;
	public UILabel CashPriceLabel2;
	public UILabel CoinPriceLabel;
	public UILabel RepeatCountLabel;

	/// <summary>
	/// CoinPurchasePopupController checks IsActive on both animations to block new purchases and
	/// closing while they run.
	/// </summary>
	public CoinPurchaseAnimation CoinPurchaseAnimation;
	public CoinPurchaseAnimation MultiCoinPurchaseAnimation;

	public UIButtonX PurchaseButton;
	public UIButtonX MultiPurchaseButton;
	public GameObject MultiPurchaseInfo;
	
	/// <summary>
	/// Moved onto the chosen amount button's local position to mark the selection.
	/// </summary>
	public Transform SelectedButton;
	public GameObject LuckAnimation1;
	public GameObject LuckAnimation2;

	public Transform PurchaseAmountButtonsTransform;

	private UIButtonX[] purchaseAmountButtons;
	private UILabel[] purchaseAmountLabels;

	public UIButtonX[] PurchaseAmountButtons()
	{
		if (purchaseAmountButtons != null)
		{
			return purchaseAmountButtons;
		}

		// The count is fixed at four, so the transform needs at least four children. The
		// controller indexes GOLD shop rows by these same positions.
		var purchaseAmountButtonsCount = 4;
		purchaseAmountButtons = new UIButtonX[purchaseAmountButtonsCount];
		for (var i = 0; i < purchaseAmountButtonsCount; i++)
		{
			purchaseAmountButtons[i] = PurchaseAmountButtonsTransform.GetChild(i).GetComponent<UIButtonX>();
		}
		return purchaseAmountButtons;
	}

	public UILabel[] PurchaseAmountLabels()
	{
		if (purchaseAmountLabels != null)
		{
			return purchaseAmountLabels;
		}

		var purchaseAmountLabelsCount = 4;
		purchaseAmountLabels = new UILabel[purchaseAmountLabelsCount];
		for (var i = 0; i < purchaseAmountLabelsCount; i++)
		{
			// Child i must have an "AmountLabel" child; its index matches button i from
			// PurchaseAmountButtons.
			purchaseAmountLabels[i] = PurchaseAmountButtonsTransform.GetChild(i).FindChild("AmountLabel").GetComponent<UILabel>();
		}
		return purchaseAmountLabels;
	}
}
