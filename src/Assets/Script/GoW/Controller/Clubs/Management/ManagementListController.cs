/*
 * Lists the club's management members in a scrolling wrap-content view and lets the user pick one
 * to kick, make leader or appoint as agent. The view reuses a fixed set of card objects: SetData
 * fills card slot wrapIndex with member realIndex. A card click stores both the card and its
 * member. Each action checks that selection, asks for confirmation and sends a request. The answer
 * comes back through ReferenceManager events or NetworkSession's rs_set_agent_event, and a success
 * returns to the my-club menu.
 */
using LordeTec;
using UnityEngine;

public class ManagementListController : WrapContentController
{
	ManagementListVP VP;
	ManagementMenuModel Data;
	MyClubMenuModel MyClubData;

	/// <summary>
	/// Both hold the current selection. They are null until a card is clicked and are cleared on
	/// every ShowView.
	/// </summary>
	ManagementMemberCardVP currMemberCardVP;
	ClubMemberData currSelectedClubMember;

	public ManagementListController(ManagementListVP wrapContentVP) : base(wrapContentVP)
	{
		ReferenceManager.ChangeGuildMasterData += ChangeLeaderResult;
		ReferenceManager.KickGuildMemberData += KickMemberResult;
		NetworkSession.Instant.Event.rs_set_agent_event += NET_RS_SET_AGENT;
		Data = UIModelManager.ManagementMenu;
		MyClubData = UIModelManager.MyClub;

		VP = wrapContentVP;

		VP.KickMemberButton.Clicked += OnClickKickMember;
		VP.MakeLeaderButton.Clicked += OnClickChangeLeader;
		VP.AppointAgentButton.Clicked += OnClickAppointAgent;
		// Every pooled card's button goes to the same handler, which finds the hit card from
		// UIButtonX.current.
		for(int i = 0; i < VP.ManagementMemberCards().Length; i++)
		{
			VP.ManagementMemberCards()[i].CardButton.Clicked += OnClickSelected;
		}
	}

	public override void Unsubscribe()
	{
		ReferenceManager.ChangeGuildMasterData -= ChangeLeaderResult;
		ReferenceManager.KickGuildMemberData -= KickMemberResult;

		// The agent handler is removed only when NetworkSession.Verify() passes. The
		// ReferenceManager handlers are always removed.
		if (NetworkSession.Verify())
		{
			NetworkSession.Instant.Event.rs_set_agent_event -= NET_RS_SET_AGENT;
		}
		base.Unsubscribe();
	}

	public override void ShowView()
	{
		base.ShowView();

		// Scrolling is stopped and rewound before repopulating, so the list starts at its first
		// member.
		GeneralUtils.StopIfMoving(VP.ScrollView);
		ResetToTop();
		DisselectExisting();
		currMemberCardVP = null;
		currSelectedClubMember = null;

		InitData();
		PopulateData();

		// This is true only when the local player is the leader. Only then are the leader, agent
		// and save buttons shown.
		bool isMyClub = UIModelManager.MyClub.MyClubData.LeaderSerial == NetData.Instant.GetMySerialID();

		VP.MakeLeaderButton.gameObject.SetActive(isMyClub);
		VP.AppointAgentButton.gameObject.SetActive(isMyClub);


		VP.SaveButton.SetActive(isMyClub);
	}

	protected override void PopulateData()
	{
		VP.WrapContent.SortAlphabetically();
		// dataCount tells the base class how many rows exist. The Selected flag is cleared on
		// every member before the base class fills the cards.
		dataCount = MyClubData.ClubManagementMembers.Length;
		for (int i = 0; i < MyClubData.ClubManagementMembers.Length; i++)
		{
			MyClubData.ClubManagementMembers[i].Selected = false;
		}
		base.PopulateData();
	}

	protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		base.SetItemData(go, wrapIndex, realIndex);
	}

	protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
		base.SetData(scrollItemTransform, wrapIndex, realIndex);
		// realIndex indexes the member array and wrapIndex the cached card array, so wrapIndex
		// must stay below the card count.
		ClubMemberData data = MyClubData.ClubManagementMembers[realIndex];
		VP.ManagementMemberCards()[wrapIndex].Set(data);
	}

	private void OnClickSelected()
	{
		DisselectExisting();

		// Walks up from the clicked button to the card that holds it, then takes the member that
		// card currently shows.
		currMemberCardVP = NGUITools.FindInParents<ManagementMemberCardVP>(UIButtonX.current.gameObject);
		currSelectedClubMember = currMemberCardVP.ClubMemberData;
	}

	private void DisselectExisting()
	{
		// With no card stored, nothing is cleared. The member's flag is cleared only after its
		// card is deselected.
		if(currMemberCardVP == null) { return; }
		currMemberCardVP.Disselect();
		if (currSelectedClubMember == null) { return; }
		currSelectedClubMember.Selected = false;
	}

	private void OnClickKickMember()
	{
		if (currSelectedClubMember == null)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000598"));
			return;
		}

		//Client-side check of leader and agent rights before kicking.
		if (MyClubData.MyClubData.LeaderSerial == NetData.Instant.GetMySerialID() && currSelectedClubMember.UserSerial == MyClubData.MyClubData.LeaderSerial)
		{
			// Reached when the leader has picked themselves.
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000480"));
			return;
		}

		// An agent may kick neither the leader nor the agent, which is themselves. Everyone else
		// goes on to the confirmation box.
		if(MyClubData.MyClubData.AgentSerial == NetData.Instant.GetMySerialID())
		{
			if (currSelectedClubMember.UserSerial == MyClubData.MyClubData.LeaderSerial)
			{
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22001002"));
				return;
			}

			if(currSelectedClubMember.UserSerial == MyClubData.MyClubData.AgentSerial)
			{
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000480"));
				return;
			}
		}

		// On OK, SendKickMember uses whichever member is selected at that moment.
		PopupManager.Instant.AddMsgBoxOkCancel(SendKickMember, null, Localization.Get("22000481"), GeneralUtils.OK, GeneralUtils.NO);
	}

	private void SendKickMember()
	{
		NetworkSession.Instant.On_rq_kick_guild_member(currSelectedClubMember.UserSerial);
		PopupManager.Instant.AddLoadingScreen(true);		
	}

	private void KickMemberResult(rs_kick_guild_member Data)
	{
		// There is no IsActive check here, so every reply is handled while subscribed. Codes that
		// are not listed show nothing.
		switch (Data.result)
		{
			case 0:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000482"));
				ReferenceManager.ShowMyClubMenuFromManagement();
				break;
			case 1:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000483"));
				break;
			case 2:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000484"));
				break;
			case 3:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000485"));
				break;
			case 4:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000717"));
				break;
			case 7:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000718"));
				break;
		}
	}

	private void OnClickChangeLeader()
	{
		if(currSelectedClubMember == null)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000599"));
			return;
		}

		// Picking the current leader is refused before any request is sent.
		if(currSelectedClubMember.UserSerial == MyClubData.MyClubData.LeaderSerial)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000486"));
			return;
		}

		PopupManager.Instant.AddMsgBoxOkCancel(SendChangeLeader, null, Localization.Get("22000487"), GeneralUtils.OK, GeneralUtils.NO);
	}

	private void OnClickAppointAgent()
	{
		if (currSelectedClubMember == null)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22001000"));
			return;
		}

		// Choosing the member who is already agent returns silently, with no toast.
		if (currSelectedClubMember.UserSerial == MyClubData.MyClubData.AgentSerial)
		{
			return;
		}

		// The localized text is formatted with the member's name as its first argument.
		PopupManager.Instant.AddMsgBoxOkCancel(SendAppointAgent, null, string.Format(Localization.Get("22001001"), currSelectedClubMember.Name), GeneralUtils.OK, GeneralUtils.NO);
	}

	private void SendChangeLeader()
	{
		NetworkSession.Instant.On_rq_delegate_master(currSelectedClubMember.UserSerial);
		PopupManager.Instant.AddLoadingScreen(true);		
	}

	private void SendAppointAgent()
	{
		// Unlike kick and leader change, this request shows no loading screen.
		NetworkSession.Instant.On_rq_set_agent(currSelectedClubMember.UserSerial);
	}

	private void ChangeLeaderResult(rs_delegate_master Data)
	{
		switch (Data.result)
		{
			case 0:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000488"));
				ReferenceManager.ShowMyClubMenuFromManagement();
				break;
			case 1:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000489"));
				break;
			case 2:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000490"));
				break;
			case 3:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22000491"));
				break;
		}
	}

	private void NET_RS_SET_AGENT(rs_set_agent Protocol)
	{
		// Codes outside 0 to 4 show nothing.
		switch (Protocol.result)
		{
			case 0:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22001003"));
				ReferenceManager.ShowMyClubMenuFromManagement();
				break;
			case 1:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22001004"));
				break;
			case 2:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22001005"));
				break;
			case 3:
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22001006"));
				break;
			case 4: // Target has another agent
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22001007"));
				break;
		}
	}

	public void ResetToTop()
	{
		VP.ScrollView.ResetPosition();
	}
}
