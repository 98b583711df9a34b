/*
 * Previews what disassembling the current cue returns and sends the disassemble request. ShowView
 * takes the cue from the upgrade menu model and stops if disassembly is not possible. It then
 * fills disassembledMaterials and crystalCount through DisassembleMaterials before calling
 * base.ShowView. InitData reads that dictionary, so the calculation must run first. The
 * disassemble button sends the request with the cue serial, and the CueDeconstructData reply
 * closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CueDisassemblePopupController : PopupController
{
    private CueDisassemblePopupVP VP;
    private UpgradeMenuModel upgradeMenu;

    private LordeTec.CueData currentCueData;
    private int crystalCount;

    /// <summary>
    /// Maps material id to the count returned; rebuilt on each ShowView.
    /// </summary>
    Dictionary<int, int> disassembledMaterials = new Dictionary<int, int>();

    public CueDisassemblePopupController(CueDisassemblePopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenCueDisassemblePopup += ShowView;
        ReferenceManager.CueDeconstructData += DisassembledCue;
        VP = popupVP;
        VP.InfoButton.Clicked += ReferenceManager.ShowCueInfoPopup;
        VP.DisassembleButton.Clicked += OnClickDisassembleCue;
        upgradeMenu = UIModelManager.UpgradeMenu;

        // The bonus object shows only when the event percent is above zero. The label is formatted
        // with that percent either way.
        bool on = LordeTec.PAM.Instant.GetCueDisassembleEventPercent() > 0;
        VP.RateBonusGO.SetActive(on);
        VP.RateBonusLabel.text = string.Format(Localization.Get("22000411"), LordeTec.PAM.Instant.GetCueDisassembleEventPercent());
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenCueDisassemblePopup -= ShowView;
        ReferenceManager.CueDeconstructData -= DisassembledCue;
        
        base.Unsubscribe();
    }

    public override void ShowView()
    {
        currentCueData = upgradeMenu.CurrentCueData;
        // Returns before any calculation and before base.ShowView, so the popup does not open for
        // such a cue.
        if (!LordeTec.CueUtils.IsCueDisassemblePossible(currentCueData)) return;
        
        DisassembleMaterials();
        VP.DisassemblePrice.text = UIDefine.DisassembleCost.ToString();
        base.ShowView();
    }

    /// <summary>
    /// Any reply closes the popup; the response data is not read here.
    /// </summary>
    private void DisassembledCue(rs_cue_deconstruct data)
    {
        HideView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void InitData()
    {
        base.InitData();

        VP.CueDisassembleVP.Set(currentCueData);
        ShowDisassembledMaterials();
    }

    private void DisassembleMaterials()
    {
        disassembledMaterials.Clear();
        crystalCount = 0;

        int cueExp = 0;
        // Sums the level table entries from 1 up to CurrLvl - 1; at CurrLvl 3 that is entries 1
        // and 2. At level 1 the sum stays 0.
        if (currentCueData.CurrLvl > 1)
        {
            for (int i = 1; i < currentCueData.CurrLvl; i++)
            {
                cueExp += LordeTec.TableUtil.CueLvlExp[LordeTec.TableUtil.CueTable(currentCueData).LvlUp_ID][i];
            }
        }
        // The total experience is scaled by the return rate and floored once, before it is split
        // into cards.
        cueExp = Mathf.FloorToInt(cueExp * UIDefine.DisassembleReturnRate);
                
        // Half the experience is turned into whole units of material index 1. The rest becomes
        // whole units of material index 0 by integer division. Example: cueExp 1000 with Param1
        // values 100 and 30 gives gold = 5 and expcard = (1000 - 500) / 30 = 16.
        int gold = (int)(cueExp * 0.5f / LordeTec.TableUtil.materialTable(UIDefine.CueUpgradeMaterialIndex[1]).Param1);
        int expcard = ((cueExp - gold * LordeTec.TableUtil.materialTable(UIDefine.CueUpgradeMaterialIndex[1]).Param1)
            / LordeTec.TableUtil.materialTable(UIDefine.CueUpgradeMaterialIndex[0]).Param1);

        // A flat grade bonus is added only when the table has an entry for Grade - 1; otherwise
        // the count is left unchanged.
        expcard = (UIDefine.DisassembleSmallCard.Length <= currentCueData.Grade - 1) ? expcard : expcard + UIDefine.DisassembleSmallCard[currentCueData.Grade - 1];
        gold = (UIDefine.DisassembleMidCard.Length <= currentCueData.Grade - 1) ? gold : gold + UIDefine.DisassembleMidCard[currentCueData.Grade - 1];

        disassembledMaterials.Add(UIDefine.CueUpgradeMaterialIndex[1], gold);
        disassembledMaterials.Add(UIDefine.CueUpgradeMaterialIndex[0], expcard);

        Dictionary<int, int> materials = new Dictionary<int, int>();
        // For each of the four stats, the materials needed for every level from 1 up to the
        // current level minus 1 are summed by material id.
        for (int n = 0; n < 4; ++n)
        {
            if (currentCueData.CurrStatLvs[n] <= 1)
                continue;

            for (int k = 1; k < currentCueData.CurrStatLvs[n]; ++k)
            {
                int[] mats = LordeTec.TableUtil.StatsTables[n][LordeTec.TableUtil.CueTable(currentCueData).Stat_ID[n]][k].RequiredMaterials_ID;
                int[] nums = LordeTec.TableUtil.StatsTables[n][LordeTec.TableUtil.CueTable(currentCueData).Stat_ID[n]][k].RequiredMaterials_Count;
                
                for (int i = 0; i < mats.Length; ++i)
                {
                    if (materials.ContainsKey(mats[i]))
                        materials[mats[i]] += nums[i];
                    else
                        materials.Add(mats[i], nums[i]);
                }
            }
        }
        // The return rate is applied to each material's summed total, not per level. For example,
        // at rate 0.5 a total of 7 returns 3. Ids already present from the experience split are
        // added to.
        foreach (int key in materials.Keys)
        {
            if (disassembledMaterials.ContainsKey(key))
                disassembledMaterials[key] += Mathf.FloorToInt(materials[key] * UIDefine.DisassembleReturnRate);
            else            
                disassembledMaterials.Add(key, Mathf.FloorToInt(materials[key] * UIDefine.DisassembleReturnRate));
        }

        // Crystals are not scaled by the return rate. They are the evolution crystal plus the
        // level crystal and each stat's crystal at the current levels.
        LordeTec.BS_CUETABLE cueTable = LordeTec.TableUtil.CueTable(currentCueData);
        crystalCount = LordeTec.TableUtil.EvolutionTable(currentCueData).Crystal
            + LordeTec.TableUtil.CueLvlCrystal[cueTable.LvlUp_ID][currentCueData.CurrLvl]
            + LordeTec.TableUtil.StatsPower[cueTable.Power_ID][currentCueData.CurrStatLvs[0]].Crystal
            + LordeTec.TableUtil.StatsAim[cueTable.Aim_ID][currentCueData.CurrStatLvs[1]].Crystal
            + LordeTec.TableUtil.StatsSpin[cueTable.Spin_ID][currentCueData.CurrStatLvs[2]].Crystal
            + LordeTec.TableUtil.StatsTime[cueTable.Time_ID][currentCueData.CurrStatLvs[3]].Crystal;

        VP.CrystalAmount.text = "x" + crystalCount;
    }

    /// <summary>
    /// Fills slots from 0 with the entries whose count is above zero, in dictionary enumeration
    /// order, and hides the slots left over. There are 15 slots in the view.
    /// </summary>
    private void ShowDisassembledMaterials()
    {
        int i = 0;
        foreach (int key in disassembledMaterials.Keys)
        {
            int count = disassembledMaterials[key];
            if (count > 0)
            {
                LordeTec.BS_MATERIAL material = LordeTec.TableUtil.materialTable(key);
                VP.DisassembledPartsBGSprites()[i].gameObject.SetActive(true);
                VP.DisassembledPartsSprites()[i].spriteName = material.Icon_Name;
                VP.DisassembledPartsCountLabels()[i].text = "x" + count;
                VP.DisassembledPartsBGSprites()[i].spriteName = GeneralUtils.ItemGradeSprite(material.Grade);

                ++i;
            }
        }

        for (int j = i; j < VP.DisassembledPartsBGSprites().Length; ++j)
        {
            VP.DisassembledPartsBGSprites()[j].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The button is disabled for a while and a loading screen is added; DisassembledCue handles
    /// the reply.
    /// </summary>
    void OnClickDisassembleCue()
    {
        UIButtonX.current.TempDisable();
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen(false);
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_cue_deconstruct(currentCueData.Serial);
    }
}
