/*
 * Drives the scrolling club list and its detail panel on the no-club screen. NoClubMenuController
 * calls InitData when a tab changes, and PopulateData once that tab's rows sit in the shared
 * model's CurrClubData. SetData then binds rows to the recycled card views. A card click moves the
 * highlight and refreshes the detail panel. A join click stores the club, asks for confirmation,
 * sends the join request and handles the server's result code.
 */
using UnityEngine;
using LordeTec;

public class ClubListController : WrapContentController
{
	public ClubListController(ClubListVP wrapContentVP) : base(wrapContentVP)
	{
		// The join response arrives through this static event, so Unsubscribe must remove it. Each
		// card's select button ID is its slot index in ClubCards, which OnClickSelected reads
		// back.
		ReferenceManager.JoinGuildData += new ReferenceManager._JoinGuildData(JoinClubResult);
		Data = UIModelManager.NoClub;
		this.VP = wrapContentVP;
		for (int i = 0; i < VP.ClubCards().Length; i++)
		{
			this.VP.ClubCards()[i].SelectButton.Clicked += OnClickSelected;
			this.VP.ClubCards()[i].SelectButton.ID = i;
			this.VP.ClubCards()[i].JoinButton.Clicked += OnClickJoinClubButton;
		}
	}

	public override void Unsubscribe()
	{
		ReferenceManager.JoinGuildData -= new ReferenceManager._JoinGuildData(JoinClubResult);
		base.Unsubscribe();
	}

	/// <summary>
	/// Clears the highlight left by the previous tab and hides the empty-list label until the new
	/// list's count is known.
	/// </summary>
	public override void InitData()
	{
		base.InitData();
		this.VP.ClubInfoVP.Show();
		this.DisselectExisting();
		VP.NoDataLabel.gameObject.SetActive(false);
	}

	public void PopulateData(int type)
	{
		VP.WrapContent.SortAlphabetically();
		this.dataCount = this.Data.CurrClubData.Count;
		// SortNoData runs before the empty check, so an empty tab still shows its per-type
		// message; with zero rows nothing else is populated.
		this.SortNoData(type);
		if (this.dataCount == 0)
		{
			return;
		}
		// Selected flags live on the shared ClubData objects and survive tab changes, so they are
		// reset before the first row is highlighted.
		for (int i = 0; i < this.Data.CurrClubData.Count; i++)
		{
			this.Data.CurrClubData[i].Selected = false;
		}
		// Card 0 and the detail panel are bound to row 0 directly, so a club is selected as soon
		// as the list appears.
		this.currClubCard = this.VP.ClubCards()[0];
		this.VP.ClubCards()[0].Set(this.Data.CurrClubData[0]);
		this.currClubCard.Select();
		this.VP.ClubInfoVP.Set(this.Data.CurrClubData[0]);
		base.PopulateData();
	}

	protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		base.SetItemData(go, wrapIndex, realIndex);
	}

	protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
		base.SetData(scrollItemTransform, wrapIndex, realIndex);
		// realIndex is the row in CurrClubData; wrapIndex is the recycled card slot that displays
		// it.
		ClubData clubData = this.Data.CurrClubData[realIndex];
		if (VP.ClubCards().Length <= wrapIndex)
		{
			Debug.Log("VP.ClubCards().Length = " + VP.ClubCards().Length);
			Debug.Log("wrapIndex = " + wrapIndex);
		}
		this.VP.ClubCards()[wrapIndex].Set(clubData);
	}

	private void OnClickSelected()
	{
		this.DisselectExisting();
		this.currClubCard = VP.ClubCards()[UIButtonX.current.ID];
		this.currSelectedClubData = this.currClubCard.ClubData;
		this.VP.ClubInfoVP.Set(this.currClubCard.ClubData);
	}

	private void DisselectExisting()
	{
		// Returns early if no card has been highlighted yet. The data flag is cleared only when a
		// row was also recorded by a click.
		if (this.currClubCard == null)
		{
			return;
		}
		this.currClubCard.Disselect();
		if (this.currSelectedClubData == null)
		{
			return;
		}
		this.currSelectedClubData.Selected = false;
	}

	private void OnClickJoinClubButton()
	{
		// The join button sits inside a card, so the club comes from the nearest ClubCardVP
		// ancestor. It is kept in joinClubData until the OK callback, RequestJoinClub, sends its
		// GuildSerial.
		this.joinClubData = NGUITools.FindInParents<ClubCardVP>(UIButtonX.current.gameObject).ClubData;
		MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(new EventDelegate.Callback(this.RequestJoinClub), null, string.Format(Localization.Get("22000566"), this.joinClubData.Name), GeneralUtils.OK, GeneralUtils.NO, true, true);
		UIButtonX.current.TempDisable();
	}

	private void RequestJoinClub()
	{
		MonoSingleton<NetworkSession>.Instant.On_rq_join_guild(this.joinClubData.GuildSerial);
	}

	private void JoinClubResult(rs_join_guild Data)
	{
		// Result 0 means joined: item sale data is re-requested, the account's guildSerial is
		// updated and the my-club menu is shown. Analytics are sent only when joining from the
		// recommended tab. Codes 1 to 6 each show their own toast, and any other code is ignored.
		switch (Data.result)
		{
			case 0:
			{
				MonoSingleton<NetworkSession>.Instant.On_rq_item_sale_data();
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000704"));
				MonoSingleton<NetData>.Instant.AccountProfile.account.guildSerial = Data.guildSerial;
				ReferenceManager.ShowMyClubMenuFromNoClub();
				if (this.Data.clubDataType == ClubDataType.Recommended)
				{
					FlurryEvent.SendFlurryEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club_Recommend_Join.ToString(), "Click");
					ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club_Recommend_Join.ToString(), "Click");
				}
				break;
			}
			case 1:
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000705"));
				break;
			}
			case 2:
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000706"));
				break;
			}
			case 3:
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000707"));
				break;
			}
			case 4:
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000708"));
				break;
			}
			case 5:
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000709"));
				break;
			}
			case 6:
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000710"));
				break;
			}
		}
	}

	private void SortNoData(int type)
	{
		// Shows the no-data state only when dataCount is zero, and always stops the loading
		// animation. The label text is chosen per list type even while the label is hidden.
		this.VP.ClubInfoVP.NoData(this.dataCount == 0);
		VP.NoDataLabel.gameObject.SetActive(this.dataCount == 0);
		VP.LoadingAnimation.SetActive(false);
		switch ((ClubDataType)type)
		{
			case ClubDataType.TotalScore:
			{
				VP.NoDataLabel.text = Localization.Get("22000567");
				break;
			}
			case ClubDataType.WeeklyScore:
			{
				VP.NoDataLabel.text = Localization.Get("22000568");
				break;
			}
			case ClubDataType.Invited:
			{
				VP.NoDataLabel.text = Localization.Get("22000569");
				break;
			}
			case ClubDataType.Recommended:
			{
				VP.NoDataLabel.text = Localization.Get("22000570");
				break;
			}
			case ClubDataType.Searched:
			{
				VP.NoDataLabel.text = Localization.Get("22000571");
				break;
			}
		}
	}

	public override void ResetToTop()
	{
		VP.ScrollView.ResetPosition();
	}

	private ClubListVP VP;

	/// <summary>
	/// Taken from UIModelManager.NoClub, as in NoClubMenuController. CurrClubData must point at the
	/// right list before PopulateData runs.
	/// </summary>
	private NoClubMenuModel Data;

	private ClubCardVP currClubCard;

	/// <summary>
	/// Set only by clicks, so the row auto-selected by PopulateData is not recorded here.
	/// </summary>
	private ClubData currSelectedClubData;

	private ClubData joinClubData;
}
