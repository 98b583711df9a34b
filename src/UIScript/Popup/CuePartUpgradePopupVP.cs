/*
 * Scene references for the cue part upgrade popup. The child lists are built lazily from fixed
 * transforms on first call and then cached, so the order of the hierarchy decides which slot is
 * which. Child i of PartUpgradesTransform is part i, and child i of RequiredPartsTransform is
 * material slot i.
 */
using UnityEngine;
using LordeTec;

public class CuePartUpgradePopupVP : PopupVP
{
    [Header("PartShopButton")]
    public UIButtonX GetPartButton;

    [Header("PartUpgradeButtons")]
    public Transform SelectedUpgradeButtonHighlight;
    public Transform PartUpgradesTransform;
    /// <summary>
    /// Cached arrays, null until their accessor first runs and then never rebuilt.
    /// </summary>
    private UIButtonX[] partUpgradeButtons;
    private UILabel[] partUpgradeLvls;
    private GameObject[] upgradableSprites;

    [Header("PartObtainInfo")]
    public UISprite PartBG;
    public UISprite PartSprite;
    public UILabel PartName;
    public UILabel PartCount;
    public Transform ObtainAreaTransform;
    /// <summary>
    /// ObtainAreaTypeTextures reads exactly this many children of ObtainAreaTransform.
    /// </summary>
    private const int ObtainAreaMaxCount = 3;
    private UITexture[] obtainAreaTypeTextures;
    
    [Header("UpgradeStats")]
    public GameObject Upgradable;       // 부품 레벨업 가능 판정
    public UILabel CuePartLvlLabel, UpgradedLvlLabel, StatsNameLabel, CurrStatsLabel, UpgradedStatsLabel;
    public UISprite Rate, ExtraRate;
    public UILabel RateLabel, ExtraRateLabel, LvlUpPriceLabel;
    public UIButtonX LvlUpButton;		    // 레벨업
    public UIButtonX AutoLvlUpButton;		// 자동 레벨업
    public UIButtonX FullLvlUpButton;		// 풀 레벨업
    public GameObject MaxLvl, LvlUpPossible;

    // 부품레벨 업에 필요한 재료
    public Transform RequiredPartsTransform;
    private const int RequiredPartsMaxCount = 3;
    private UIButtonX[] requiredPartButtons;
    private UISprite[] requiredPartsSprites;
    private UILabel[] requiredPartsCountLabels;

    [Header("UpgradeAnimation")]
    public GameObject UpgradeAnimation;
    public Transform UpgradeAnimationTransform;
    public TweenAlpha UpgradeAnimationAlpha;
    public TweenPosition UpgradeAnimationPostion;
    public UILabel UpgradeAmountLabel;
    public GameObject UpgradeFX;
    public Animation UpgradeFXAnimation;

    /// <summary>
    /// Takes the first four children of PartUpgradesTransform, so the transform needs at least four
    /// children or GetChild throws.
    /// </summary>
    public UIButtonX[] PartUpgradeButtons()
    {
        if (partUpgradeButtons != null) return partUpgradeButtons;

        partUpgradeButtons = new UIButtonX[4];

        for (int i = 0; i < 4; i++)
        {
            partUpgradeButtons[i] = PartUpgradesTransform.GetChild(i).GetComponent<UIButtonX>();
        }
        return partUpgradeButtons;
    }

    public UILabel[] PartUpgradeLvls()
    {
        if (partUpgradeLvls != null) return partUpgradeLvls;

        partUpgradeLvls = new UILabel[4];

        for (int i = 0; i < 4; i++)
        {
            // Each part child must have a LevelLabel child holding a UILabel.
            partUpgradeLvls[i] = PartUpgradesTransform.GetChild(i).FindChild("LevelLabel").GetComponent<UILabel>();
        }

        return partUpgradeLvls;
    }

    public GameObject[] UpgradableSprites()
    {
        if (upgradableSprites != null) return upgradableSprites;

        // Unlike the two accessors above, this one sizes by childCount rather than a fixed four,
        // so any extra children add entries.
        int partCount = PartUpgradesTransform.childCount;
        upgradableSprites = new GameObject[partCount];

        for (int i = 0; i < partCount; i++)
        {
            upgradableSprites[i] = PartUpgradesTransform.GetChild(i).FindChild("Upgradable").gameObject;
        }

        return upgradableSprites;
    }

    public UITexture[] ObtainAreaTypeTextures()
    {
        if (obtainAreaTypeTextures != null) return obtainAreaTypeTextures;

        obtainAreaTypeTextures = new UITexture[ObtainAreaMaxCount];

        for (int i = 0; i < ObtainAreaMaxCount; i++)
        {
            obtainAreaTypeTextures[i] = ObtainAreaTransform.GetChild(i).GetComponent<UITexture>();
        }

        return obtainAreaTypeTextures;
    }

    /// <summary>
    /// Each of the three slots is a button and also the parent of its PartBG sprite and
    /// PartCountLabel.
    /// </summary>
    public UIButtonX[] RequiredPartButtons()
    {
        if (requiredPartButtons != null) return requiredPartButtons;

        requiredPartButtons = new UIButtonX[RequiredPartsMaxCount];

        for (int i = 0; i < RequiredPartsMaxCount; i++)
        {
            requiredPartButtons[i] = RequiredPartsTransform.GetChild(i).GetComponent<UIButtonX>();
        }

        return requiredPartButtons;
    }

    public UISprite[] RequiredPartsSprites()
    {
        if (requiredPartsSprites != null) return requiredPartsSprites;

        requiredPartsSprites = new UISprite[RequiredPartsMaxCount];

        for (int i = 0; i < RequiredPartsMaxCount; i++)
        {
            // The material icon is drawn on the slot's PartBG child.
            requiredPartsSprites[i] = RequiredPartsTransform.GetChild(i).FindChild("PartBG").GetComponent<UISprite>();
        }

        return requiredPartsSprites;
    }

    public UILabel[] RequiredPartsCountLabels()
    {
        if (requiredPartsCountLabels != null) return requiredPartsCountLabels;

        requiredPartsCountLabels = new UILabel[RequiredPartsMaxCount];

        for (int i = 0; i < RequiredPartsMaxCount; i++)
        {
            requiredPartsCountLabels[i] = RequiredPartsTransform.GetChild(i).FindChild("PartCountLabel").GetComponent<UILabel>();
        }

        return requiredPartsCountLabels;
    }
}
