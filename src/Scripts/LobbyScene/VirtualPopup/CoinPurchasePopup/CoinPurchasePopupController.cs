/*
 * Drives the coin shop popup, where the player picks one of four amount buttons and buys that GOLD
 * shop row. Selecting a button copies its price and reward from the shop tables into the view. It
 * then shows the single or repeat purchase button, depending on the repeat count the model keeps
 * for that row. Buying sends a purchase packet and remembers the shop index and button. The
 * purchase-result event is matched against that index, and only a match updates the repeat count,
 * plays the coin animations and grows the luck effect. InitData selects the first button by
 * simulating a click, so the view always opens with a selection.
 */
using System.Collections;

using LordeTec;

using UnityEngine;

public class CoinPurchasePopupController : PopupController
{
	private CoinPurchasePopupVP VP;
	private CoinPurchasePopupModel Data;

	/// <summary>
	/// Stays at -1 until a button is selected, so the first click always passes the "different
	/// button" check.
	/// </summary>
	private int currentButtonIndex = -1;
	/// <summary>
	/// Records the button a purchase was sent from, since the player may pick a different button
	/// before the server answers.
	/// </summary>
	private int currPurchasedButtonIndex = -1;
	private int repeatPurchase = 0;
	private int purchaseIndex;
	/// <summary>
	/// Luck effect size is BaseStart + repeatPurchase * Increase; for a repeat count of 2 that
	/// gives 40 + 6 = 46.
	/// </summary>
	private const int Increase = 3;
	private const int BaseStart = 40;

	public CoinPurchasePopupController(PopupVP popupVP) : base(popupVP)
	{
		// Local play returns before anything is subscribed or wired, so VP stays unassigned in
		// that mode.
		if (global::LordeTec.GlobalGameData.Instant.localGamePlay)
		{
			return;
		}
		ReferenceManager.OpenCoinShopPopup += ShowView;
		ReferenceManager.PurchaseItemData += OnPurchaseSuccess;

		VP = (CoinPurchasePopupVP)popupVP;

		// Label i shows the cost of GOLD shop row i, so the amount buttons must follow the same
		// order as that table.
		for (var i = 0; i < VP.PurchaseAmountLabels().Length; i++)
		{
			VP.PurchaseAmountLabels()[i].text = LordeTec.TableUtil.ShopTableByType[CashShopTableType.GOLD][i].shop_PaymentCost + UIDefine.CountString;
		}

		for (var i = 0; i < VP.PurchaseAmountButtons().Length; i++)
		{
			VP.PurchaseAmountButtons()[i].Clicked += OnClickPurchaseButton;
		}

		VP.PurchaseButton.Clicked += OnClickPurchaseCoinButton;
		VP.MultiPurchaseButton.Clicked += OnClickPurchaseCoinButton;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenCoinShopPopup -= ShowView;
		ReferenceManager.PurchaseItemData -= OnPurchaseSuccess;
		base.Unsubscribe();
	}

	public override void ShowView()
	{
		if (TutorialManager.IsTutorialMode)
		{
			return;
		}
		repeatPurchase = 0;
		base.ShowView();
	}

	public override void HideView()
	{
		// Keeps the popup open while either coin animation is still running.
		if (VP.CoinPurchaseAnimation.IsActive || VP.MultiCoinPurchaseAnimation.IsActive)
		{
			return;
		}
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();

		currentButtonIndex = -1;
		currPurchasedButtonIndex = -1;

		// Sets NGUI's current-button marker to the first button so OnClickPurchaseButton treats
		// the call as a click on it. It clears the marker afterwards so later handlers don't see a
		// stale sender.
		UIButton.current = VP.PurchaseAmountButtons()[0];
		OnClickPurchaseButton();
		UIButton.current = null;
	}

	/// <summary>
	/// Finds the pressed button by comparing UIButton.current with each amount button. Clicking the
	/// already selected button matches neither branch, so nothing changes.
	/// </summary>
	private void OnClickPurchaseButton()
	{
		for (var i = 0; i < VP.PurchaseAmountButtons().Length; i++)
		{
			if (UIButton.current == VP.PurchaseAmountButtons()[i] && i != currentButtonIndex)
			{
				currentButtonIndex = i;
				VP.CashPriceLabel.text = LordeTec.TableUtil.ShopTableByType[CashShopTableType.GOLD][i].shop_PaymentCost.ToString();
				VP.CashPriceLabel2.text = string.Format(Localization.Get("22000107"), LordeTec.TableUtil.ShopTableByType[CashShopTableType.GOLD][i].shop_PaymentCost); 
				VP.CoinPriceLabel.text = LordeTec.TableUtil.goldTable(UIDefine.GoldTableRateIndex[i]).reward_Value.ToString();
				VP.SelectedButton.transform.localPosition = VP.PurchaseAmountButtons()[i].transform.localPosition;
				VP.PurchaseAmountButtons()[i].normalSprite = "coinpurchase_button_active";

				// A stored repeat count below 2 shows the plain buy button. A count of 2 or more
				// shows the repeat button and count, and resizes the luck effect to match.
				if (Data.CoinMultiPurchaseAmount[i] < 2)
				{
					VP.PurchaseButton.gameObject.SetActive(true);
					VP.MultiPurchaseButton.gameObject.SetActive(false);
					VP.MultiPurchaseInfo.SetActive(false);
				}
				else
				{
					VP.MultiPurchaseButton.gameObject.SetActive(true);
					VP.MultiPurchaseInfo.SetActive(true);
					VP.PurchaseButton.gameObject.SetActive(false);

					repeatPurchase = Data.CoinMultiPurchaseAmount[i];
					VP.RepeatCountLabel.text = repeatPurchase.ToString();
					PlayAdditionalLuckAnimation();
				}
			}
			else if (UIButton.current != VP.PurchaseAmountButtons()[i])
			{
				VP.PurchaseAmountButtons()[i].normalSprite = "coinpurchase_button_bg";
			}
		}
	}

	private void OnClickPurchaseCoinButton()
	{
        // Ignores taps while the purchase animation is playing, so a second packet can't go out
        // over the first result.
        if (VP.CoinPurchaseAnimation.IsActive)
        {
            return;
        }

		if (GeneralUtils.IsNotEnoughMoney(LordeTec.TableUtil.ShopTableByType[CashShopTableType.GOLD][currentButtonIndex]))
		{
			return;
		}

		// Saved so OnPurchaseSuccess can ignore results for other shop products.
		purchaseIndex = LordeTec.TableUtil.ShopTableByType[CashShopTableType.GOLD][currentButtonIndex].index;
		ShopProducts.Instant.GetData(purchaseIndex).SendPurchasePacket();

		currPurchasedButtonIndex = currentButtonIndex;
	}

	private void OnPurchaseSuccess(rs_purchase_item data)
	{
		// The purchase-result event is shared, so results arriving while this popup is hidden or
		// for another product are dropped.
		if (IsActive == false)
		{
			return;
		}
		if (data.shopIndex != purchaseIndex)
		{
			return;
		}

		// The new repeat count is the server's param1 plus one; for example, param1 = 2 shows 3.
		// It is stored for the button the purchase came from.
		repeatPurchase = data.param1 + 1;
		VP.RepeatCountLabel.text = repeatPurchase.ToString();
		Data.CoinMultiPurchaseAmount[currPurchasedButtonIndex] = repeatPurchase;

		UpdateAfterPurchase(data);
	}

	private void UpdateAfterPurchase(rs_purchase_item data)
	{
		// Below 3, the popup switches to the repeat purchase button and info after a purchase;
		// otherwise the visible buttons stay as they are.
		if (Data.CoinMultiPurchaseAmount[currPurchasedButtonIndex] < 3)
		{
			VP.MultiPurchaseButton.gameObject.SetActive(true);
			VP.PurchaseButton.gameObject.SetActive(false);
			VP.MultiPurchaseInfo.SetActive(true);
		}

		MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_BuyCoin);
		VP.CoinPurchaseAnimation.Play();
		VP.CoinPurchaseAnimation.GetComponent<UILabel>().text = string.Format(Localization.Get("22000108"), data.purchaseItemAmount[0]);

		// Divides the granted amount by the row's base reward in whole numbers. For example, 3000
		// granted against a base of 1000 gives 3, which triggers the delayed multiplier animation.
		long multiCoinAmount = data.purchaseItemAmount[0] / LordeTec.TableUtil.goldTable(UIDefine.GoldTableRateIndex[currPurchasedButtonIndex]).reward_Value;
		if (multiCoinAmount > 1)
		{
			VP.MultiCoinPurchaseAnimation.GetComponent<UILabel>().text = string.Format(Localization.Get("22000109"), multiCoinAmount);
			MonoSingleton<LordeTec.NetData>.Instant.StartCoroutiner(DelayedMultiCoinAnimation());
		}

		PlayAdditionalLuckAnimation();
	}

	private void PlayAdditionalLuckAnimation()
	{
		// Sets both tweens' target width and height from the current repeatPurchase, so callers
		// must update repeatPurchase first.
		VP.LuckAnimation1.GetComponent<TweenWidth>().to = BaseStart + (repeatPurchase * Increase);
		VP.LuckAnimation1.GetComponent<TweenHeight>().to = BaseStart + (repeatPurchase * Increase);
		VP.LuckAnimation2.GetComponent<TweenWidth>().to = BaseStart + (repeatPurchase * Increase);
		VP.LuckAnimation2.GetComponent<TweenHeight>().to = BaseStart + (repeatPurchase * Increase);
	}

	/// <summary>
	/// Waits one second so the multiplier animation and sound follow the basic purchase animation
	/// instead of overlapping it.
	/// </summary>
	IEnumerator DelayedMultiCoinAnimation()
	{
		yield return new WaitForSeconds(1f);

		MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_BuyCoinLucky);
		VP.MultiCoinPurchaseAnimation.Play();
	}
}
