/*
 * Runs the arena special shop screen, where the player buys gacha boxes with cash, crystals or a
 * held coupon material and then watches the box open and its rewards appear. Show asks the server
 * for prices, and Net_rs_item_discount_rate fills the price arrays and labels and swaps the buy
 * buttons for a coupon counter when coupons are held. A click stores the box type, payment type
 * and shop index in fields, checks the balance and opens a confirm popup whose callback sends the
 * purchase. Net_rs_reward_item_list reads those same fields to pick the open animation and the
 * analytics event. When the animation ends, ArenaShopObtainAll reveals the rewards one popup at a
 * time, and each popup calls it back.
 */
using System;
using System.Collections;
using UnityEngine;
using LordeTec;

public class ArenaShopMenuVP : ComponentMenuVP
{
    // ------------------- ENUM ------------------------
    private enum PurchaseBoxType
    {
        /// <summary>
        /// The numeric value equals the number after the underscore in a box panel's parent name,
        /// so "Gacha_3" parses to goldBox. The same number forms the suffix of the keys in
        /// OnClick_PurchaseProduct, and that number minus one indexes g_ArenaBoxAnis.
        /// </summary>
        None = 0,
        blueBox = 1,
        silverBox = 2,
        goldBox = 3,
        mythBox = 4
    }
    private enum PurchaseType
    {
        /// <summary>
        /// Payment kind of the pending purchase. Only OnClick_PurchaseByCoupon sets Coupon, and
        /// that path has no balance check.
        /// </summary>
        None = 0,
        Cash = 1,
        Crystal = 2,
        Coupon = 3
    }
    private enum CashIdx
    {
        /// <summary>
        /// Shop product indices for the three cash boxes, matched against protocol.shopIndex.
        /// OnClick_PurchaseProduct repeats the same numbers as literals, so both places must change
        /// together.
        /// </summary>
        cash_1 = 100401,
        cash_2 = 100402,
        cash_3 = 100403
    }
    private enum CrystalIdx
    {
        /// <summary>
        /// Crystal counterparts of the cash boxes; suffixes 1 to 3 feed GoodGacha, RareGacha and
        /// LegendGacha in that order, matching the cash entries.
        /// </summary>
        crystal_1 = 100411,
        crystal_2 = 100412,
        crystal_3 = 100413
    }
    private enum OtherIdx
    {        
        /// <summary>
        /// Myth box products. 100431 is also the index sent for a myth coupon purchase.
        /// </summary>
        mythCash = 100431,
        mythCrystal = 100441
    }
    // ------------------- INSPECTOR FIELD ------------------------

    [Header("ArenaShop Box Open Animation")]
    public GameObject g_BoxOpenAnimation;
    /// <summary>
    /// One animation object per box kind, indexed by box type minus one.
    /// </summary>
    public GameObject[] g_ArenaBoxAnis = new GameObject[3];

    [Header("Common UI & Background")]
    public UILabel ArenaShopTitle;
    public GameObject ArenaBackground;
    [Header("Special Shop Gacha Group")]
    public Transform MythologyGacha;
    public Transform LegendGacha;
    public Transform RareGacha;
    public Transform GoodGacha;
    [Header("Gacha Notice")]
    public Transform MyPlusGachaNotice;

    // -------------------HIDDEN INSPECTOR FIELD ------------------------
    [HideInInspector]
    public bool runningAnimation = false;

    // -------------------PRIVATE FIELD ------------------------
    private float boxOpenAniTime = 3.2f;
    /// <summary>
    /// Set by the last click and kept until the next one. Net_rs_reward_item_list reads both fields
    /// after the server answers, to choose the animation, the box name and the analytics event.
    /// </summary>
    private PurchaseType purchaseType = PurchaseType.None;
    private PurchaseBoxType purchaseBoxType = PurchaseBoxType.None;


    /// <summary>
    /// Final prices per box, where index 0 to 2 matches suffix 1 to 3. They stay zero until
    /// Net_rs_item_discount_rate stores either the discounted cost or the full cost.
    /// </summary>
    private int[] cashPrice = new int[3];
    private int[] crystalPrice = new int[3];
    /// <summary>
    /// Index 0 holds the myth cash price and index 1 the myth crystal price.
    /// </summary>
    private int[] otherPrice = new int[2];
    /// <summary>
    /// Product index chosen by the last click. RQ_Pucahse_Product reads it when the confirm popup
    /// is accepted.
    /// </summary>
    private int shop_idx = 0;
    /// <summary>
    /// Cursor into purchase_items for the reward reveal chain, reset to zero for each new reward
    /// list.
    /// </summary>
    private int purchase_item_cnt = 0;
    private rs_reward_item_list purchase_items;

    // Plus Event
    [Header("Plus Event")]
    public Transform MythGachaPlusEvent;
    public Transform LegendGachaPlusEvent;

    //=============== ITEM_OPEN
    private System.Collections.Generic.List<int> RuneItemIndex = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Parallel to RuneItemIndex: entry k is the amount of the material at RuneItemIndex[k].
    /// </summary>
    private System.Collections.Generic.List<int> RuneObtainNum = new System.Collections.Generic.List<int>();

    // Special Percent
    [Header("Special Percent")]
    public GameObject SpecialPercent;

    // -------------------MONOBEHAIVE FIELD ------------------------
    public override void Show()
    {
        base.Show();


        ArenaShopTitle.text = UIDefine.ArenaShop;
        // Hides any leftover open animation before the prices arrive.
        g_BoxOpenAnimation.SetActive(false);
        // The loading screen stays up until Net_rs_item_discount_rate answers this request and
        // hides it.
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);
        NetworkSession.Instant.On_rq_item_discount_rate();

        // The event and non-event branches each set the position and text of both legend notices,
        // so switching the event on or off never leaves a notice from the other layout.
        if (PAM.Instant.isEnableSpecailshopLegendEvent())
        {
            LegendGacha.Find("Notice/boxNotice_1").localPosition = new Vector3(Convert.ToSingle(31), Convert.ToSingle(-116)); // 전설
            LegendGacha.Find("Notice/boxNotice_2").localPosition = new Vector3(Convert.ToSingle(35), Convert.ToSingle(-116)); // 합성조각

            LegendGacha.Find("Notice/boxNotice_1").GetComponent<UILabel>().text = Localization.Get("22030533");
            LegendGacha.Find("Notice/boxNotice_2").GetComponent<UILabel>().text = Localization.Get("22030534");
        }
        else
        {
            LegendGacha.Find("Notice/boxNotice_1").localPosition = new Vector3(Convert.ToSingle(50), Convert.ToSingle(-116)); //전설
            LegendGacha.Find("Notice/boxNotice_2").localPosition = new Vector3(Convert.ToSingle(54), Convert.ToSingle(-116)); //합성조각
            
            LegendGacha.Find("Notice/boxNotice_1").GetComponent<UILabel>().text = Localization.Get("22030512");
            LegendGacha.Find("Notice/boxNotice_2").GetComponent<UILabel>().text = Localization.Get("22030535");
        }


        // Each plus-event badge shows only while OnePlusOneEventList holds its id: 13 for the myth
        // panel and 12 for the legend panel.
        MythGachaPlusEvent.gameObject.SetActive(NetData.Instant.OnePlusOneEventList.Contains(13));
        LegendGachaPlusEvent.gameObject.SetActive(NetData.Instant.OnePlusOneEventList.Contains(12));

        //+등급 공지사항
        MyPlusGachaNotice.gameObject.SetActive(PAM.Instant.isEnableMythPlusGrade());

        // Special Percent
        SpecialPercent.SetActive(PAM.Instant.isEnableTableInfo() && !string.IsNullOrEmpty(PAM.Instant.GetSpecialShopURL()));

    }

    public override void Hide()
    {
        base.Hide();

    }

    protected override void InitData()
    {
        base.InitData();
    }

    // -------------------CALL FUNCTION ------------------------

    public void OnClick_ArenaShopInfo()
    {
        ReferenceManager.ShowArenaShopInfoPopup();
    }
    /// <summary>
    /// Writes the library menu and a return name to BackButtonManager first, then hides both the
    /// shop and its info popup.
    /// </summary>
    public void OnClick_ShowLibrary()
    {
        BackButtonManager.Instant.PreviousMenu = UIControllerManager.Instant.LibraryMenu;
        BackButtonManager.Instant.ReturnMenuName = "ArenaShopToLibrary";

        ReferenceManager.HideArenaShop();
        ReferenceManager.HideArenaShopInfo();
    }
    public void OnClick_PurchaseProduct(Transform target)
    {
        // The box number is the part of the parent's name between the first and second underscore;
        // parent "Gacha_2" gives "2". A name with no underscore throws IndexOutOfRangeException,
        // and a non-numeric part makes int.Parse throw FormatException.
        var purchaseBoxStr = target.parent.name.Split('_')[1];
        float purchasePrice = 0;

        // Only "cash" and "crystal" set the payment type. Any other name keeps the previous value,
        // and the key switch below then reaches default and returns.
        switch (target.name)
        {
            case "cash":
                purchaseType = PurchaseType.Cash;
                break;
            case "crystal":
                purchaseType = PurchaseType.Crystal;
                break;
        }

        // The box type is written before the myth check, so a refused myth click still changes
        // purchaseBoxType.
        purchaseBoxType = (PurchaseBoxType)int.Parse(purchaseBoxStr);

        // While the myth box is disabled, myth clicks show a toast and stop here.
        if (purchaseBoxType == PurchaseBoxType.mythBox && !PAM.Instant.isEnableMythBox())
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22104003"));
            return;
        }

        // 상자종류에 맞는 값 설정
        switch (target.name + "_" + (int)purchaseBoxType)
        {
            // The key joins the button name and the box number. For example, "crystal_2" selects
            // product 100412 and price crystalPrice[1]. Any unknown pair returns without a popup.
            case "cash_1":
                shop_idx = 100401;
                purchasePrice = cashPrice[0];
                break;
            case "cash_2":
                shop_idx = 100402;
                purchasePrice = cashPrice[1];
                break;
            case "cash_3":
                shop_idx = 100403;
                purchasePrice = cashPrice[2];
                break;

            // ------------------
            case "crystal_1":
                shop_idx = 100411;
                purchasePrice = crystalPrice[0];
                break;
            case "crystal_2":
                shop_idx = 100412;
                purchasePrice = crystalPrice[1];
                break;
            case "crystal_3":
                shop_idx = 100413;
                purchasePrice = crystalPrice[2];
                break;

            // ------------------
            case "cash_4": // 신화상자
                // Myth box prices come from otherPrice rather than from the three-slot arrays.
                shop_idx = 100431;
                purchasePrice = otherPrice[0];
                break;
            case "crystal_4": // 신화상자
                shop_idx = 100441;
                purchasePrice = otherPrice[1];
                break;


            default:
                return;
        }

        // 가진돈보다 비싸면 Toast후 캐시상점 Open
        switch (purchaseType)
        {
            // A balance below the price shows a toast and opens the matching top-up shop instead
            // of the confirm popup. With a price of 100, a balance of 80 is refused and a balance
            // of 100 proceeds.
            case PurchaseType.Cash:
                if (NetData.Instant.AccountProfile.money.Cash < purchasePrice)
                {
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000151"));
                    ReferenceManager.ShowCashShopPopup();
                    return;
                }
                break;
            case PurchaseType.Crystal:
                if (NetData.Instant.AccountProfile.money.Crystal < purchasePrice)
                {
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000382"));
                    ReferenceManager.ShowCrystalShopPopup();
                    return;
                }
                break;
            default:
                break;
        }
        // 구매 팝업 Open
        switch (purchaseType)
        {
            // The message shows the price, and RQ_Pucahse_Product is passed as the accept
            // callback, so nothing is sent until the player confirms.
            case PurchaseType.Cash:
                PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22000152"), purchasePrice), Localization.Get("22000208"), false, RQ_Pucahse_Product);
                break;
            case PurchaseType.Crystal:
                PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22030527"), purchasePrice), Localization.Get("22000208"), false, RQ_Pucahse_Product);
                break;
            default:
                break;
        }


    }
    /// <summary>
    /// Coupon purchases skip the price and balance checks. The button's own name picks the box:
    /// "MythologyGacha_4" uses material 2430 and "Gacha_3" uses material 2420, and the message
    /// names that material. Any other name only leaves purchaseType set to Coupon.
    /// </summary>
    public void OnClick_PurchaseByCoupon(Transform target)
    {
        purchaseType = PurchaseType.Coupon;

        switch (target.name)
        {
            case "MythologyGacha_4":
                string materialNameMyth = Localization.Get(TableUtil.materialTable(2430).Material_Name.ToString());
                shop_idx = 100431;
                purchaseBoxType = PurchaseBoxType.mythBox;
                PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22030536"), materialNameMyth), Localization.Get("22000208"), false, RQ_Pucahse_Product);

                break;
            case "Gacha_3":
                string materialNameGold = Localization.Get(TableUtil.materialTable(2420).Material_Name.ToString());
                // The gold coupon shares product index 100403 with the cash gold box.
                shop_idx = 100403;
                purchaseBoxType = PurchaseBoxType.goldBox;
                PopupMenu.Instant.OpenPurchaseConfirmPopup(string.Format(Localization.Get("22030536"), materialNameGold), Localization.Get("22000208"), false, RQ_Pucahse_Product);
                break;
            default:
                break;
        }
    }
    public void OnClick_ShowSpecialShopPercent()
    {
        // Opens the URL whose presence Show checks before it shows the SpecialPercent button.
        Application.OpenURL(PAM.Instant.GetSpecialShopURL());
    }

    private void RQ_Pucahse_Product()
    {
        // Reads shop_idx at accept time, so the last click before acceptance decides which product
        // is sent.
        var productData = ShopProducts.Instant.GetData(shop_idx);
        productData.SendPurchasePacket();
    }
    public void Net_rs_reward_item_list(rs_reward_item_list protocol)
    {
        // Rewards that arrive while the menu is inactive are dropped, with no animation, reveal or
        // analytics.
        if (!IsActive)
            return;

        // The reward list, cursor and rune lists are reset before the animation starts, because
        // ArenaShopObtainAll reads them when the animation finishes.
        purchase_items = protocol;
        purchase_item_cnt = 0;
        RuneItemIndex.Clear();
        RuneObtainNum.Clear();

        // Animation and sound run as two parallel coroutines; only the animation coroutine starts
        // the reward reveal.
        StartCoroutine(ArenaBoxOpenAnimation((int)purchaseBoxType));
        StartCoroutine(ArenaBoxOpenSound());

        // Coupon counts can change after a purchase, so the buttons are refreshed here as in
        // Net_rs_item_discount_rate. Holding material 2420 replaces the legend panel's cash and
        // crystal buttons with a coupon counter, and holding 2430 does the same for the myth
        // panel.
        if (InventoryModel.MyMaterialsIndex.ContainsKey(2420))
        {
            LegendGacha.Find("cash").gameObject.SetActive(false);
            LegendGacha.Find("crystal").gameObject.SetActive(false);
            LegendGacha.Find("haveCoupon").gameObject.SetActive(true);
            LegendGacha.Find("haveCoupon/Amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22090005"), InventoryModel.MyMaterialsIndex[2420].Count);
        }
        else
        {
            LegendGacha.Find("cash").gameObject.SetActive(true);
            LegendGacha.Find("crystal").gameObject.SetActive(true);
            LegendGacha.Find("haveCoupon").gameObject.SetActive(false);
        }


        if (InventoryModel.MyMaterialsIndex.ContainsKey(2430))
        {
            MythologyGacha.Find("cash").gameObject.SetActive(false);
            MythologyGacha.Find("crystal").gameObject.SetActive(false);
            MythologyGacha.Find("haveCoupon").gameObject.SetActive(true);
            MythologyGacha.Find("haveCoupon/Amount").GetComponent<UILabel>().text =string.Format(Localization.Get("22090005"), InventoryModel.MyMaterialsIndex[2430].Count);
        }
        else
        {
            MythologyGacha.Find("cash").gameObject.SetActive(true);
            MythologyGacha.Find("crystal").gameObject.SetActive(true);
            MythologyGacha.Find("haveCoupon").gameObject.SetActive(false);
        }

        // Each event goes to both Flurry and Firebase with the same event name, the box name and a
        // label that joins the pay-state value and the payment value with an underscore. Only the
        // myth box logs coupon purchases; every other box and payment pair without a case falls to
        // default and sends nothing.
        switch (purchaseBoxType)
        {
            case PurchaseBoxType.mythBox:

                switch (purchaseType)
                {
                    case PurchaseType.Coupon:

                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Myth.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.coupon));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Myth.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.coupon));
                        break;
                    case PurchaseType.Cash:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Myth.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Myth.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        break;
                    case PurchaseType.Crystal:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Myth.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Myth.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        break;
                    default:
                        break;
                }
                break;
            case PurchaseBoxType.goldBox:
                switch (purchaseType)
                {
                    case PurchaseType.Cash:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Gold.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Gold.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        break;
                    case PurchaseType.Crystal:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Gold.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Gold.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        break;
                    default:
                        break;
                }
                break;
            case PurchaseBoxType.silverBox:
                switch (purchaseType)
                {
                    case PurchaseType.Cash:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Silver.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Silver.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        break;
                    case PurchaseType.Crystal:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Silver.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Silver.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        break;
                    default:
                        break;
                }
                break;
            case PurchaseBoxType.blueBox:
                switch (purchaseType)
                {
                    case PurchaseType.Cash:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Blue.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Blue.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.cash));
                        break;
                    case PurchaseType.Crystal:
                        FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Blue.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop_Blue.ToString(), string.Format("{0}_{1}", NetData.Instant.isPayUser ? LOBBY.Shop.pay : LOBBY.Shop.nopay, LOBBY.Shop.crystal));
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles the price answer to the request sent in Show.
    /// </summary>
    public void Net_rs_item_discount_rate(rs_item_discount_rate protocol)
    {
        if (!IsActive)
            return;

        // Hides the loading screen that Show opened.
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        // Entries are matched by position: shopIndex[i], discountRate[i], cost[i] and
        // discountCost[i] describe one product. Indices not listed in the cases are skipped.
        for (int i = 0; i < protocol.shopIndex.Count; i++)
        {
            switch (protocol.shopIndex[i])
            {
                // -------------- 크리스탈&캐시 전체 할인 적용 되는 부분
                case (int)CrystalIdx.crystal_1:
                    SettingGachaBoxInfo(GoodGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Crystal);
                    // The stored price follows the same rule as the label. With rate 20, cost 100
                    // and discountCost 80, the label shows 80 and crystalPrice[0] becomes 80; with
                    // rate 0, both use 100.
                    crystalPrice[0] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;
                case (int)CrystalIdx.crystal_2:
                    SettingGachaBoxInfo(RareGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Crystal);
                    crystalPrice[1] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;
                case (int)CrystalIdx.crystal_3:
                    SettingGachaBoxInfo(LegendGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Crystal);
                    crystalPrice[2] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;

                // Each panel receives both a cash entry and a crystal entry, so its shared isSale
                // badge reflects whichever entry for that panel comes last in the list.
                case (int)CashIdx.cash_1:
                    SettingGachaBoxInfo(GoodGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Cash);
                    cashPrice[0] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;
                case (int)CashIdx.cash_2:
                    SettingGachaBoxInfo(RareGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Cash);
                    cashPrice[1] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;
                case (int)CashIdx.cash_3:
                    SettingGachaBoxInfo(LegendGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Cash);
                    cashPrice[2] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;

                // -------------- 신화상자
                case (int)OtherIdx.mythCash:
                    SettingGachaBoxInfo(MythologyGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Cash);
                    otherPrice[0] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;
                case (int)OtherIdx.mythCrystal:
                    SettingGachaBoxInfo(MythologyGacha, protocol.discountRate[i], protocol.cost[i], protocol.discountCost[i], PurchaseType.Crystal);
                    otherPrice[1] = protocol.discountRate[i] > 0 ? protocol.discountCost[i] : protocol.cost[i];
                    break;

            }
        }

        // Runs after the loop, so the price labels are written even when the buttons are then
        // hidden for coupon holders.
        if (InventoryModel.MyMaterialsIndex.ContainsKey(2420))
        {
            LegendGacha.Find("cash").gameObject.SetActive(false);
            LegendGacha.Find("crystal").gameObject.SetActive(false);
            LegendGacha.Find("haveCoupon").gameObject.SetActive(true);
            LegendGacha.Find("haveCoupon/Amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22090005"), InventoryModel.MyMaterialsIndex[2420].Count);
        }
        else
        {
            LegendGacha.Find("cash").gameObject.SetActive(true);
            LegendGacha.Find("crystal").gameObject.SetActive(true);
            LegendGacha.Find("haveCoupon").gameObject.SetActive(false);
        }
        if (InventoryModel.MyMaterialsIndex.ContainsKey(2430))
        {
            MythologyGacha.Find("cash").gameObject.SetActive(false);
            MythologyGacha.Find("crystal").gameObject.SetActive(false);
            MythologyGacha.Find("haveCoupon").gameObject.SetActive(true);
            MythologyGacha.Find("haveCoupon/Amount").GetComponent<UILabel>().text = string.Format(Localization.Get("22090005"), InventoryModel.MyMaterialsIndex[2430].Count);
        }
        else
        {
            MythologyGacha.Find("cash").gameObject.SetActive(true);
            MythologyGacha.Find("crystal").gameObject.SetActive(true);
            MythologyGacha.Find("haveCoupon").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A salePer above zero shows the sale badge and uses salePrice; zero or below hides the badge
    /// and uses orgPrice. The chosen price goes into the cash or crystal label, and any other type
    /// writes no label.
    /// </summary>
    private void SettingGachaBoxInfo(Transform target, int salePer, int orgPrice, int salePrice, PurchaseType priceType)
    {
        int calPrice = 0;

        if (salePer > 0)
        {
            target.FindChild("isSale").gameObject.SetActive(true);
            // The badge text is the percent inserted into the localized format string.
            target.FindChild("isSale/salePer").GetComponent<UILabel>().text = string.Format(Localization.Get("22030509"), salePer);
            calPrice = salePrice;
        }
        else
        {
            target.FindChild("isSale").gameObject.SetActive(false);
            calPrice = orgPrice;
        }

        switch (priceType)
        {
            case PurchaseType.Crystal:
                target.FindChild("crystal/priceNum").GetComponent<UILabel>().text = calPrice.ToString();
                break;
            case PurchaseType.Cash:
                target.FindChild("cash/priceNum").GetComponent<UILabel>().text = calPrice.ToString();
                break;
            default:
                break;
        }
    }                

    /// <summary>
    /// Num arrives as the box type 1 to 4. runningAnimation stays true from here until the wait
    /// ends.
    /// </summary>
    private IEnumerator ArenaBoxOpenAnimation(int Num)
    {
        // Converts the 1-based box type to an array index; for example, goldBox 3 becomes index 2.
        Num = Num - 1;
        runningAnimation = true;
        if ((Num == 0) || (Num > 3))
            yield return null;

        // Every box animation is turned off first, so only the chosen one plays.
        for (int i = 0; i < g_ArenaBoxAnis.Length; i++)
        {
            g_ArenaBoxAnis[i].SetActive(false);
        }
        g_BoxOpenAnimation.SetActive(true);
        g_ArenaBoxAnis[Num].SetActive(true);
        // After boxOpenAniTime, which is 3.2 seconds, the flag is cleared, the animation hidden
        // and the reward chain started.
        yield return new WaitForSeconds(boxOpenAniTime);
        runningAnimation = false;
        g_BoxOpenAnimation.SetActive(false);

        ArenaShopObtainAll();
    }
    /// <summary>
    /// Plays cues at about 0.1, 0.8 and 2.02 seconds after the start, which is inside the
    /// 3.2-second animation.
    /// </summary>
    private IEnumerator ArenaBoxOpenSound()
    {
        yield return new WaitForSeconds(0.1f);
        JukeBox.Instant.Play("POOL_GACHA_ENTER");
        yield return new WaitForSeconds(0.7f);
        JukeBox.Instant.Play("POOL_GACHA_SHAKE");
        yield return new WaitForSeconds(1.22f);
        JukeBox.Instant.Play("POOL_CUE_LEVELUP_END");
    }


    /// <summary>
    /// Each call shows one reward popup and passes itself as that popup's callback, so closing a
    /// popup reveals the next entry. purchase_item_cnt is the cursor, and the chain ends once the
    /// cursor reaches the list length.
    /// </summary>
    private void ArenaShopObtainAll()
    {
        if (purchase_item_cnt >= purchase_items.itemType.Count)
            return;

        string boxName;

        // Box title for the popups; an unknown type falls back to the blue box text.
        switch (purchaseBoxType)
        {
            case PurchaseBoxType.blueBox:
                boxName = Localization.Get("22030506");
                break;
            case PurchaseBoxType.silverBox:
                boxName = Localization.Get("22030507");
                break;
            case PurchaseBoxType.goldBox:
                boxName = Localization.Get("22030508");
                break;
            case PurchaseBoxType.mythBox:
                boxName = Localization.Get("22090003");
                break;
            default:
                boxName = Localization.Get("22030506");
                break;
        }

        switch (purchase_items.itemType[purchase_item_cnt])
        {
            case (int)ObtainType.Cue:
                int CueIndex = purchase_items.itemIndex[purchase_item_cnt];
                // Cue rewards use the gacha cue popup, which is given this method as its callback.
                ReferenceManager.ReceivedGachaCue(CueModel.CreateShopCueData(CueIndex, 3), ArenaShopObtainAll);
                break;
            case (int)ObtainType.UserInfo:
                // Among UserInfo rewards, only the cash and crystal subtypes get a popup here.
                switch (purchase_items.itemIndex[purchase_item_cnt])
                {
                    case (int)ObtainUserInfoType.Cash:
                        ReferenceManager.ShowObtainArenaShop((int)ObtainType.UserInfo, purchase_items.itemIndex[purchase_item_cnt], boxName, purchase_items.itemAmount[purchase_item_cnt], ArenaShopObtainAll);
                        break;
                    case (int)ObtainUserInfoType.Crystal:
                        ReferenceManager.ShowObtainArenaShop((int)ObtainUserInfoType.Crystal, purchase_items.itemIndex[purchase_item_cnt], boxName, purchase_items.itemAmount[purchase_item_cnt], ArenaShopObtainAll);
                        break;
                }
                break;
            case (int)ObtainType.Material:

                // Type-500 materials are grouped. FindObtainRuneList puts every type-500 entry of
                // the whole list into one popup and advances the cursor by their count, and the
                // return below skips the single-step increment.
                if (TableUtil.materialTable(purchase_items.itemIndex[purchase_item_cnt]).Material_Type == 500)
                {
                    BS_MATERIAL data = TableUtil.materialTable(purchase_items.itemIndex[purchase_item_cnt]);
                    FindObtainRuneList();

                    // Once the cursor has reached the list length, the popup gets no callback and
                    // the chain ends. For example, with three entries where the last two are type
                    // 500, the cursor jumps from 1 to 3 and this popup is the last one.
                    if(purchase_item_cnt != purchase_items.itemType.Count)
                        ReferenceManager.ShowObtainArenaShop(boxName, RuneItemIndex, RuneObtainNum, ArenaShopObtainAll);
                    else
                        ReferenceManager.ShowObtainArenaShop(boxName, RuneItemIndex, RuneObtainNum, null);

                    return;
                }

                // Any other material gets one popup per entry.
                ReferenceManager.ShowObtainArenaShop(purchase_items.itemType[purchase_item_cnt], purchase_items.itemIndex[purchase_item_cnt], boxName, purchase_items.itemAmount[purchase_item_cnt], ArenaShopObtainAll);
                break;
        }

        // Moves the cursor past the entry just shown, for every case that did not return early.
        purchase_item_cnt++;
    }

    /// <summary>
    /// Scans the whole reward list rather than starting at the cursor, and adds each type-500
    /// material and its amount to the parallel rune lists. Entries whose table lookup returns null
    /// are skipped.
    /// </summary>
    private void FindObtainRuneList()
    {
        BS_MATERIAL indexData;

        for (int i = 0; i < purchase_items.itemIndex.Count; i++)
        {
            indexData = TableUtil.materialTable(purchase_items.itemIndex[i]);

            if (indexData != null && indexData.Material_Type == 500)
            {
                RuneItemIndex.Add(purchase_items.itemIndex[i]);
                RuneObtainNum.Add(purchase_items.itemAmount[i]);
                purchase_item_cnt++;
            }
        }
    }
}
