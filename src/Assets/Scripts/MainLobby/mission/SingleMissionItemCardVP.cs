/*
 * Shows one reward entry on a single-mission card. Each Set method first picks which optional
 * visuals are visible for its reward kind, then fills the grade background, the name and, where
 * shown, the count. Materials and money use the part sprite with a count, cue pieces use the cue
 * texture with the piece overlay and a count, and a whole cue shows only its texture and name.
 * Every Set method toggles all four optional visuals, so calling a different one on the same card
 * fully switches its look.
 */
using LordeTec;
using UnityEngine;

public class SingleMissionItemCardVP : MonoBehaviour
{
    //################ Variable ################//

    [Header("Content")]
    public UISprite BGSprite;
    public UISprite PartSprite;
    public GameObject CuePieceSprite;
    public UILabel CountLabel;
    public UILabel NameLabel;
    public UITexture CueTexture;

    //############### Variable END #############//

    public void SetMaterial(int index, int amount)
    {
        PartSprite.gameObject.SetActive(true);
        CountLabel.gameObject.SetActive(true);
        CuePieceSprite.SetActive(false);
        CueTexture.gameObject.SetActive(false);

        // The material row's grade picks the background, and its name field is used as a
        // localization key.
        BS_MATERIAL mat = TableUtil.materialTable(index);
        PartSprite.spriteName = mat.Icon_Name;
        // The count is prefixed with "x", so an amount of 5 shows "x5".
        CountLabel.text = "x" + amount;
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(mat.Grade);
        NameLabel.text = Localization.Get (mat.Material_Name.ToString());
    }

    public void SetCuePiece(int index, int amount)
    {
        PartSprite.gameObject.SetActive(false);
        CountLabel.gameObject.SetActive(true);
        CuePieceSprite.SetActive(true);
        CueTexture.gameObject.SetActive(true);

        CuePieceData cuePiece = CueModel.CreateSingleMissionPieces(index, amount);
        CountLabel.text = "x" + amount;
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(cuePiece.Grade);
        NameLabel.text = cuePiece.Name;
        CueTexture.mainTexture = cuePiece.Image;
    }

    public void SetCue(int index, int grade)
    {
        PartSprite.gameObject.SetActive(false);
        CountLabel.gameObject.SetActive(false);
        CuePieceSprite.gameObject.SetActive(false);
        CueTexture.gameObject.SetActive(true);

        CueData cue = CueModel.CreateShopCueData(index, grade);
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(cue.Grade);
        NameLabel.text = cue.Name;
        CueTexture.mainTexture = cue.Image;
    }

    public void SetMoney(int index, int amount)
    {
        PartSprite.gameObject.SetActive(true);
        CountLabel.gameObject.SetActive(true);
        CuePieceSprite.SetActive(false);
        CueTexture.gameObject.SetActive(false);

        PartSprite.spriteName = GeneralUtils.SingleMissionMoneySprite(index);
        CountLabel.text = "x" + amount;
        // Money always uses the grade-3 background, whatever its index.
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(3);
        NameLabel.text = GeneralUtils.SingleMissionMoneyName(index);
    }
}
