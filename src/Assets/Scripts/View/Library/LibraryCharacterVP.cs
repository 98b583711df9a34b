/*
 * Holds the inspector references for the library character page: the info panel, the card template
 * and four star-grade buttons exposed as an array.
 */
using UnityEngine;

public class LibraryCharacterVP : ListVP
{
    [Header("ViewPresentation")]
    public LibraryCharacterInfoVP LibraryCharacterInfoVP;

    [Header("Template")]
    public GameObject CharacterTemplate;

    [Header("Library Character Star Buttons")]
    public UIButtonX Star3Button;
    public UIButtonX Star4Button;
    public UIButtonX Star5Button;
    public UIButtonX Star6Button;

    private UIButtonX[] characterGradeCategories = new UIButtonX[4];
    /// <summary>
    /// Returns the 3- to 6-star buttons in grade order, so index i matches grade i + 3. The array
    /// is built on the first call once Star3Button is set.
    /// </summary>
    public UIButtonX[] CharacterGradeCategories()
    {
        if (characterGradeCategories[0] != null) return characterGradeCategories;
        return characterGradeCategories = new UIButtonX[] { Star3Button, Star4Button, Star5Button, Star6Button };
    }

}
