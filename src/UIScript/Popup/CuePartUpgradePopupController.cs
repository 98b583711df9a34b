/*
 * Lets the player level up one of four stat parts of a cue. It shows the selected part's current
 * and next stat, gold price and required materials, and animates each level gained. Selecting a
 * part sets CurrentPartIndex, redraws through UpdatePartInfo and shows the first required
 * material. The level-up buttons must pass IsLvlUpPossible, then send a single or auto enhance
 * request and show a loading screen. The reply comes through UpgradePartData to OnLvlUpSuccess.
 * LvlUpLoop then raises the cached level one step at a time, repeating after 0.18 second waits
 * until it reaches the level the server returned.
 */
using UnityEngine;
using System.Collections;
using LordeTec;

public class CuePartUpgradePopupController : PopupController
{
    private CuePartUpgradePopupVP VP;
    private CuePartUpgradePopupModel Data;
    /// <summary>
    /// One WaitForSeconds instance is created once and reused by every step of the level-up
    /// animation.
    /// </summary>
    private WaitForSeconds lvlUpLoopTime = new WaitForSeconds(0.18f);

    /// <summary>
    /// Index of the part shown in the stat panel and used by the level-up requests.
    /// </summary>
    private int CurrentPartIndex;
    /// <summary>
    /// Stat table rows for the shown part: the current level's row and the one above it, or at max
    /// level the row below and the current one.
    /// </summary>
    private BS_BASE_STATS currStatTable, nextStatTable;
    /// <summary>
    /// Part type and final level taken from the last successful enhance reply; the animation steps
    /// toward actualNewLvl.
    /// </summary>
    private int statType, actualNewLvl;
    /// <summary>
    /// Per-part flags from CueUtils, recomputed by CuePartLvlUpCheck; they must exist before
    /// UpdatePartInfo or IsLvlUpPossible index them.
    /// </summary>
    private bool[] statLvlUpPossible;
    /// <summary>
    /// True from an auto level-up request until the animation ends or a reply arrives with a
    /// nonzero result. While true, it blocks hiding, part selection and new requests.
    /// </summary>
    private bool autoLvlUpAnimationActive;
    /// <summary>
    /// The part's level before the request; LvlUpLoop pre-increments it to produce each displayed
    /// step.
    /// </summary>
    private int oldLvl;

    public CuePartUpgradePopupController(CuePartUpgradePopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenCuePartUpgradePopup += this.ShowView;
        // Enhance replies of type rs_cue_advstat_enhance arrive through this event.
        ReferenceManager.UpgradePartData += this.OnLvlUpSuccess;

        this.VP = popupVP;

        foreach (UIButtonX btn in VP.PartUpgradeButtons())
        {
            // All part buttons share one handler, which finds the clicked button through
            // UIButton.current.
            btn.Clicked += this.OnClickPartUpgradeButtons;
        }
        foreach (UIButtonX btn in VP.RequiredPartButtons())
        {
            btn.Clicked += this.OnClickUpgradeMaterials;
        }
        VP.LvlUpButton.Clicked += this.OnClickLvlUpButton;
        VP.AutoLvlUpButton.Clicked += this.OnClickAutoLvlUp;
        VP.GetPartButton.Clicked += this.OnClickGetPartButton;
        Data = UIModelManager.CuePartUpgradePopupModel;
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenCuePartUpgradePopup -= this.ShowView;
        ReferenceManager.UpgradePartData -= this.OnLvlUpSuccess;
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        // While an auto animation runs, hiding is ignored, so the popup stays open until the
        // animation finishes.
        if(autoLvlUpAnimationActive) return;
        base.HideView();
    }

    protected override void InitData()
    {
        base.InitData();

        // Hides any upgrade effect left over from an earlier run before redrawing.
        VP.UpgradeAnimation.SetActive(false);
        // The flags must be computed before the part selection below, because UpdatePartInfo reads
        // statLvlUpPossible.
        this.CuePartLvlUpCheck();

        // The handler reads UIButton.current, so the button of the stored part index is made
        // current to simulate a click and is then cleared. For example, a ClickedPartIndex of 2
        // reselects the third part.
        UIButton.current = VP.PartUpgradeButtons()[Data.ClickedPartIndex];
        OnClickPartUpgradeButtons();
        UIButton.current = null;
    }

    private void OnClickPartUpgradeButtons()
    {
        if (autoLvlUpAnimationActive) return;

        // The caller must have set UIButton.current; a button that is not a UIButtonX fails this
        // cast. If the button matches no part button, CurrentPartIndex keeps its previous value
        // but the panel still redraws.
        UIButtonX btn = (UIButtonX)UIButton.current;

        for (int i = 0, length = VP.PartUpgradeButtons().Length; i < length; i++)
        {
            if (btn != VP.PartUpgradeButtons()[i]) continue;

            // Moves the highlight sideways under the chosen button, keeping its y and z.
            Vector3 lowerLightPos = VP.SelectedUpgradeButtonHighlight.localPosition;
            lowerLightPos.x = btn.transform.localPosition.x;
            VP.SelectedUpgradeButtonHighlight.localPosition = lowerLightPos;

            VP.StatsNameLabel.text = UIDefine.CueStatName[i] + " :";
            CurrentPartIndex = i;
            // Saved in the model so that the next InitData reopens the popup on the same part.
            Data.ClickedPartIndex = i;
            break;
        }
        UpdatePartInfo();

        // Simulates a click on the first material slot so the material detail panel shows it;
        // UpdatePartInfo has just written that slot's ID if its material id is nonzero.
        UIButton.current = VP.RequiredPartButtons()[0];        // 부품1
        this.OnClickUpgradeMaterials();
        UIButton.current = null;
    }

    private void OnClickUpgradeMaterials()
    {
        UIButtonX btn = (UIButtonX)UIButton.current;
        // btn.ID holds the material index that UpdatePartInfo wrote onto the slot.
        BS_MATERIAL materialInfo = TableUtil.materialTable((int)btn.ID);
        VP.PartBG.spriteName = GeneralUtils.ItemGradeSprite(materialInfo.Grade);
        VP.PartSprite.spriteName = materialInfo.Icon_Name;
        VP.PartCount.text = InventoryModel.MaterialCount(materialInfo.index).ToString();
        VP.PartName.text = Localization.Get(materialInfo.Material_Name.ToString());
    }

    private void UpdatePartInfo()
    {
        // Skips the redraw while the popup is inactive, so replies and animation steps do not
        // touch hidden views.
        if (!IsActive) return;
        
        CueData cueData = Data.CurrentCueData;

        // Below max level, the current and next rows are shown. At max there is no next row, so
        // the previous and current rows are used instead. For example, level 3 of max 10 reads
        // rows 3 and 4, and level 10 reads rows 9 and 10.
        if (cueData.CurrStatLvs[CurrentPartIndex] < cueData.MaxLvl)
        {
            currStatTable = TableUtil.StatsTables[CurrentPartIndex][TableUtil.CueTable(cueData).Stat_ID[CurrentPartIndex]][cueData.CurrStatLvs[CurrentPartIndex]];
            nextStatTable = TableUtil.StatsTables[CurrentPartIndex][TableUtil.CueTable(cueData).Stat_ID[CurrentPartIndex]][cueData.CurrStatLvs[CurrentPartIndex] + 1];

            VP.LvlUpPossible.SetActive(true);
            VP.MaxLvl.SetActive(false);
        }
        else
        {
            currStatTable = TableUtil.StatsTables[CurrentPartIndex][TableUtil.CueTable(cueData).Stat_ID[CurrentPartIndex]][cueData.CurrStatLvs[CurrentPartIndex] - 1];
            nextStatTable = TableUtil.StatsTables[CurrentPartIndex][TableUtil.CueTable(cueData).Stat_ID[CurrentPartIndex]][cueData.CurrStatLvs[CurrentPartIndex]];
            
            VP.LvlUpPossible.SetActive(false);
            VP.MaxLvl.SetActive(true);
        }

        VP.CuePartLvlLabel.text = cueData.CurrStatLvs[CurrentPartIndex].ToString();
        // Always shows the current level plus one, even at max level.
        VP.UpgradedLvlLabel.text = (cueData.CurrStatLvs[CurrentPartIndex] + 1).ToString();

        // The current value is base plus extra; the preview is base plus the next row's Param,
        // with the extra part left out.
        VP.CurrStatsLabel.text = (cueData.CurrBaseStats[CurrentPartIndex] + cueData.CurrExtraStats[CurrentPartIndex]).ToString();
        VP.UpgradedStatsLabel.text = ((cueData.CurrBaseStats[CurrentPartIndex] + nextStatTable.Param)).ToString();

        // Bars fill by 0.0025 per point, so 400 points fill a bar completely; for example, base
        // 120 with extra 40 gives 0.3 and 0.4.
        VP.Rate.fillAmount = cueData.CurrBaseStats[CurrentPartIndex] * 0.0025f;
        VP.ExtraRate.fillAmount = (cueData.CurrBaseStats[CurrentPartIndex] + cueData.CurrExtraStats[CurrentPartIndex]) * 0.0025f;
        VP.RateLabel.text = cueData.CurrBaseStats[CurrentPartIndex].ToString();
        VP.ExtraRateLabel.text = "+" + cueData.CurrExtraStats[CurrentPartIndex].ToString();

        // The price comes from the current-level row, the same row IsLvlUpPossible compares
        // against the player's coins.
        VP.LvlUpPriceLabel.text = currStatTable.Gold.ToString();

        for (int i = 0; i < currStatTable.RequiredMaterials_ID.Length; i++)
        {
            int materialIndex = currStatTable.RequiredMaterials_ID[i];
            // A material id of 0 marks an unused slot, and that slot's child object is hidden.
            if (materialIndex == 0)
            {
                VP.RequiredPartsTransform.GetChild(i).gameObject.SetActive(false);
                continue;
            }

            VP.RequiredPartsTransform.GetChild(i).gameObject.SetActive(true);
            BS_MATERIAL materialInfo = TableUtil.materialTable(materialIndex);

            // The count reads as "have/need", green when the inventory holds at least the required
            // amount and red otherwise; for example, 5/3 is green and 2/3 is red.
            if (InventoryModel.MaterialCount(materialIndex) >= currStatTable.RequiredMaterials_Count[i])
            {
                VP.RequiredPartsCountLabels()[i].text = UIDefine.GoodGreen + InventoryModel.MaterialCount(materialIndex) + UIDefine.FinishColor + "/" + currStatTable.RequiredMaterials_Count[i];
            }
            else
            {
                VP.RequiredPartsCountLabels()[i].text = UIDefine.BadRed + InventoryModel.MaterialCount(materialIndex) + UIDefine.FinishColor + "/" + currStatTable.RequiredMaterials_Count[i];
            }
            VP.RequiredPartsSprites()[i].spriteName = materialInfo.Icon_Name;
            // Storing the id on the button lets OnClickUpgradeMaterials look up the material when
            // the slot is tapped.
            VP.RequiredPartButtons()[i].ID = materialIndex;
        }

        if (statLvlUpPossible[CurrentPartIndex])
        {
            VP.Upgradable.SetActive(true);
        }
        else
        {
            VP.Upgradable.SetActive(false);
        }
    }

    private void OnClickLvlUpButton()
    {
        if (!IsLvlUpPossible()) return;

        // Remembers the starting level so that LvlUpLoop can count up from it once the reply
        // arrives.
        oldLvl = Data.CurrentCueData.CurrStatLvs[CurrentPartIndex];
        NetworkSession.Instant.On_rq_cue_advstat_enhance(Data.CurrentCueData.Serial, CurrentPartIndex);
        PopupManager.Instant.AddLoadingScreen(false);
    }

    private void OnLvlUpSuccess(rs_cue_advstat_enhance data)
    {
        // Replies that arrive while the popup is inactive are dropped without changing any state.
        if (!IsActive) return;

        // A nonzero result only clears the auto flag; the loading screen is not hidden on this
        // path.
        if (data.result != 0)
        {
            autoLvlUpAnimationActive = false;
            return;
        }

        PopupManager.Instant.HideLoadingScreen();

        // The animation is driven by the part type and level in the reply, not by
        // CurrentPartIndex.
        statType = data.cueAdvStatType;
        actualNewLvl = data.cueAdvStatLevel;

        LvlUpLoop();
    }

    private void LvlUpLoop()
    {
        // Each step raises the cached level by one and recomputes the extra stats. For example,
        // oldLvl 3 with actualNewLvl 6 gives steps 4, 5 and 6, and step 6 ends the loop.
        Data.CurrentCueData.CurrStatLvs[statType] = ++oldLvl;
        Data.CurrentCueData.CurrExtraStats = CueUtils.GetCurrentExtraStats(Data.CurrentCueData);
        JukeBox.Instant.Play(UIDefine.SFX_CuePartLvlUp, false);
        UpgradeAnimation();
        CuePartLvlUpCheck();
        UpdatePartInfo();

        // Further steps run in a coroutine hosted on NetData after the 0.18 second wait. Once the
        // target is reached, the auto flag clears, the end sound plays and any running tutorial is
        // ended.
        if (Data.CurrentCueData.CurrStatLvs[statType] < actualNewLvl)
        {
            NetData.Instant.StartCoroutiner(LvlUpAnimation());
        }
        else
        {
            autoLvlUpAnimationActive = false;
            JukeBox.Instant.Play(UIDefine.SFX_CuePartLvlUpEnd, false);

            if (TutorialManager.IsTutorialMode) TutorialManager.Instant.CustomTutorialEnd();
        }
    }

    private IEnumerator LvlUpAnimation()
    {
        yield return lvlUpLoopTime;
        LvlUpLoop();
    }

    private void UpgradeAnimation()
    {
        if (!IsActive) return;

        // The label shows the part's new extra stat minus the Param of the row one level below its
        // new level. The row is looked up with CurrentPartIndex, while the label uses statType.
        BS_BASE_STATS beforeStat = TableUtil.StatsTables[CurrentPartIndex][TableUtil.CueTable(Data.CurrentCueData).Stat_ID[CurrentPartIndex]][Data.CurrentCueData.CurrStatLvs[CurrentPartIndex] - 1];
        VP.UpgradeAnimation.SetActive(true);
        Vector3 animeLight = VP.UpgradeAnimationTransform.localPosition;
        // Moves the effect to the x position of the enhanced part's button.
        animeLight.x = VP.PartUpgradeButtons()[statType].transform.localPosition.x;
        VP.UpgradeAnimationTransform.localPosition = animeLight;

        VP.UpgradeAmountLabel.text = UIDefine.CueStatName[statType] + " +" + (Data.CurrentCueData.CurrExtraStats[statType] - beforeStat.Param);

        VP.UpgradeFX.SetActive(true);
        // Stopping before playing restarts the effect from its first frame when steps follow each
        // other quickly.
        VP.UpgradeFXAnimation.Stop();
        VP.UpgradeFXAnimation.Play();

        // The label fades from 1 to 0 and rises 45 units over 0.3 seconds, both tweens starting
        // after a 0.2 second delay.
        TweenUtils.Set(VP.UpgradeAnimationAlpha, 1.0f, 0.0f, 0.3f, UITweener.Method.Linear);
        VP.UpgradeAnimationAlpha.delay = 0.2f;

        Vector3 to = Vector3.zero;
        to.y = 45.0f;
        TweenUtils.Set(VP.UpgradeAnimationPostion, Vector3.zero, to, 0.3f, UITweener.Method.Linear);
        VP.UpgradeAnimationPostion.delay = 0.2f;
    }

    private void CuePartLvlUpCheck()
    {
        CueData nowCueData = Data.CurrentCueData;
        // Recomputed from the current cue data, so the flags and labels follow each animation
        // step.
        statLvlUpPossible = CueUtils.CueStatIndividualLvlUpCheck(nowCueData);

        for (int i = 0; i < statLvlUpPossible.Length; i++)
        {
            if (statLvlUpPossible[i])
            {
                // Upgradable parts show a localized text in place of their level; the others show
                // "Lv. " and the level, such as "Lv. 4".
                VP.PartUpgradeLvls()[i].text = Localization.Get("22000059");
                VP.UpgradableSprites()[i].gameObject.SetActive(true);
            }
            else
            {
                VP.PartUpgradeLvls()[i].text = "Lv. " + nowCueData.CurrStatLvs[i];
                VP.UpgradableSprites()[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnClickGetPartButton()
    {
        HideView();

        MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.ShopMenu;
        MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "CueUpgradeMenu";
        // Always returns to the normal cue upgrade menu through the shop, with the PartShop
        // switch, then closes two UI entries.
        MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.PartShop;
        MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
        MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
    }

    private void OnClickAutoLvlUp()
    {
        if (!IsLvlUpPossible()) return;

        // Set before sending, so further clicks, part switches and hiding stay blocked until the
        // reply is handled.
        autoLvlUpAnimationActive = true;
        oldLvl = Data.CurrentCueData.CurrStatLvs[CurrentPartIndex];
        NetworkSession.Instant.On_rq_cue_advstat_enhance_auto(Data.CurrentCueData.Serial, CurrentPartIndex);
        PopupManager.Instant.AddLoadingScreen(false);
    }

    private bool IsLvlUpPossible()
    {
        // Checks run in order, and the first failure shows its toast and returns false. The order
        // is: auto run active, temporary cue, too few coins (skipped in tutorial), part level
        // already at cue level, then missing materials.
        if (autoLvlUpAnimationActive) return false;

        if (!Data.CurrentCueData.Permanent)
        {
            PopupManager.Instant.AddToastMsg(null, UIDefine.TemporaryCueUpgradeBan);
            return false;
        }

        // Compares the current row's gold with the player's coins; UpdatePartInfo must already
        // have set currStatTable.
        if (!TutorialManager.IsTutorialMode && currStatTable.Gold > NetData.Instant.AccountProfile.money.Coin)
        {
            LogFile.Write("돈이 없는데 큐 부품 레벨업 시도");
            PopupManager.Instant.AddToastMsg(null, Localization.Get("10400001"));
            ReferenceManager.ShowCoinShopPopup();
            return false;
        }

        if (Data.CurrentCueData.CurrStatLvs[CurrentPartIndex] >= Data.CurrentCueData.CurrLvl)
        {
            LogFile.Write("큐 부품 레벨이 큐 레벨과 동일한데 큐 부품 레벨업 시도");
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000087"));
            return false;
        }

        if (!statLvlUpPossible[CurrentPartIndex])
        {
            LogFile.Write("재료가 부족한데 큐 부품 레벨업 시도");
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22000086"));
            return false;
        }

        return true;
    }
}
