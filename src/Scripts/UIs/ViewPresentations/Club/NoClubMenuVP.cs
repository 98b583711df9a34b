/*
 * Holds the no-club screen's widgets and builds, on first request, the tab button and tab
 * highlight arrays that NoClubMenuController walks by index.
 */
using System.Collections.Generic;

using UnityEngine;

public class NoClubMenuVP : ViewPresentation
{
	public NoClubMenuVP()
	{
	}

	public UIButtonX[] SortingButtons()
	{
		if (this.sortingButtons != null)
		{
			return this.sortingButtons;
		}
		NoClubMenuVP noClubMenuVP = this;
		// The position here is the list type index the controller uses, and must match SortingTabs
		// entry for entry.
		UIButtonX[] array = new UIButtonX[]
		{
			this.TotalPointButton,
			this.WeeklyPointButton,
			this.InvitedClubButton,
			this.RecommendedClubButton
		};
		UIButtonX[] result = array;
		noClubMenuVP.sortingButtons = array;
		return result;
	}

	public GameObject[] SortingTabs()
	{
		if (this.sortingTabs != null)
		{
			return this.sortingTabs;
		}
		NoClubMenuVP noClubMenuVP = this;
		GameObject[] array = new GameObject[]
		{
			this.TotalPointTab,
			this.WeeklyPointTab,
			this.InvitedClubTab,
			this.RecommendedClubTab
		};
		GameObject[] result = array;
		noClubMenuVP.sortingTabs = array;
		return result;
	}

	[Header("ViewPresentations")]
	public ClubListVP ClubListVP;

	[Header("Club List Buttons")]
	public UIButtonX RefreshClubButton;

	public UIButtonX CreateClubButton;

	[Header("SearchClub")]
	public UIButtonX SearchClubButton;

	public UIInput SearchClubInput;

	/// <summary>
	/// Shows the default prompt text or the last trimmed search query.
	/// </summary>
	public UILabel SearchClubLabel;

	[Header("Club List Sorting Buttons")]
	public UIButtonX TotalPointButton;

	public UIButtonX WeeklyPointButton;

	public UIButtonX InvitedClubButton;

	public UIButtonX RecommendedClubButton;

	private UIButtonX[] sortingButtons;

	[Header("Club List Sorting Tabs")]
	public GameObject TotalPointTab;

	public GameObject WeeklyPointTab;

	public GameObject InvitedClubTab;

	public GameObject RecommendedClubTab;

	private GameObject[] sortingTabs;

	[Header("Alarm")]
	public GameObject InvitedClubAlarm;
}
