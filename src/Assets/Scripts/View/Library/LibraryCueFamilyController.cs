/*
 * Fills the cue family panel from CueDetailPopupModel.FamilyCueData when its data is initialised.
 * Clicking one of its cards opens the inner detail popup for that cue.
 */
using UnityEngine;

public class LibraryCueFamilyController : Controller
{

    private LibraryCueFamilyVP VP;
    private CueDetailPopupModel Data;

    public LibraryCueFamilyController(LibraryCueFamilyVP vp)
    {
        VP = vp;

        Data = UIModelManager.CueDetailPopup;

        for (int i = 0; i < VP.CueCards().Length; i++)
        {
            VP.CueCards()[i].CardButton.Clicked += OnClickCueDetail;
        }
    }

    public override void Unsubscribe()
    {
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }
    
    protected override void InitData()
    {
        int max = VP.CueCards().Length;

        for (int i = 0 ; i < max; i++)
        {
            // Keys count down from 6 while the cards fill from last to first. With 3 cards, i = 0
            // puts key 6 on the last card and i = 2 puts key 4 on the first card.
            int cueIndex = 6 - i;

            VP.CueCards()[max - 1 - i].Set(Data.FamilyCueData[cueIndex]);
            // The ID holds the FamilyCueData key that OnClickCueDetail looks up.
            VP.CueCards()[max - 1 - i].CardButton.ID = cueIndex;
        }

        VP.ScrollView.ResetPosition();
        VP.Grid.Reposition();
    }

    protected override void ResetData()
    {
    }

    void OnClickCueDetail()
    {
        UIModelManager.CueDetailPopup.SetCurrentCueData(Data.FamilyCueData[(int)((UIButtonX)UIButton.current).ID]);
        ReferenceManager.ShowCueDetailPopupInside();
    }

}
