/*
 * Holds the cue card template, the arena and myth grid transforms alongside the base grid, and the
 * three tab buttons.
 */
using UnityEngine;

public class LibraryCueVP : ListVP
{

    public GameObject CueTemplate;

    [Header("ArenaCue Grid Transform")]
    public Transform ArenaGridTrn;

    [Header("MythCue Grid Transform")]
    public Transform MythGridTrn;

    [Header("Library Cue Star Buttons")]
    public UIButtonX nomalButton;
    public UIButtonX arenaButton;
    public UIButtonX mythButton;

    private UIButtonX[] cueCategories = new UIButtonX[3];
    /// <summary>
    /// Returns the tabs in the order normal, arena, myth; index 1 is the tab opened after arena
    /// menus. The array is cached once nomalButton is assigned.
    /// </summary>
    public UIButtonX[] CueGradeCategories()
    {
        if (cueCategories[0] != null) return cueCategories;
        return cueCategories = new UIButtonX[] { nomalButton,arenaButton,mythButton };
    }

}
