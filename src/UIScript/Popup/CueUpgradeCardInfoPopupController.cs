/*
 * Fills the upgrade card info popup with each cue upgrade material listed in
 * UIDefine.CueUpgradeMaterialIndex. Each row shows the material's grade background, icon and name,
 * a count of 0, and up to three logos of the rooms where it drops. Opening is tied to the
 * OpenUpgradeCardInfoPopup event, which Unsubscribe detaches.
 */
using UnityEngine;
using LordeTec;

public class CueUpgradeCardInfoPopupController : PopupController
{
    private CueUpgradeCardInfoPopupVP VP;

    public CueUpgradeCardInfoPopupController(CueUpgradeCardInfoPopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenUpgradeCardInfoPopup += this.ShowView;

        VP = popupVP;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenUpgradeCardInfoPopup -= this.ShowView;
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
        base.InitData();

        this.UpgradeCardObtainInfo();
    }

    private void UpgradeCardObtainInfo()
    {
        // Row i of the VP shows material i, and the VP builds three rows.
        for (int i = 0; i < UIDefine.CueUpgradeMaterialIndex.Length; i++)
        {
            BS_MATERIAL materialInfo = TableUtil.materialTable(UIDefine.CueUpgradeMaterialIndex[i]);
            VP.MaterialBG()[i].spriteName = GeneralUtils.ItemGradeSprite(materialInfo.Grade);
            VP.MaterialImage()[i].spriteName = materialInfo.Icon_Name;
            VP.MaterialNumberLabel()[i].text = "0";
            VP.MaterialNameLabel()[i].text = Localization.Get(materialInfo.Material_Name.ToString());

            // 큐카드 강화카드 구할수 있는곳
            int obtainAreaCount = TableUtil.DropAreasByMaterialIndex[UIDefine.CueUpgradeMaterialIndex[i]].Length;

            // Drop areas are capped at three logo slots; five areas show the first three, and one
            // area shows one and hides the other two.
            if (obtainAreaCount > 3)
            {
                obtainAreaCount = 3;
            }

            for (int j = 0; j < obtainAreaCount; j++)
            {
                VP.ObtainAreaTypeTextures()[i][j].mainTexture = RoomUtils.RoomLogoTexture(TableUtil.DropAreasByMaterialIndex[UIDefine.CueUpgradeMaterialIndex[i]][j]);
            }

            // Unused logo slots are hidden; the slots filled above are not reactivated here.
            for (int j = obtainAreaCount; j < 3; j++)
            {
                VP.ObtainAreaTypeTextures()[i][j].gameObject.SetActive(false);
            }
        }
    }
}
