/*
 * Holds the inspector references for the library screen: the top bar, five page views, four bottom
 * tab buttons, the family panel tween, and the category bar objects with their tween.
 */
using UnityEngine;

public sealed class LibraryMenuVP : ComponentMenuVP
{
    public const int CategoryCount = 4;

	public GameObject LibraryTop;

    [Header("ViewPresentations")]
    public LibraryCueVP LibraryCueVP;
    public LibraryCueFamilyVP LibraryCueFamilyVP;
    public LibraryCharacterVP LibraryCharacterVP;
    public LibraryMessageVP LibraryMessageVP;
    public LibraryRuneVP LibraryRuneVP;

    [Header("LibraryButtons")]
    public UIButtonX CueButton;
    public UIButtonX CharacterButton;
    public UIButtonX MessageButton;
    public UIButtonX OptionItemButton;
    

    private UIButtonX[] libraryButtons;
    /// <summary>
    /// Returns the tabs in the order cue, character, message, option item, matching
    /// categoryControllers, so OptionItemButton opens the rune page.
    /// </summary>
    public UIButtonX[] LibraryButtons()
    {
        if (libraryButtons != null) return libraryButtons;
        return libraryButtons = new UIButtonX[] { CueButton, CharacterButton, MessageButton, OptionItemButton };
    }

    [Header("Other")]
    public TweenPosition CueMenuAnimation;
    
    public GameObject CueGradeCategory;
    public GameObject CharacterGradeCategory;
    public TweenPosition CategoryAnimation;
    
}
