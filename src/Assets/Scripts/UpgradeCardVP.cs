/*
 * Drives one gacha or upgrade-card purchase panel. Its setters write text, sprites and sale
 * markers into named children found by path, and Update ticks a countdown every frame.
 * SetTimerValue arms the countdown, and each Update helper formats the remaining time into
 * PurchaseTimerLabel for its registered controller. When the time runs out, the helper disarms the
 * timer, hides the time display, and has its controller refresh the daily-limit button. It then
 * fires an alarm callback and requests sale data from the network session, unless EnterGachaShop
 * is set, in which case it only clears that flag.
 */
using UnityEngine;
using System;

public class UpgradeCardVP : MonoBehaviour
{
    /// <summary>
    /// Each controller is registered through its own Set method, and only a registered one is
    /// driven by its Update helper.
    /// </summary>
    ShopUpgradeCardsController shopController = null;
    ClubGachaMenuController clubGachaController = null;
    ShopCharacterCardController characterCardController = null;
    public UIButtonX PurchaseButton = null;
    public UIButtonX MultiPurchaseButton = null;
    public UILabel PurchaseTimerLabel = null;
    public bool EnterGachaShop = false;

    /// <summary>
    /// Shared by all three Update helpers; the first to see the countdown finish clears it, so the
    /// others skip that frame and every frame after.
    /// </summary>
    bool VerifyPurchaseTimer = false;
    /// <summary>
    /// Converted each frame by GeneralUtils.Parse2TimeSpan to get the remaining time.
    /// </summary>
    DateTime PurchaseTimerValue = new DateTime();

    public void SetShopController(ShopUpgradeCardsController controller)
    {
        shopController = controller;
    }

    public void SetMultiBtnLine1(string text)
    {
        if(MultiPurchaseButton != null)
        {
            // The multi button must have a child with this name.
            Transform Btn = MultiPurchaseButton.transform.Find("L_PurchaseButtonLabel_1");
            Btn.GetComponent<UILabel>().text = text;
        }
    }

    public void SetMultiBtnLine2(string text)
    {
        if(MultiPurchaseButton != null)
        {
            Transform Btn = MultiPurchaseButton.transform.Find("L_PurchaseButtonLabel_2");
            Btn.GetComponent<UILabel>().text = text;
        }
    }

    public void SetMultiGachaSaleState(bool isSale)
    {
        if (MultiPurchaseButton != null)
        {
            Transform Sale = MultiPurchaseButton.transform.Find("SaleFX");
            Sale.gameObject.SetActive(isSale);            
        }
    }

    public void SetMultiDiscountRate(int rate)
    {
        if (MultiPurchaseButton != null)
        {
            // The path is relative to the button, so the label sits under its Deco child; a rate
            // of 30 is shown as "30%".
            Transform disountInfo = MultiPurchaseButton.transform.Find("Deco/DiscountRateLabel");
            if(null != disountInfo)
            {
                disountInfo.GetComponent<UILabel>().text = rate.ToString() + "%";
            }
        }
    }

    public void ShowMultiDiscountRate(bool sw)
    {
        if (MultiPurchaseButton != null)
        {
            Transform Deco = MultiPurchaseButton.transform.Find("Deco");
            if (Deco != null)
            {
                Deco.gameObject.SetActive(sw);
            }
        }
    }


    // On Sale TEXT Control
    public void SetSingleGachaSaleState(bool isSale)
    {
        if (PurchaseButton != null)
        {
            // Both "SaleFX" and "OnSale" must exist under the purchase button; they are toggled
            // together.
            Transform Sale = PurchaseButton.transform.Find("SaleFX");
            Sale.gameObject.SetActive(isSale);
            Transform OnSale = PurchaseButton.transform.Find("OnSale");
            OnSale.gameObject.SetActive(isSale);

            Transform disountInfo = PurchaseButton.transform.Find("OnSale/DiscountRateLabel");
            if (null != disountInfo)
            {
                // The rate comes from UIDefine.CurrentSingleGachaSaleRate; the overload below
                // takes the label text from the caller instead.
                disountInfo.GetComponent<UILabel>().text = UIDefine.CurrentSingleGachaSaleRate.ToString() + "%";
            }
        }
    }

    public void SetSingleGachaSaleState(bool isSale, string text)
    {
        if (PurchaseButton != null)
        {
            Transform Sale = PurchaseButton.transform.Find("SaleFX");
            Sale.gameObject.SetActive(isSale);
            Transform OnSale = PurchaseButton.transform.Find("OnSale");
            OnSale.gameObject.SetActive(isSale);

            Transform disountInfo = PurchaseButton.transform.Find("OnSale/DiscountRateLabel");
            if (null != disountInfo)
            {
                disountInfo.GetComponent<UILabel>().text = text;
            }
        }
    }

    void UpdateNormalGacha()
    {
        // Runs only while a timer is armed and a shop controller is registered.
        if (VerifyPurchaseTimer && shopController != null)
        {
            string time = GetTimeString(GeneralUtils.Parse2TimeSpan(PurchaseTimerValue));

            // GetTimeString returns empty once no time is left, which marks the end of the
            // countdown.
            if (string.IsNullOrEmpty(time))
            {
                VerifyPurchaseTimer = false;
                PurchaseTimerLabel.text = string.Empty;
                shopController.SetDailyLimitBtnValue();

                base.transform.Find("InfoBG/TimeBG").gameObject.SetActive(false);
                base.transform.Find("InfoBG/TimeLabel").gameObject.SetActive(false);

                ScriptSingleton<ShopProducts>.Instant.CallShopAlarmCallback();

                // The flag skips the network request only if the countdown has already ended on
                // the first checked frame, because any frame that still shows time clears it.
                if(EnterGachaShop)
                {
                    EnterGachaShop = false;
                }
                else
                {
                    MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_item_sale_data();
                }
            }
            else
            {
                EnterGachaShop = false;
                // The formatted time is inserted into a localized template.
                PurchaseTimerLabel.text = string.Format(Localization.Get("22000174"), time);
            }
        }
    }

    public void SetClubGachaController(ClubGachaMenuController controller)
    {
        clubGachaController = controller;
    }

    /// <summary>
    /// Same flow as UpdateNormalGacha for the club controller, except that only TimeBG is hidden at
    /// expiry and the club alarm callback is fired.
    /// </summary>
    void UpdateClubGacha()
    {
        if (VerifyPurchaseTimer && clubGachaController != null)
        {
            string time = GetTimeString(GeneralUtils.Parse2TimeSpan(PurchaseTimerValue));

            if (string.IsNullOrEmpty(time))
            {
                VerifyPurchaseTimer = false;
                PurchaseTimerLabel.text = string.Empty;
                clubGachaController.SetDailyLimitBtnValue();

                base.transform.Find("InfoBG/TimeBG").gameObject.SetActive(false);

                ScriptSingleton<ShopProducts>.Instant.CallShopClubAlarmCallback();

                if (EnterGachaShop)
                {
                    EnterGachaShop = false;
                }
                else
                {
                    MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_item_sale_data();
                }
            }
            else
            {
                EnterGachaShop = false;
                PurchaseTimerLabel.text = string.Format(Localization.Get("22000174"), time);
            }
        }
    }

    public void SetCharacterCardController(ShopCharacterCardController controller)
    {
        characterCardController = controller;
    }

    /// <summary>
    /// Same flow as UpdateNormalGacha for the character card controller: it hides both time objects
    /// and fires the regular shop alarm callback.
    /// </summary>
    void UpdateCharacterGacha()
    {
        if (VerifyPurchaseTimer && characterCardController != null)
        {
            string time = GetTimeString(GeneralUtils.Parse2TimeSpan(PurchaseTimerValue));

            if (string.IsNullOrEmpty(time))
            {
                VerifyPurchaseTimer = false;
                PurchaseTimerLabel.text = string.Empty;
                characterCardController.SetDailyLimitBtnValue();

                base.transform.Find("InfoBG/TimeBG").gameObject.SetActive(false);
                base.transform.Find("InfoBG/TimeLabel").gameObject.SetActive(false);

                ScriptSingleton<ShopProducts>.Instant.CallShopAlarmCallback();

                if(EnterGachaShop)
                {
                    EnterGachaShop = false;
                }
                else
                {
                    MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_item_sale_data();
                }
            }
            else
            {
                EnterGachaShop = false;
                PurchaseTimerLabel.text = string.Format(Localization.Get("22000174"), time);
            }
        }
    }

    public void SetTitle(string text)
    {
        Transform Title = base.transform.Find("TopBG/TitleLabel");
        if (Title != null)
        {
            Title.GetComponent<UILabel>().text = text;
        }
    }

    public void SetDailyLimit(string text)
    {
        Transform Btn = base.transform.Find("InfoBG/L_DailyLimitTitleLabel");
        if (Btn != null)
        {
            // The title label is blanked, and the given text goes only to the amount label.
            Btn.GetComponent<UILabel>().text = string.Empty;
        }
        Transform DailyLimitAmount = base.transform.Find("InfoBG/DailyLimitAmountLabel");
        if (DailyLimitAmount != null)
        {
            UILabel lbl = DailyLimitAmount.GetComponent<UILabel>();
            lbl.text = text;
        }
    }

    public void SetBottomMessage(string message)
    {
        Transform infoTr = base.transform.Find("CountZeroInfo");
        if (infoTr != null)
        {
            // The child and its label are both checked, so a missing one leaves the message unset
            // without error.
            UILabel label = infoTr.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = message;
            }
        }
    }

    public void ShowCountZeroInfo(bool sw)
    {
        // True shows a localized notice; false clears the bottom message.
        string message = sw ? Localization.Get("22000173") : string.Empty;
        SetBottomMessage(message);
    }

    public void SetCardImage(string spriteName)
    {
        Transform CardImage = base.transform.Find("CardImage");
        if (CardImage != null)
        {
            CardImage.GetComponent<UISprite>().spriteName = spriteName;
        }
    }

    public void SetCardImageTexture(Texture2D t2d)
    {
        // 비어 있으면 끝
        if (t2d == null)
            return;

        Transform CardImage = null;
        CardImage = base.transform.Find("CardTexture");
        if (CardImage != null)
        {
            CardImage.GetComponent<UITexture>().mainTexture = t2d;
            // The texture component is enabled after assignment so the new texture is drawn.
            CardImage.GetComponent<UITexture>().enabled = true;
        }
    }

    public void SetCardInfo(string text)
    {
        Transform CardInfoLabel = base.transform.Find("L_CardInfoLabel");

        if(CardInfoLabel != null)
        {
            CardInfoLabel.GetComponent<UILabel>().text = text;
        }
    }

    public void SetRewardInfo(string text1, string text2)
    {
        Transform RewardInfoLabel1 = base.transform.Find("CardRewardLabel1");

        if(RewardInfoLabel1 != null)
            RewardInfoLabel1.GetComponent<UILabel>().text =text1;

        Transform RewardInfoLabel2 = base.transform.Find("CardRewardLabel2");

        if(RewardInfoLabel2 != null)
            RewardInfoLabel2.GetComponent<UILabel>().text =text2;
    }

    public void HidePurchaseBtnPayment(bool sw)
    {
        HidePurchaseBtnPayment(PurchaseButton, sw);
    }

    public void HidePurchaseBtnPayment(UIButtonX purchaseButton, bool sw)
    {
        purchaseButton.transform.Find("Sprite_Payment").gameObject.SetActive( ! sw);
        // True hides the payment sprite and puts the second label at x 0; false shows the sprite
        // and shifts the label to x 18, with y fixed at -16.
        purchaseButton.transform.Find("L_PurchaseButtonLabel_2").transform.localPosition = new Vector3(sw ? 0f : 18f, -16f);
    }

    public void SetPurchaseBtnLine1(string text)
    {
        SetPurchaseBtnLine1(PurchaseButton, text);
    }

    /// <summary>
    /// The button must have a child with this name; the one-argument overloads pass PurchaseButton.
    /// </summary>
    public void SetPurchaseBtnLine1(UIButtonX purchaseButton, string text)
    {
        Transform Btn = purchaseButton.transform.Find("L_PurchaseButtonLabel_1");
        Btn.GetComponent<UILabel>().text = text;
    }

    public void SetPurchaseBtnLine2(string text)
    {
        SetPurchaseBtnLine2(PurchaseButton, text);
    }

    public void SetPurchaseBtnLine2(UIButtonX purchaseButton, string text)
    {
        Transform Btn = purchaseButton.transform.Find("L_PurchaseButtonLabel_2");
        Btn.GetComponent<UILabel>().text = text;
    }

    public void SetTimerValue(DateTime remainTime)
    {
        // The timer is armed for any value, but the time objects are shown only when remainTime
        // has positive ticks.
        VerifyPurchaseTimer = true;
        PurchaseTimerValue = remainTime;


        if (remainTime.Ticks > 0)
        {
            base.transform.Find("InfoBG/TimeBG").gameObject.SetActive(true);
            base.transform.Find("InfoBG/TimeLabel").gameObject.SetActive(true);
        }
            
    }

    /// <summary>
    /// Returns empty for zero or negative spans; otherwise it formats total hours, minutes and
    /// seconds, leaving out leading units that are zero.
    /// </summary>
    string GetTimeString(TimeSpan timeSpan)
    {
        if (timeSpan.TotalSeconds <= 0)
        {
            return string.Empty;
        }

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Here minute holds total hours including days, seconds holds minutes, and mils holds
        // seconds. 1 day 2 h 3 min 4 s gives "26:03:04", 5 min 7 s gives "05:07", and 9 s gives
        // "09". A span under one second still gives "00", not empty.
        int minute = timeSpan.Days * 24 + timeSpan.Hours;
        int seconds = timeSpan.Minutes;
        int mils = timeSpan.Seconds;

        if (minute > 0)
        {
            sb.AppendFormat("{0:00}:{1:00}:{2:00}", minute, seconds, mils);
        }
        else if (seconds > 0)
        {
            sb.AppendFormat("{0:00}:{1:00}", seconds, mils);
        }
        else if (seconds <= 0)
        {
            sb.AppendFormat("{0:00}", mils);
        }
        return sb.ToString();
    }

    /// <summary>
    /// All three helpers run every frame; each does nothing unless its controller is registered and
    /// the timer is armed.
    /// </summary>
    void Update()
    {
        UpdateNormalGacha();
        UpdateClubGacha();
        UpdateCharacterGacha();
    }
}
