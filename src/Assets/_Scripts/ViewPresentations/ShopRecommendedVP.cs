/*
 * Holds the recommended shop's two cue panels and their category buttons. It hands the buttons out
 * as an array whose order, cue then rare cue, the controller uses as the category index.
 */
using UnityEngine;

public class ShopRecommendedVP : ViewPresentation
{
    public const int CategoryCount = 2;

    [Header("ViewPresentations")]
    public ShopCueVP ShopCueVP;
    public ShopCueVP RareShopCueVP;

    [Header("Recommended Shop Buttons")]
    public UIButtonX CueButton;
    public UIButtonX RareCueButton;

    UIButtonX[] recommendedShopCategories = new UIButtonX[CategoryCount];

    public UIButtonX[] RecommendedShopCategories()
    {
        // The array is built on the first call and reused after that. If CueButton is unassigned,
        // slot 0 stays null and the array is rebuilt on every call.
        if (this.recommendedShopCategories[0] != null)
        {
            return this.recommendedShopCategories;
        }
        
        return this.recommendedShopCategories = new UIButtonX[] { CueButton, RareCueButton };
    }

}
