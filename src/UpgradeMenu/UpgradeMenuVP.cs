/*
 * Holds the inspector references for the cue upgrade screen and renders a mythology cue's set
 * effect and option sockets. Several arrays of child components are built lazily from the
 * transform hierarchy on first request and then cached. Setting_MythOption stores the cue and must
 * run before OnClick_CueOptionSocket, which reads that cue's slot states. A click on a closed slot
 * records the slot number and price. The popup's OK callback, Purchase_cue_slot_open, uses both to
 * check crystals and send the open request.
 */
using UnityEngine;
using LordeTec;

public class UpgradeMenuVP : ViewPresentation
{
    public GameObject Upgrade;
    public TweenPosition UpgradeAnimation;

    [Header("Buttons")]
    public UIButtonX AutoFillButton;
    public UIButtonX SellButton;
    public UIButtonX DefaultSellButton;
    public UIButtonX GradeButton;
    public UIButtonX DefaultGradeButton;
    public UIButtonX UpgradePowerButton;
    public UIButtonX UpgradeSpinButton;
    public UIButtonX UpgradeAimButton;
    public UIButtonX UpgradeTimeButton;
    public GameObject LvlUpPossible;
    public GameObject UpgradePossible;
    public UIButtonX CueInfoButton;
    [Header("Cue Option Group")]
    public UIGrid CueOptionGrid;
    public UIButtonX LegendaryButton;
    public UIButtonX ArenaButton;
    public UIButtonX ArenaLegendaryButton;
    [Header("Labels")]
    public UILabel CueTopLvl;
    public UILabel CueBottomLvl;
    public UILabel CueExp;
    public UILabel UpgradeCost;
    public UILabel PowerLvl;
    public UILabel SpinLvl;
    public UILabel AimLvl;
    public UILabel TimeLvl;
    [Header("Others")]
    public CueUpgradeDataVP CueUpgradeDataVP;
    private UIButtonX[] upgradeButtons;
    /// <summary>
    /// The array is built on the first call and cached. Its order is power, aim, spin, time, which
    /// differs from the field order, so index 1 is the aim button.
    /// </summary>
    public UIButtonX[] UpgradeButtons()
    {
        if (upgradeButtons != null) return upgradeButtons;
        upgradeButtons = new UIButtonX[] { UpgradePowerButton, UpgradeAimButton, UpgradeSpinButton, UpgradeTimeButton};
        return upgradeButtons;
    }
    public GameObject NormalUpgrade;
    public GameObject FullUpgrade;
    [Header("NormalUpgrade")]
    public UISlider ExpBar;
    public UISprite ExpBarSprite;
    public UIButtonX LevelUpButton;
    public Transform PartUpgradeButtonsTransform;
    private PartImageButtonVP[] partImageButtons;
    public PartImageButtonVP[] PartImageButtons()
    {
        if (partImageButtons != null) return partImageButtons;
        partImageButtons = new PartImageButtonVP[3];
        for (int i = 0; i < 3; i++)
        {
            // Each part button is the first child of one of the first three children, so the
            // transform needs at least three children, each with a child.
            partImageButtons[i] = PartUpgradeButtonsTransform.GetChild(i).GetChild(0).GetComponent<PartImageButtonVP>();
        }
        return partImageButtons;
    }
    public GameObject LvlUpReady;
    public UISlider LvlUpReadyBar;
    public UILabel LvlUpReadyLvlLabel;
    [Header("FullUpgrade")]
    public GameObject NotMaxLvl;
    public GameObject MaxLvl;
    public GameObject Transcend;
    public UILabel UpgradeInfoLabel;
    public GameObject UpgradeMaterial;
    public UIButtonX CueUpgradeButton;
    public Transform CueUpgradeButtonsTransform;
    private UITexture[] cueUpgradeMaterialCues;
    public UITexture[] CueUpgradeMaterialCues()
    {
        if (cueUpgradeMaterialCues != null) return cueUpgradeMaterialCues;
        // The size comes from childCount at the first call. Because of the cache, children added
        // later are not picked up.
        int children = CueUpgradeButtonsTransform.childCount;
        cueUpgradeMaterialCues = new UITexture[children];
        for (int i = 0; i < children; i++)
        {
            // Each slot holds its material texture at child index 1, while CueImageButtons takes
            // the image button at index 0 of the same children.
            cueUpgradeMaterialCues[i] = CueUpgradeButtonsTransform.GetChild(i).GetChild(1).GetComponent<UITexture>();
        }
        return cueUpgradeMaterialCues;
    }
    private CueImageButtonVP[] cueImageButtons;
    public CueImageButtonVP[] CueImageButtons()
    {
        if (cueImageButtons != null) return cueImageButtons;
        cueImageButtons = new CueImageButtonVP[3];
        for (int i = 0; i < 3; i++)
        {
            cueImageButtons[i] = CueUpgradeButtonsTransform.GetChild(i).GetChild(0).GetComponent<CueImageButtonVP>();
        }
        return cueImageButtons;
    }
    public Transform CurrGrade;
    public Transform UpgradeGrade;
    public Transform MaterialGrade;
    public UITexture MaterialImage;
    public UILabel MaterialNameCountLabel;
    public UILabel GradeTextLabel;
    public Transform[] OptionSocket = new Transform[3];
    [Header("Mythology Cue Options")]
    public Transform MythOption;
    public Transform SetEffect;
    public UISprite SetEffectType;
    public UILabel SetEffectNotice_1;
    public UILabel SetEffectPercent;
    public UILabel SetEffectNotice_2;
    /// <summary>
    /// These are the shop table indexes whose payment cost is the crystal price for opening slots 1
    /// and 2. Slot 0 has no price lookup.
    /// </summary>
    int SLOT_1_SHOPINDEX = 112001;
    int SLOT_2_SHOPINDEX = 112002;
    /// <summary>
    /// The price is stored at click time and checked later by the confirm callback.
    /// </summary>
    private int currSlotOpenPrice;
    public Transform CueOptionSocket;
    [Header("Cue Detail")]
    public UIGrid CueDetailGrid;
    public Transform ArenaDetail_1;
    public Transform LegendDetail_1;
    public Transform LegendDetail_2;
    [Header("Transcendence")]
    public UIButtonX TranscendButton;
    [Header("Level Up Animation")]
    public GameObject FXLevelUp;
    public Transform FXLevelUpParent;
    public GameObject LineFX;
    public Animation LineFXAnimation;
    public TweenSlider ExpAnimation;
    public Transform CueSpec;
    private GameObject[] textAnimations;
    [HideInInspector] public TweenAlpha[] TextAnimationAlphas;
    [HideInInspector] public TweenPosition[] TextAnimationPositions;
    [HideInInspector] public UILabel[] TextAnimationAmountLabels;
    public GameObject[] TextAnimations()
    {
        // The first call also fills the three public tween and label arrays, so they stay null
        // until this method has run. Each array holds four entries, one per CueSpec child.
        if (textAnimations != null) return textAnimations;
        textAnimations = new GameObject[4];
        TextAnimationAlphas = new TweenAlpha[4];
        TextAnimationPositions = new TweenPosition[4];
        TextAnimationAmountLabels = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            textAnimations[i] = CueSpec.GetChild(i).FindChild("TextAnimation").gameObject;
            TextAnimationAlphas[i] = textAnimations[i].GetComponent<TweenAlpha>();
            TextAnimationPositions[i] = textAnimations[i].GetComponent<TweenPosition>();
            TextAnimationAmountLabels[i] = CueSpec.GetChild(i).FindChild("TextAnimation").GetChild(0).GetComponent<UILabel>();
        }
        return textAnimations;
    }
    private CueData cueData;
    /// <summary>
    /// The slot number stays -1 until a socket is clicked, which lets Purchase_cue_slot_open ignore
    /// an early call.
    /// </summary>
    private int slotNum = -1;

    public void Setting_MythOption(CueData data)
    {
        this.cueData = data;

        // cueData is assigned before this check, so on a length mismatch later clicks still read
        // the new cue while the sockets keep their old visuals.
        if (OptionSocket.Length != cueData.CardmodeSlot.Length) {
            LogFile.Write("Setting_MythOption Not Match Slot Lenth!!!");
            return;
        }

        BS_CUETABLE cueTable = TableUtil.CueTable(data);
        BS_SETEFFECT setEffect = TableUtil.SetEffect(cueTable.Set_Effect);

        // Types 30, 40 and 50 pick their own sprites. Type 20 and any other value fall to gold.
        switch (setEffect.Effect_type) {
            case 20:
            default:
                SetEffectType.spriteName = "gold"; 
                break;
            case 30:
                SetEffectType.spriteName = "rubi";
                break;
            case 40:
                SetEffectType.spriteName = "crystal";
                break;
            case 50:
                SetEffectType.spriteName = "silverTrophy";
                break;
        }
        SetEffectNotice_1.text = Localization.Get(setEffect.desc_Num.ToString());  
        // Param1 is scaled by 100/1000 with integer math: 250 gives 25000/1000 = 25, shown as
        // "25%", and 255 also gives 25.
        SetEffectNotice_2.text = string.Format("{0}%", 100 * setEffect.Param1 / 1000);

        for (int i = 0; i < cueData.CardmodeSlot.Length; i++) {
            // Disable shows for BLOCK, Lock shows for CLOSE, and UnLock shows for any value at or
            // above OPEND.
            OptionSocket[i].FindChild("Disable").gameObject.SetActive(cueData.CardmodeSlot[i] == (int)CueSlotState.BLOCK);
            OptionSocket[i].FindChild("Lock").gameObject.SetActive(cueData.CardmodeSlot[i]  == (int)CueSlotState.CLOSE);
            OptionSocket[i].FindChild("UnLock").gameObject.SetActive(cueData.CardmodeSlot[i] >= (int)CueSlotState.OPEND);

            // An open slot's value is used directly as a material index, both for the inventory
            // lookup and for the material table.
            if (cueData.CardmodeSlot[i] >= (int)CueSlotState.OPEND)
            {
                // The icon and grade frame show only when the inventory holds at least one of that
                // material. Otherwise both are hidden even though the slot is open.
                if (InventoryModel.MyMaterialsIndex.ContainsKey(cueData.CardmodeSlot[i]) &&
                    InventoryModel.MyMaterialsIndex[cueData.CardmodeSlot[i]].Count > 0) {

                    OptionSocket[i].FindChild("UnLock/ItemImage").gameObject.SetActive(true);
                    OptionSocket[i].FindChild("UnLock/ItemGradeImage").gameObject.SetActive(true);
                    BS_MATERIAL materialTable = TableUtil.materialTable(cueData.CardmodeSlot[i]);

                    OptionSocket[i].FindChild("UnLock/ItemImage").GetComponent<UISprite>().spriteName = materialTable.Icon_Name;
                    OptionSocket[i].FindChild("UnLock/ItemGradeImage").GetComponent<UISprite>().spriteName = GeneralUtils.OptionItemBorderSetting(materialTable.Grade);
                }
                else {
                    OptionSocket[i].FindChild("UnLock/ItemImage").gameObject.SetActive(false);
                    OptionSocket[i].FindChild("UnLock/ItemGradeImage").gameObject.SetActive(false);
                }
            }

            // Only closed slots 1 and 2 get a price written. A closed slot 0 keeps whatever its
            // label already shows.
            if (cueData.CardmodeSlot[i] == (int)CueSlotState.CLOSE) {
                if (i == 1) {
                    OptionSocket[i].Find("Lock/PurchaseButton/PriceLabel").GetComponent<UILabel>().text = 
                        TableUtil.shopTable(SLOT_1_SHOPINDEX).shop_PaymentCost.ToString();
                }
                if (i == 2) {
                    OptionSocket[i].Find("Lock/PurchaseButton/PriceLabel").GetComponent<UILabel>().text = 
                        TableUtil.shopTable(SLOT_2_SHOPINDEX).shop_PaymentCost.ToString();
                }
            }
        }
    }

    public void OnClick_CueOptionSocket(Transform target)
    {
        // The slot number is the text after the first underscore in the clicked object's name, so
        // "Socket_2" gives 2. Parsing throws if that part is missing or not numeric. The value is
        // stored before the state check, so even a click on a blocked slot replaces slotNum.
        slotNum = int.Parse(target.name.Split('_')[1]);

        switch ((CueSlotState)cueData.CardmodeSlot[slotNum]) {
            case CueSlotState.BLOCK: {
                return;
            }
            // A closed slot 0 does nothing. Slots 1 and 2 store their price and open an OK/Cancel
            // box whose OK runs Purchase_cue_slot_open. Other numbers only log.
            case CueSlotState.CLOSE: {
                switch(slotNum) {
                    default: {
                        Debug.Log("슬롯 번호 이상~!!!!");
                        break;
                    } 
                    case 0: { break; }
                    case 1: {
                        currSlotOpenPrice = (int)TableUtil.shopTable(SLOT_1_SHOPINDEX).shop_PaymentCost;
                        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(Purchase_cue_slot_open, null, string.Format(Localization.Get("22090017"), currSlotOpenPrice), false, true);
                        break;
                    }
                    case 2: {
                        currSlotOpenPrice = (int)TableUtil.shopTable(SLOT_2_SHOPINDEX).shop_PaymentCost;
                        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(Purchase_cue_slot_open, null, string.Format(Localization.Get("22090017"), currSlotOpenPrice), false, true);
                        break;
                    }
                }
                break;
            }
            // Any state other than BLOCK or CLOSE opens the option item popup for this cue's
            // serial and the clicked slot.
            default: {
                ReferenceManager.ShowCueOptionItemPopup((int)this.cueData.Serial, this.slotNum);
                break;
            }
        }
    }

    private void Purchase_cue_slot_open()
    {
        if (slotNum < 0) {
            return;
        }
        
        // The crystal balance is compared with the price stored at click time. A shortfall shows a
        // toast; otherwise the open request is sent for the stored cue and slot, and its result is
        // not handled here.
        if (MonoSingleton<NetData>.Instant.AccountProfile.money.Crystal < currSlotOpenPrice) {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000382"));
        }
        else {
            MonoSingleton<NetworkSession>.Instant.On_rq_cue_slot_open(cueData.Serial, slotNum);
        }
    }
}
