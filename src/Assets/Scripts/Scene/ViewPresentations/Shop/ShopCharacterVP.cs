/*
 * Holds the three shop sub-views and a character rate panel. The panel is shown only when PAM
 * enables table info, and clicking it opens the character shop URL from PAM.
 */
using UnityEngine;

public class ShopCharacterVP : ViewPresentation
{
    public const int CategoryCount = 3;

    [Header("ViewPresentations")]
    public ShopMessageVP DirectBuyVP;
    public ShopUpgradeCardsVP CharacterCardVP;
    public ShopMessageVP ShopMessageVP;

    [Header("Char Percent")]
    public GameObject CharPercent;

    public override void Show()
    {
        base.Show();
        CharPercent.SetActive(LordeTec.PAM.Instant.isEnableTableInfo());
    }

    public void OnClick_ShowCharPercent()
    {
        Application.OpenURL(LordeTec.PAM.Instant.GetCharShopURL());            
    }
}
