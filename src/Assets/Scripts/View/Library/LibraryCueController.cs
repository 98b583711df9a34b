/*
 * Drives the cue library page, where three tab buttons switch between the normal, arena and myth
 * card grids. Cards for every entry in LibraryCueModel are created the first time a tab is
 * selected and only refreshed on later selections. ShowView picks the starting tab by setting
 * UIButton.current and calling the click handler directly, which is the same path a real click
 * takes. Clicking a card opens the detail popup for the cue whose index is stored in that card
 * button's ID.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public sealed class LibraryCueController : Controller
{
    private LibraryCueVP VP;
    private LibraryCueModel cueData;
    private UIButtonX currButton;
    /// <summary>
    /// The highlighted tab. HideView clears it so that the next ShowView redraws the tab even when
    /// it is the same one.
    /// </summary>
    private UIButtonX activeButton;
    private int currentIndex = 0;

    /// <summary>
    /// Keyed by cue index. Filled once in CreateCues and reused by UpdateCues.
    /// </summary>
    private Dictionary<int, CueLibraryCardVP> cueLibraryCards = new Dictionary<int, CueLibraryCardVP>();
    private bool firstCreation = true;

    public LibraryCueController(LibraryCueVP vp)
    {
        VP = vp;

        for (int i = 0; i < VP.CueGradeCategories().Length; i++)
        {
            VP.CueGradeCategories()[i].Clicked += OnClickCategoryButton;
        }

        cueData = UIModelManager.LibraryCueMenu;
    }

    public override void Unsubscribe()
    {
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        // Returning from the arena shop or an arena battle opens the second (arena) tab; every
        // other case opens the first tab.
        if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName == "ArenaShopToLibrary" ||
            MonoSingleton<BackButtonManager>.Instant.ReturnMenuName == "ArenaBattleToLibrary")
        {
            // OnClickCategoryButton reads UIButton.current, so it is set before the call and
            // cleared afterwards.
            UIButton.current = VP.CueGradeCategories()[1];
            OnClickCategoryButton();
            UIButton.current = null;
        }
        else
        {
            UIButton.current = VP.CueGradeCategories()[0];
            OnClickCategoryButton();
            UIButton.current = null;
        }

        // Resets the scroll position and grid layout of the arena and myth grids after the tab
        // switch.
        VP.ArenaGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
        VP.ArenaGridTrn.GetComponent<UIGrid>().Reposition();
        VP.MythGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
        VP.MythGridTrn.GetComponent<UIGrid>().Reposition();
    }

    public override void HideView()
    {
        activeButton = null;

        base.HideView();
        VP.Hide();
    }

    protected override void InitData()
    {
    }

    protected override void ResetData()
    {
    }

    void OnClickCategoryButton()
    {
        currButton = (UIButtonX)UIButton.current;

        // Selecting the tab that is already active returns early, so cards are neither built nor
        // refreshed.
        if (activeButton == currButton) return;

        // The grid is chosen by the button's GameObject name. Any name other than these two,
        // including the third tab's, shows the myth grid.
        if (currButton.name == "normalButton")
        {
            VP.GridTransform.gameObject.SetActive(true);
            VP.ArenaGridTrn.parent.gameObject.SetActive(false);
            VP.MythGridTrn.parent.gameObject.SetActive(false);
        }
        else if (currButton.name == "ArenaButton")
        {
            VP.GridTransform.gameObject.SetActive(false);
            VP.ArenaGridTrn.parent.gameObject.SetActive(true);
            VP.MythGridTrn.parent.gameObject.SetActive(false);

            VP.ArenaGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
            VP.ArenaGridTrn.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            VP.GridTransform.gameObject.SetActive(false);
            VP.ArenaGridTrn.parent.gameObject.SetActive(false);
            VP.MythGridTrn.parent.gameObject.SetActive(true);

            VP.MythGridTrn.parent.GetComponent<UIScrollView>().ResetPosition();
            VP.MythGridTrn.GetComponent<UIGrid>().Reposition();
        }

        // Every tab gets its inactive sprite, then the clicked one gets the active sprite from the
        // same index of TopTabActive.
        for (int i = 0; i < VP.CueGradeCategories().Length; i++)
        {
            VP.CueGradeCategories()[i].normalSprite = UIDefine.TopTabInactive[i];

            if (currButton == VP.CueGradeCategories()[i])
            {
                activeButton = VP.CueGradeCategories()[i];
                activeButton.normalSprite = UIDefine.TopTabActive[i];
                currentIndex = i;

                // The first selection builds the cards for all three grids at once; later
                // selections only re-Set the existing cards.
                if (firstCreation) CreateCues();
                else UpdateCues();
            }
        }

    }

    void CreateCues()
    {
        firstCreation = false;

        // Each entry goes into one grid according to Arena_Type: 0 for normal, 1 for arena, any
        // other value for myth.
        foreach (CueData curCueData in cueData.LibraryCueDatas.Values)
        {
            GameObject cueCard = MonoSingleton<NetData>.Instant.Instantiater(VP.CueTemplate);
            Transform trans = cueCard.transform;
            BS_CUETABLE curTable = TableUtil.cueTable(curCueData.Index);

            if (curTable.Arena_Type == 0)
                trans.parent = VP.GridTransform;
            else if (curTable.Arena_Type == 1)
                trans.parent = VP.ArenaGridTrn;
            else
                trans.parent = VP.MythGridTrn;

            // Scale and position are reset after reparenting so the grid lays the card out from a
            // clean transform.
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;

            cueCard.name = curCueData.Index.ToString();

            // Owned is computed only here. UpdateCues re-Sets cards from the stored CueData
            // without recomputing it.
            curCueData.Owned = CueModel.IsOwnedCue(curCueData);

            CueLibraryCardVP vp = cueCard.GetComponent<CueLibraryCardVP>();
            // Keys are unique because LibraryCueModel skips duplicate indices; a repeated key
            // would make Add throw.
            cueLibraryCards.Add(curCueData.Index, vp);
            vp.Set(curCueData);
            vp.CardButton.Clicked += OnClickCueDetail;
            // The ID carries the cue index to OnClickCueDetail, which uses it as the
            // LibraryCueDatas key.
            vp.CardButton.ID = curCueData.Index;
        }

        VP.SoftReset();
    }

    void UpdateCues()
    {
        foreach (CueData curCueData in cueData.LibraryCueDatas.Values)
        {
            cueLibraryCards[curCueData.Index].Set(curCueData);
        }

        VP.FullReset();
    }

    void OnClickCueDetail()
    {
        // The clicked button's ID is the same key the card was created from in LibraryCueDatas.
        UIModelManager.CueDetailPopup.SetCurrentCueData(cueData.LibraryCueDatas[(int)((UIButtonX)UIButton.current).ID]);
        ReferenceManager.ShowCueDetailPopup();
    }

}
