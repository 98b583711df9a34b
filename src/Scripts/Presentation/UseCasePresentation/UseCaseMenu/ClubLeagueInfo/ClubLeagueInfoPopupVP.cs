/*
 * Holds four tab buttons and their four content objects, and builds two parallel arrays from them
 * on first request. Index i in one array matches index i in the other, in the order Summary,
 * Result, Information, Rules.
 */
using UnityEngine;

public class ClubLeagueInfoPopupVP : PopupVP
{
    [Header("TabButtons")]
    public UIButtonX Summary;
    public UIButtonX Result;
    public UIButtonX Information;
    public UIButtonX Rules;

    [Header("TabContents")]
    public GameObject Summary_Obj;
    public GameObject Result_Obj;
    public GameObject Information_Obj;
    public GameObject Rules_Obj;

    private UIButtonX[] clubBenefitButtons;
    private GameObject[] clubBenefitButtonFocuses;

    public UIButtonX[] ClubBenefitButtons()
    {
        if (clubBenefitButtons != null)
            return clubBenefitButtons;
        // Cached after the first call, so reassigning the public fields later leaves the arrays
        // unchanged.
        return clubBenefitButtons = new[]
        {
            Summary, 
            Result, 
            Information,
            Rules
        };
    }

    public GameObject[] ClubBenefitButtonFocuses()
    {
        if (clubBenefitButtonFocuses != null)
            return clubBenefitButtonFocuses;
        return clubBenefitButtonFocuses = new[]
        {
            Summary_Obj,
            Result_Obj,
            Information_Obj,
            Rules_Obj
        };
    }

}
