/*
 * Holds the club shop's sub-menu views, its bottom animation and its two category buttons.
 */
using UnityEngine;

public class ClubShopMenuVP : ViewPresentation
{
    [Header("ViewPresentation")]
    public ClubGachaMenuVP ClubGachaMenuVP;
    public ClubBuffMenuVP ClubBuffMenuVP;

    [Header("Animation")]
    public TweenPosition BottomAnimation;

    [Header("Shop Buttons")]
    public UIButtonX FirstButton;
    public UIButtonX SecondButton;

    private UIButtonX[] shopButtons = new UIButtonX[(int)ShopCommon.ClubShopCategory.MAX];
    public UIButtonX[] ShopButtons()
    {
        // A filled first slot marks the cache as built; until then the initial empty array is
        // replaced by one holding FirstButton and SecondButton, in that order.
        if (shopButtons[0] != null) return shopButtons;

        return shopButtons = new UIButtonX[] { FirstButton, SecondButton };
    }
}
