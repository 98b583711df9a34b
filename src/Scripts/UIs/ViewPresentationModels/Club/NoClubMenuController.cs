/*
 * Runs the screen shown to players without a club: four list tabs, a name search, and refresh and
 * create buttons. A tab click sets the shared model's clubDataType, resets the child
 * ClubListController, and either requests the list or replays it when its receivedData flag is
 * set. The model's ReceivedGuildListData event then points CurrClubData at the arrived list and
 * populates the child. Slot 4 of the model and of receivedData holds search results.
 */
using System;

using UnityEngine;
using LordeTec;

public class NoClubMenuController : Controller
{
	public NoClubMenuController(NoClubMenuVP vp)
	{
		Data = UIModelManager.NoClub;
		this.Data.ReceivedGuildListData += new NoClubMenuModel._ReceivedGuildListData(this.ReceivedGuildListData);
		this.VP = vp;
		this.VP.CreateClubButton.Clicked += this.OnClickCreateClubButton;
		this.VP.RefreshClubButton.Clicked += this.OnClickRefreshClubButton;
		for (int i = 0; i < this.VP.SortingButtons().Length; i++)
		{
			this.VP.SortingButtons()[i].Clicked += this.OnClickCategoryButton;
		}
		this.VP.SearchClubButton.Clicked += this.OnClickSearchClub;
		this.clubListController = new ClubListController(VP.ClubListVP);
	}

	public override void Unsubscribe()
	{
		this.Data.ReceivedGuildListData -= new NoClubMenuModel._ReceivedGuildListData(this.ReceivedGuildListData);
		this.clubListController.Unsubscribe();
	}

	public override void ShowView()
	{
		this.VP.Show();
		base.ShowView();
	}

	protected override void InitData()
	{
		this.Data.LastRecommendedClubIndex = 0;
		this.VP.SearchClubLabel.text = Localization.Get("22000564");
		this.VP.InvitedClubAlarm.SetActive(false);
		// Opening the screen discards every cached-list flag and clears activeButton, so the
		// simulated Recommended click below is not skipped as a repeat.
		this.receivedData = new bool[5];
		this.activeButton = null;
		UIButton.current = this.VP.SortingButtons()[(int)ClubDataType.Recommended];
		this.OnClickCategoryButton();
		UIButton.current = null;
	}

	public override void HideView()
	{
		base.HideView();
		this.VP.Hide();
	}

	private void OnClickCategoryButton()
	{
		// Reads UIButton.current, so the caller must be a button event or must set it by hand as
		// InitData does. Clicking the already active tab does nothing.
		this.currButton = (UIButtonX)UIButton.current;
		if (this.activeButton == this.currButton)
		{
			return;
		}
		GeneralUtils.StopIfMoving(this.VP.ClubListVP.ScrollView);
		this.clubListController.ResetToTop();
		for (int i = 0; i < this.VP.SortingButtons().Length; i++)
		{
			this.VP.SortingTabs()[i].SetActive(false);
			if (this.currButton == this.VP.SortingButtons()[i])
			{
				this.activeButton = this.VP.SortingButtons()[i];
				this.VP.SortingTabs()[i].SetActive(true);
				this.currentIndex = i;
				// The tab's position in SortingButtons is used directly as the ClubDataType and as
				// the model's list index.
				this.Data.clubDataType = (ClubDataType)i;
				this.clubListController.InitData();
				this.RequestGuildListData(i);
			}
		}
	}

	private void RequestGuildListData(int index)
	{
		// A cached tab is replayed from the model without a request. Otherwise rows 0 to 50 are
		// requested, and the invited list is also fetched if not yet received, so the invitation
		// alarm is set from any tab.
		if (this.receivedData[index])
		{
			this.ReceivedGuildListData(index);
		}
		else
		{
			MonoSingleton<NetworkSession>.Instant.On_rq_guildlist((byte)index, 0, 50);
			if (!this.receivedData[(int)ClubDataType.Invited] && index != (int)ClubDataType.Invited)
			{
				MonoSingleton<NetworkSession>.Instant.On_rq_guildlist((byte)ClubDataType.Invited, 0, 50);
			}
		}
	}

	private void ReceivedGuildListData(int type)
	{
		// Responses are dropped while inactive. A response for a list other than the current tab
		// only updates the alarm. In both cases receivedData stays false, so that list is
		// requested again on a later visit.
		if (!this.IsActive)
		{
			return;
		}
		this.InvitedGuildAlarmCheck(type);
		if (type != this.currentIndex)
		{
			return;
		}
		this.receivedData[type] = true;
		this.Data.CurrClubData = this.Data.ClubDatas[type];
		this.clubListController.PopulateData(type);
	}

	private void InvitedGuildAlarmCheck(int type)
	{
		if (type != (int)ClubDataType.Invited)
		{
			return;
		}
		this.VP.InvitedClubAlarm.SetActive(this.Data.ClubDatas[(int)ClubDataType.Invited].Count > 0);
	}

	private void OnClickSearchClub()
	{
		for (int i = 0; i < this.VP.SortingButtons().Length; i++)
		{
			this.VP.SortingTabs()[i].SetActive(false);
		}
		GeneralUtils.StopIfMoving(this.VP.ClubListVP.ScrollView);
		this.clubListController.ResetToTop();
		this.activeButton = null;
		this.clubListController.InitData();
		// Search uses slot 4, and clearing activeButton lets any tab be clicked afterwards. The
		// trimmed query stays visible in SearchClubLabel while the input is emptied.
		this.currentIndex = 4;
		this.Data.clubDataType = ClubDataType.Searched;
		this.VP.SearchClubLabel.text = this.VP.SearchClubInput.value.Trim();
		MonoSingleton<NetworkSession>.Instant.On_rq_guild_search_name(this.VP.SearchClubLabel.text, 0);
		this.VP.SearchClubInput.value = string.Empty;
	}

	private void OnClickRefreshClubButton()
	{
		// Search results cannot be refreshed. For the recommended list, the next block of ranks is
		// requested: LastRecommendedClubIndex 120 asks for 120 to 169. The other tabs refetch from
		// row 0.
		if (this.currentIndex == 4)
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22020019"));
			return;
		}
		this.receivedData[this.currentIndex] = false;
		GeneralUtils.StopIfMoving(this.VP.ClubListVP.ScrollView);
		this.clubListController.ResetToTop();
		this.clubListController.InitData();
		switch ((ClubDataType)this.currentIndex)
		{
			case ClubDataType.TotalScore:
			case ClubDataType.WeeklyScore:
			case ClubDataType.Invited:
			{
				this.RequestGuildListData(this.currentIndex);
				break;
			}
			case ClubDataType.Recommended:
			{
				MonoSingleton<NetworkSession>.Instant.On_rq_guildlist((byte)this.currentIndex, this.Data.LastRecommendedClubIndex, this.Data.LastRecommendedClubIndex + 49);
				break;
			}
		}
	}

	private void OnClickCreateClubButton()
	{
		ReferenceManager.ShowClubCreationMenu();
	}

	protected override void ResetData()
	{
	}

	private NoClubMenuVP VP;

	private NoClubMenuModel Data;

	private ClubListController clubListController;

	private UIButtonX currButton;

	private UIButtonX activeButton;

	/// <summary>
	/// One flag per model list slot, set once that slot's data has been shown on screen.
	/// </summary>
	private bool[] receivedData = new bool[]
	{
		false,
		false,
		false,
		false,
		false
	};

	private int currentIndex;
}
