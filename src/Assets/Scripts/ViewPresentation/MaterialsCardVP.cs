/*
 * Shows one owned material: its icon, its localized name colored by grade, and its count, all read
 * from the material table row for the data's Index.
 */
using UnityEngine;
using LordeTec;

public class MaterialsCardVP : MonoBehaviour
{
    public UISprite ItemImage;
    public UISprite RuneGrade;
    public UILabel NameLabel;
    public UILabel OwnAmountLabel;

    public virtual void Set(MaterialData data)
    {
        BS_MATERIAL table = TableUtil.materialTable(data.Index);
        ItemImage.spriteName = table.Icon_Name;

        // Only materials of type 500 show the grade border sprite; others hide it, so a reused
        // card does not keep an earlier border.
        if (table.Material_Type == 500)
        {
            RuneGrade.gameObject.SetActive(true);
            RuneGrade.spriteName = GeneralUtils.OptionItemBorderSetting(table.Grade);
        }
        else
        {
            RuneGrade.gameObject.SetActive(false);
        }

        // The localization key is the table's numeric Material_Name turned into a string.
        NameLabel.text = Localization.Get(table.Material_Name.ToString());
        OwnAmountLabel.text = data.Count.ToString();
        NameLabel.color = GeneralUtils.ItemGradeColor(table.Grade);
    }
}
