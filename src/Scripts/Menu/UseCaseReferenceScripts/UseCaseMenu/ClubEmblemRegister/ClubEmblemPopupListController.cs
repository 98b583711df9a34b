/*
 * Fills a grid with selectable emblem cards and tracks which card is picked. The first ShowView
 * instantiates nine cards keyed 1001 to 1009; later shows deselect and reuse them. A card click
 * stores that card and copies its button ID onto the change button, where ID 0 means nothing is
 * chosen. The register popup reads that ID.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class ClubEmblemPopupListController : Controller
{
    private ClubEmblemPopupListVP VP;

    private Dictionary<int, ClubEmblemCardVP> emblemCards = new Dictionary<int, ClubEmblemCardVP>();
    private ClubEmblemCardVP currSelectedCardVP;

    private bool firstCreation = true;

    public ClubEmblemPopupListController(ClubEmblemPopupListVP vp)
    {
        VP = vp;
    }

    public override void Unsubscribe()
    {
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        // CreateEmblems clears firstCreation. A second ShowView therefore only resets the existing
        // cards, instead of adding duplicates that would also make Dictionary.Add throw on the
        // repeated keys.
        if (firstCreation)
            CreateEmblems();
        else
            ResetEmblems();
    }

    protected override void InitData()
    {
        // Resets the selection to none: ID 0 is what the register popup's change handler rejects
        // with a toast.
        VP.ChangeEmblemButton.ID = 0;
        currSelectedCardVP = null;
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    protected override void ResetData()
    {
    }

    private void CreateEmblems()
    {
        firstCreation = false;

        // Keys run from 1001 to 1009, and each instance is named with the same number.
        for (int i = 1; i <= 9; i++)
            CreateEmblemCard(1000 + i);

        VP.SoftReset();
    }

    private void ResetEmblems()
    {
        foreach (var emblemCard in emblemCards.Values)
            emblemCard.Disselect();

        VP.FullReset();
    }

    private void CreateEmblemCard(int emblemIndex)
    {
        GameObject instance = MonoSingleton<NetData>.Instant.Instantiater(VP.EmblemTemplate);
        Transform tr = instance.transform;
        // The parent is set first, so the scale and position that follow are local to the grid.
        tr.parent = VP.GridTransform;
        tr.localScale = Vector3.one;
        tr.localPosition = Vector3.zero;

        ClubEmblemCardVP emblemCardVP = instance.GetComponent<ClubEmblemCardVP>();
        emblemCards.Add(emblemIndex, emblemCardVP);

        emblemCardVP.Set(emblemIndex);
        emblemCardVP.SelectedButton.Clicked += OnClickSelectEmblem;

        instance.name = emblemIndex.ToString();
    }

    private void OnClickSelectEmblem()
    {
        // Clicks look up emblemCards by the clicked button's ID, so each card button's ID must
        // equal its key. Clicking the card that is already selected does nothing; otherwise the
        // previous card is deselected before the new one is stored.
        if (currSelectedCardVP != null && currSelectedCardVP == emblemCards[(int) UIButtonX.current.ID])
            return;

        if (currSelectedCardVP != null)
            currSelectedCardVP.Disselect();

        currSelectedCardVP = emblemCards[(int) UIButtonX.current.ID];
        VP.ChangeEmblemButton.ID = UIButtonX.current.ID;
    }
}
