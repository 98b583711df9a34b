/*
 * Scene references for the upgrade card info popup, built lazily from ObtainAreaTransform and
 * cached. Each of its first three children is one material row, holding PartBG, PartImage,
 * PartNameLabel and PartNumberLabel children. Each row also has an ObtainAreas child whose first
 * three children are the drop area logos.
 */
using UnityEngine;
using LordeTec;

public class CueUpgradeCardInfoPopupVP : PopupVP
{
    public Transform ObtainAreaTransform;
    /// <summary>
    /// Used both as the number of material rows and as the number of logo slots per row.
    /// </summary>
    private const int ObtainAreaMaxCount = 3;

    private UISprite[] materialBG;
    private UISprite[] materialImage;
    private UILabel[] materialNameLabel;
    private UILabel[] materialNumberLabel;
    private UITexture[][] obtainAreaTypeTextures;

    public UISprite[] MaterialBG()
    {
        if (materialBG != null) return materialBG;

        materialBG = new UISprite[ObtainAreaMaxCount];

        for (int i = 0; i < ObtainAreaMaxCount; i++)
        {
            // The grade background sprite of row i comes from that row's PartBG child.
            materialBG[i] = ObtainAreaTransform.GetChild(i).FindChild("PartBG").GetComponent<UISprite>();
        }

        return materialBG;
    }

    public UISprite[] MaterialImage()
    {
        if (materialImage != null) return materialImage;

        materialImage = new UISprite[ObtainAreaMaxCount];

        for (int i = 0; i < ObtainAreaMaxCount; i++)
        {
            materialImage[i] = ObtainAreaTransform.GetChild(i).FindChild("PartImage").GetComponent<UISprite>();
        }

        return materialImage;
    }

    public UILabel[] MaterialNameLabel()
    {
        if (materialNameLabel != null) return materialNameLabel;

        materialNameLabel = new UILabel[ObtainAreaMaxCount];

        for (int i = 0; i < ObtainAreaMaxCount; i++)
        {
            materialNameLabel[i] = ObtainAreaTransform.GetChild(i).FindChild("PartNameLabel").GetComponent<UILabel>();
        }

        return materialNameLabel;
    }

    public UILabel[] MaterialNumberLabel()
    {
        if (materialNumberLabel != null) return materialNumberLabel;

        materialNumberLabel = new UILabel[ObtainAreaMaxCount];

        for (int i = 0; i < ObtainAreaMaxCount; i++)
        {
            materialNumberLabel[i] = ObtainAreaTransform.GetChild(i).FindChild("PartNumberLabel").GetComponent<UILabel>();
        }

        return materialNumberLabel;
    }

    /// <summary>
    /// A jagged 3 by 3 array in which [i][j] is logo j of row i; for example, [1][2] is the third
    /// ObtainAreas child of the second row.
    /// </summary>
    public UITexture[][] ObtainAreaTypeTextures()
    {
        if (obtainAreaTypeTextures != null) return obtainAreaTypeTextures;

        obtainAreaTypeTextures = new UITexture[ObtainAreaMaxCount][];

        for (int i = 0; i < ObtainAreaMaxCount; i++)
        {
            obtainAreaTypeTextures[i] = new UITexture[ObtainAreaMaxCount];

            for (int j = 0; j < ObtainAreaMaxCount; j++)
            {
                obtainAreaTypeTextures[i][j] = ObtainAreaTransform.GetChild(i).FindChild("ObtainAreas").GetChild(j).GetComponent<UITexture>();
            }
        }

        return obtainAreaTypeTextures;
    }
}
