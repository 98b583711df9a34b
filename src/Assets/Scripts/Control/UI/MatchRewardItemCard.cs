/*
 * Fills one reward card with a material, a cue piece or a whole cue, then shows it. Each setter
 * first switches on the widgets its kind needs and hides the rest, then reads the item's data and
 * fills them in. The grade sets the background sprite through GeneralUtils.ItemGradeSprite. Every
 * setter ends by calling PlayAnimation, so the card becomes visible only once it is filled.
 */
using UnityEngine;
using LordeTec;

public class MatchRewardItemCard : MonoBehaviour
{
    [Header("Content")]
    public UISprite BGSprite;
    public UISprite PartSprite;
    public GameObject CuePieceSprite;
    public UILabel CountLabel;
    public UITexture CueTexture;

    /// <summary>
    /// Materials show the part icon and an "x"-prefixed count, such as "x3" for amount 3; the cue
    /// image and cue-piece marker are hidden.
    /// </summary>
    public void SetMaterial(int index, int amount)
    {
        PartSprite.gameObject.SetActive(true);
        CountLabel.gameObject.SetActive(true);
        CuePieceSprite.SetActive(false);
        CueTexture.gameObject.SetActive(false);

        BS_MATERIAL materialData = TableUtil.materialTable(index);
        PartSprite.spriteName = materialData.Icon_Name;
        CountLabel.text = "x" + amount;
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(materialData.Grade);
        PlayAnimation();
    }

    /// <summary>
    /// Looks up the piece in CueModel.MyCuePiecesIndex by index, so the index must be a key there;
    /// it shows the cue image with the piece marker and a count.
    /// </summary>
    public void SetCuePiece(int index, int amount)
    {
        PartSprite.gameObject.SetActive(false);
        CountLabel.gameObject.SetActive(true);
        CuePieceSprite.SetActive(true);
        CueTexture.gameObject.SetActive(true);

        CuePieceData data = CueModel.MyCuePiecesIndex[index];
        CountLabel.text = "x" + amount;
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(data.Grade);
        CueTexture.mainTexture = data.Image;
        PlayAnimation();
    }

    /// <summary>
    /// A whole cue shows only its image; the grade argument goes into CueModel.CreateShopCueData,
    /// and the background uses the grade on the returned data.
    /// </summary>
    public void SetCue(int index, int grade)
    {
        PartSprite.gameObject.SetActive(false);
        CountLabel.gameObject.SetActive(false);
        CuePieceSprite.gameObject.SetActive(false);
        CueTexture.gameObject.SetActive(true);

        CueData data = CueModel.CreateShopCueData(index, grade);
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(data.Grade);
        CueTexture.mainTexture = data.Image;
        PlayAnimation();
    }

    /// <summary>
    /// Activating the card's own object is all this does here.
    /// </summary>
    private void PlayAnimation()
    {
        gameObject.SetActive(true);
    }
}
