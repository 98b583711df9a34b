/*
 * Inspector references for the disassemble popup, plus a grid of returned-part slots under
 * PartsTransform. Three accessors each build a 15-entry array on first use and cache it: the slot
 * background sprite is on the child itself, the icon on its "PartBG" child, and the count on its
 * "PartCountLabel" child. The same index in all three refers to the same slot.
 */
using UnityEngine;

public class CueDisassemblePopupVP : PopupVP
{
    /// <summary>
    /// PartsTransform needs at least this many children, each with both named children.
    /// </summary>
    private const int DisassembledPartsMaxCount = 15;

    public UIButtonX InfoButton;
    public CueDisassembleVP CueDisassembleVP;
    public UIButtonX DisassembleButton;
    public UILabel DisassemblePrice;
    public UILabel CrystalAmount;

    public GameObject RateBonusGO;
    public UILabel RateBonusLabel;
    
    [Header("Parts")]
    public Transform PartsTransform;
    private UISprite[] disassembledPartsBGSprites;
    private UISprite[] disassembledPartsSprites;
    private UILabel[] disassembledPartsCountLabels;

    public UISprite[] DisassembledPartsBGSprites()
    {
        if (disassembledPartsBGSprites != null) return disassembledPartsBGSprites;
        
        disassembledPartsBGSprites = new UISprite[DisassembledPartsMaxCount];
        for (int i = 0; i < DisassembledPartsMaxCount; ++i)
        {
            disassembledPartsBGSprites[i] = PartsTransform.GetChild(i).GetComponent<UISprite>();
        }

        return disassembledPartsBGSprites;
    }

    public UISprite[] DisassembledPartsSprites()
    {
        if (disassembledPartsSprites != null) return disassembledPartsSprites;

        disassembledPartsSprites = new UISprite[DisassembledPartsMaxCount];
        for (int i = 0; i < DisassembledPartsMaxCount; ++i)
        {
            disassembledPartsSprites[i] = PartsTransform.GetChild(i).FindChild("PartBG").GetComponent<UISprite>();
        }
        
        return disassembledPartsSprites;
    }

    public UILabel[] DisassembledPartsCountLabels()
    {
        if (disassembledPartsCountLabels != null) return disassembledPartsCountLabels;

        disassembledPartsCountLabels = new UILabel[DisassembledPartsMaxCount];
        for (int i = 0; i < DisassembledPartsMaxCount; ++i)
        {
            disassembledPartsCountLabels[i] = PartsTransform.GetChild(i).FindChild("PartCountLabel").GetComponent<UILabel>();
        }

        return disassembledPartsCountLabels;
    }
}
