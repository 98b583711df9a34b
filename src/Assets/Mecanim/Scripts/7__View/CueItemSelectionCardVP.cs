/*
 * Selection card for a cue: the Add and Remove buttons swap visibility and write the choice into
 * CurrentData.Selected, and Set restores the buttons from that flag.
 */
using UnityEngine;
using LordeTec;

public class CueItemSelectionCardVP : CueDataVP
{
	public UIButtonX AddButton;
	public UIButtonX RemoveButton;
	public UILabel   LvlLabel;

	public CueData      CurrentData;

	/// <summary>
	/// Subscribed once in Awake, so repeated Set calls don't stack handlers.
	/// </summary>
	void Awake()
	{
		AddButton.Clicked            += OnClickAddButton;
		RemoveButton.Clicked         += OnClickRemoveButton;
	}

	public void Set(CueData cue)
	{
		CurrentData    = cue;
		LvlLabel.text  = "Lv. " + cue.CurrLvl;

		base.Set(cue);

		if (CurrentData.Selected)
		{
			AddButton.gameObject.SetActive(false);
			RemoveButton.gameObject.SetActive(true);
		}
		else
		{
			AddButton.gameObject.SetActive(true);
			RemoveButton.gameObject.SetActive(false);
		}
	}

	void OnClickAddButton()
	{
		AddButton.gameObject.SetActive(false);
		RemoveButton.gameObject.SetActive(true);

		// The handlers rely on Set having stored CurrentData first.
		CurrentData.Selected = true;
	}

	void OnClickRemoveButton()
	{
		AddButton.gameObject.SetActive(true);
		RemoveButton.gameObject.SetActive(false);

		CurrentData.Selected = false;
	}
}
