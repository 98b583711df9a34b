/*
 * Shows a selected material part with its selection count and a remove button carrying the
 * material serial. isSet tracks whether the slot is in use, and the slot hides itself once the
 * count reaches zero.
 */
using LordeTec;

public class PartImageButtonVP : ViewPresentation
{
    public bool isSet;

    public UISprite PartSprite;
    public UILabel PartCountLabel;
    public UIButtonX RemoveButton;

    private int materialCount;

    public void Set(MaterialData materialData)
    {
        Show();

        PartSprite.spriteName = TableUtil.materialTable(materialData.Index).Icon_Name;
        materialCount = materialData.SelectionCount;
        PartCountLabel.text = materialCount.ToString();
        RemoveButton.ID = materialData.Serial;

        isSet = true;

        // A count of zero or less hides the slot right after it was shown, which also clears
        // isSet.
        if (materialCount <= 0)
        {
            Hide();
        }
    }

    public void RemoveParts()
    {
        materialCount--;
        PartCountLabel.text = materialCount.ToString();

        if (materialCount <= 0)
        {
            Hide();
        }
    }

    /// <summary>
    /// Clearing isSet here keeps it false whenever the slot is hidden, whether by Set, RemoveParts
    /// or a caller.
    /// </summary>
    public override void Hide()
    {
        isSet = false;

        base.Hide();
    }
}
