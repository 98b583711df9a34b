/*
 * Builds and manages the grid of selectable emblem cards on the club creation screen. The first
 * ShowView creates the cards, and later calls only deselect and reset them. A card click records
 * the chosen card and copies its emblem ID onto ChangeEmblemButton, where CreationMenuController
 * reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class CreationListController : Controller {

	CreationListVP VP;

	ClubEmblemCardVP currSelectedCardVP;

	bool firstCreation = true;

	/// <summary>
	/// Keyed by emblem index (1001 to 1009), so a clicked button's ID leads straight back to its
	/// card.
	/// </summary>
	Dictionary<int, ClubEmblemCardVP> emblemCards = new Dictionary<int, ClubEmblemCardVP>();

	public CreationListController(CreationListVP vp)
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

		if(firstCreation)
		{
			CreateEmblems();
		}
		else
		{
			ResetEmblems();
		}
	}

	protected override void InitData()
	{
		// An ID of 0 tells CreationMenuController that no emblem has been picked yet.
		VP.ChangeEmblemButton.ID = 0L;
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

		// Creates nine cards: i = 1 gives emblem 1001 and i = 9 gives 1009.
		for(int i = 1; i <= 9; i++)
		{
			CreateEmblemCard(1000 + i);
		}
		VP.SoftReset();
	}

	private void ResetEmblems()
	{
		foreach(ClubEmblemCardVP vp in emblemCards.Values)
		{
			vp.Disselect();
		}
		VP.FullReset();
	}

	private void CreateEmblemCard(int emblemIndex)
	{
		GameObject go = NetData.Instant.Instantiater(VP.EmblemTemplate);
		Transform t = go.transform;
		t.parent = VP.GridTransform;
		t.localScale = Vector3.one;
		t.localPosition = Vector3.zero;

		ClubEmblemCardVP vp = go.GetComponent<ClubEmblemCardVP>();
		emblemCards.Add(emblemIndex, vp);
		vp.Set(emblemIndex);
		vp.SelectedButton.Clicked += OnClickSelectEmblem;
		go.name = emblemIndex.ToString();
	}

	private void OnClickSelectEmblem()
	{
		// The clicked button's ID must be a key in emblemCards, or the dictionary lookup throws.
		// Clicking the card that is already selected does nothing.
		if (currSelectedCardVP != null &&
			currSelectedCardVP == emblemCards[(int)UIButtonX.current.ID]) { return; }

		if(currSelectedCardVP != null)
		{
			currSelectedCardVP.Disselect();
		}
		
		currSelectedCardVP = emblemCards[(int)UIButtonX.current.ID];
		VP.ChangeEmblemButton.ID = UIButtonX.current.ID;
	}
}
