/*
 * Browses the evolution grades of the current cue's family. InitData loads the family into the
 * detail model, binds six cards, picks a starting index from the cue's grade and jumps the scroll
 * there. The lower and upper buttons step currentGradeIndex within 1 to 5 and animate the scroll
 * with SpringPanel. SetIndividualCueInfo refreshes the title, info text and required evolution
 * material for that index, and hides whichever button is at its limit.
 */
using UnityEngine;

public class CueGradePopupController : PopupController
{
    private CueGradePopupVP VP;
    private CueDetailPopupModel Data;
    private UpgradeMenuModel upgradeMenu;
    static float strength = 10f;
    /// <summary>
    /// Kept in the range 1 to 5 by the buttons; movePos and SetIndividualCueInfo both derive from
    /// it.
    /// </summary>
    private int currentGradeIndex = 0;

    public CueGradePopupController(CueGradePopupVP vp) : base(vp)
    {
        ReferenceManager.OpenCueGradePopup += ShowView;
        VP = vp;

        VP.LowerGradeButton.Clicked += OnClickLowerGrade;
        VP.UpperGradeButton.Clicked += OnClickUpperGrade;

        Data = UIModelManager.CueDetailPopup;
        upgradeMenu = UIModelManager.UpgradeMenu;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenCueGradePopup -= ShowView;
        
        base.Unsubscribe();
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void InitData()
    {
        Data.SetCurrentCueData(upgradeMenu.CurrentCueData);

        int currGrade = upgradeMenu.CurrentCueData.Grade;
        // Grades above 6 count as 6, and grade 6 maps to index 1, the same index grade 5 gives.
        // Grade 3 gives 3, and grade 1 gives 5.
        currGrade = (currGrade > 6) ? 6 : currGrade;

        if (currGrade == 6)
            currentGradeIndex = 1;
        else
            currentGradeIndex = 6 - Data.CurrentCueData.Grade;
        
        // Card i shows family entry i + 1, so FamilyCueData must hold indices 1 through 6.
        for (int i = 0; i < VP.ScrollVP.CueDataVP().Length; i++)
        {
            VP.ScrollVP.CueDataVP()[i].Set(Data.FamilyCueData[i + 1]);
        }

        // The first position is set directly; only the button steps animate.
        VP.ScrollVP.ScrollView.MoveTo(movePos());
        SetIndividualCueInfo();
    }

    private void OnClickLowerGrade()
    {
        if (currentGradeIndex >= 5)
            return;

        currentGradeIndex++;
        SpringPanel.Begin(VP.ScrollVP.ScrollView.gameObject, movePos(), strength);
        SetIndividualCueInfo();
    }

    private void OnClickUpperGrade()
    {
        if (currentGradeIndex <= 1)
            return;
        
        currentGradeIndex--;
        SpringPanel.Begin(VP.ScrollVP.ScrollView.gameObject, movePos(), strength);
        SetIndividualCueInfo();
    }

    private void HideShowButton()
    {
        if (currentGradeIndex >= 5)
            VP.LowerGradeButton.gameObject.SetActive(false);
        else
            VP.LowerGradeButton.gameObject.SetActive(true);

        if (currentGradeIndex <= 1)
            VP.UpperGradeButton.gameObject.SetActive(false);
        else
            VP.UpperGradeButton.gameObject.SetActive(true);
    }


    /// <summary>
    /// 화면 설정
    /// </summary>
    private void SetIndividualCueInfo()
    {
        // Example at index 2: the title receives 5, the info receives 40, and the material is read
        // from FamilyCueData[4]'s evolution table.
        VP.EvolutionTitleLabel.text = string.Format(Localization.Get("22000095"), 6 - currentGradeIndex + 1);
        VP.InfoLabel.text = string.Format(Localization.Get("22000096"), (6 - currentGradeIndex) * 10);
        var evTable = LordeTec.TableUtil.EvolutionTable(Data.FamilyCueData[6 - currentGradeIndex]);
        var material = LordeTec.TableUtil.cueEvolutionTable(evTable.Material_ID);
        
        VP.MaterialCueImage.mainTexture = LordeTec.CueUtils.CueTextureByEvolutionTable(material, true);
        VP.MaterialCueGradeLabel.text = material.Grade + UIDefine.StarString;
        VP.MaterialCueNameCountLabel.text = Localization.Get(material.Cue_Name.ToString()) + " " + evTable.Material_Count + UIDefine.CountString;
        LordeTec.CueUtils.SetCueGrade(VP.MaterialCueGradeTransform, material.Grade);

        HideShowButton();
    }

    protected override void ResetData()
    {
        base.ResetData();
    }

    /// <summary>
    /// Each step is 567 units on x: index 1 gives -1708, and index 5 gives 560.
    /// </summary>
    Vector3 movePos()
    {
        return new Vector3(-2275.0f + 567.0f * currentGradeIndex, 0.0f, 0.0f);
    }
}
