/*
 * Drives the main lobby's center menu. The constructor wires some view buttons straight to
 * ReferenceManager menus and the rest to QueueNewMenu, and keeps the lobby model and the account
 * profile. A queued click first passes a content-lock check and then hides the lobby; when the
 * move-out finishes, AfterMoveOut opens the menu for the remembered button and sends click
 * analytics to Flurry and Firebase. ShowView refreshes per-visit state (equipment alarm, club
 * info, equipped character, arena shop) and may request item discount rates, whose one-shot
 * handler places the sale balloon.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using LordeTec;

public class CenterLobbyController : LobbyMenuController
{
	/// <summary>
	/// Its values equal the shop indices NET_RS_ITEM_DISCOUNT_RATE switches on; cash_1 to cash_3
	/// feed the first rate and cash_4 the second.
	/// </summary>
	private enum CashIdx
	{
		cash_1 = 100401,
		cash_2 = 100402,
		cash_3 = 100403,
		cash_4 = 100431
	}

	/// <summary>
	/// Its values equal shop indices in the discount handler; crystal_1 to crystal_3 feed the first
	/// rate and crystal_4 the second.
	/// </summary>
	private enum CrystalIdx
	{
		crystal_1 = 100411,
		crystal_2 = 100412,
		crystal_3 = 100413,
		crystal_4 = 100441
	}

	public CenterLobbyVP VP;

	private MainLobbyModel mainLobbyData;

	private ProfileAccount myProfile;

	/// <summary>
	/// Button last clicked through QueueNewMenu, read by AfterMoveOut to pick the next menu and the
	/// analytics event.
	/// </summary>
	private UIButtonX currentButton;

	/// <summary>
	/// Set by QueueNewMenu once the lobby starts hiding; AfterMoveOut acts only while it is true
	/// and clears it at the end.
	/// </summary>
	private bool isNewMenuQueued;

	private bool IsPartOfClub;

	/// <summary>
	/// Lazily filled by ContentLocks(); index 0 is the 3-cushion lock overlay, 1 the 8-ball one,
	/// and 2 and 3 stay null.
	/// </summary>
	private GameObject[] contentLocks;

	/// <summary>
	/// Cleared on each check and given at most one value, the equipped cue's upgrade check, so the
	/// alarm shows only when that value is true.
	/// </summary>
	private HashSet<bool> showMyEquipmentAlarm = new HashSet<bool>();

	public CenterLobbyController(CenterLobbyVP lobbyMenuVP)
		: base(lobbyMenuVP)
	{
		// Static hook; Unsubscribe detaches it again.
		ReferenceManager.CheckEquipmentAlarm += CheckMyEquipmentAlarm;
		VP = lobbyMenuVP;
		VP.RankingButton.Clicked += ReferenceManager.ShowRankingMenu;
		VP.RankingButton2.Clicked += ReferenceManager.ShowRankingMenu;
		VP.AchievementMenuButton.Clicked += ReferenceManager.ShowShotClipMenuPopup;
		VP.PostMenuButton.Clicked += ReferenceManager.ShowReceivePostMenu;
		VP.FriendMenuButton.Clicked += ReferenceManager.ShowFriendMenu;
		VP.CouponButton.Clicked += ReferenceManager.ShowCouponRegisterPopup;
		VP.ClubChatButton.Clicked += OnClickClubChat;
		VP.TranscendButton.Clicked += OnclickTranscendButton;
		// Every button in this list goes through QueueNewMenu, so it is lock-checked on click and
		// opens its menu only after the lobby has moved out.
		UIButtonX[] array = new UIButtonX[15]
		{
			VP.MyEquipmentButton,
			VP.LibraryButton,
			VP.ShopButton,
			VP.Match3Cushion1V1Button,
			VP.Match8Ball1V1Button,
			VP.ClubBattleButton,
			VP.TrophyShopButton,
			VP.SingleMissionButton,
			VP.ClubButton,
			VP.CharButton,
			VP.CharEmpty,
			VP.ArenaButton,
			VP.ArenaShop,
			VP.ClubTournament,
			VP.ProfileButton
		};
		foreach (UIButtonX obj in array)
		{
			obj.Clicked += QueueNewMenu;
		}
		mainLobbyData = UIModelManager.MainLobbyModel;
		myProfile = NetData.Instant.AccountProfile.account;
		// Overlays are set only here, so they reflect level and stage at construction;
		// QueueNewMenu rechecks the live values on each click.
		if (!DebuggingOptions.TurnTutorialOff && TutorialManager.IsSingleMissionClear)
		{
			LockState();
		}
		ShopProducts.Instant.RegisterAlarmEnterShop(VP.ShopAlarmSwitch);
		mainLobbyData.CheckShopAlarmSwitch = true;
		VP.FriendInviteAlarm.SetActive(PAM.Instant.isEnableLinkFriend());
		VP.NewModeAlarm.SetActive(PAM.Instant.isEnableNewmodeAlarm());
		// Runs once now; ShowView and the ReferenceManager hook run it again later.
		CheckMyEquipmentAlarm();
		OSSpecifics();
	}

	public override void Unsubscribe()
	{
		// Detach the static hook so this controller is no longer called through it after teardown.
		ReferenceManager.CheckEquipmentAlarm -= CheckMyEquipmentAlarm;
		base.Unsubscribe();
	}

	private void OSSpecifics()
	{
		VP.CouponButton.gameObject.SetActive(true);
		// Re-lays the bottom grid with the fixed cell width after the coupon button is made
		// visible.
		VP.BottomButtonGrid.cellWidth = 115f;
		VP.BottomButtonGrid.Reposition();
	}

	public override void ShowView()
	{
		base.ShowView();
		CheckMyEquipmentAlarm();
		UpdateClubInfo();
		VP.RaceModeAlarm.SetActive(mainLobbyData.IsRaceModeEventActive);
		if (PAM.Instant.isArenaShopEnable())
		{
			VP.ArenaShop.gameObject.SetActive(true);
			// The balloon stays hidden until the discount response says otherwise, so a sale from
			// an earlier visit does not linger.
			VP.ArenaShop.transform.FindChild("SaleBalloon").gameObject.SetActive(false);
			// Subscribed on each show; the handler detaches itself after one response.
			NetworkSession.Instant.Event.rs_item_discount_rate_event += NET_RS_ITEM_DISCOUNT_RATE;
			NetworkSession.Instant.On_rq_item_discount_rate();
		}
		else
		{
			VP.ArenaShop.gameObject.SetActive(false);
		}
		VP.ClubTournament.gameObject.SetActive(PAM.Instant.isEnableClubTournamentDirectButton());
		CheckCharacterInfo();
	}

	public override void HideView()
	{
		// Closes the global chat before the base hide runs.
		GlobalChattingManager.Instant.Close();
		base.HideView();
	}

	protected override void AfterMoveOut()
	{
		base.AfterMoveOut();
		// Only a move-out started by QueueNewMenu opens a menu here.
		if (!isNewMenuQueued)
		{
			return;
		}
		VP.BG2.SetActive(false);
		if (currentButton == VP.MyEquipmentButton)
		{
			ReferenceManager.ShowMyEquipmentMenu();
		}
		else if (currentButton == VP.LibraryButton)
		{
			ReferenceManager.ShowLibraryMenu();
		}
		else if (currentButton == VP.ClubButton)
		{
			ReferenceManager.ShowClubMenu();
		}
		else if (currentButton == VP.ShopButton)
		{
			ReferenceManager.ShowShopMenu();
		}
		else if (currentButton == VP.Match3Cushion1V1Button)
		{
			ReferenceManager.ShowRoomSelectionMenu(RoomSelectionType.Room3Cushion, EnterType.MainLobby);
		}
		else if (currentButton == VP.Match8Ball1V1Button)
		{
			ReferenceManager.ShowRoomSelectionMenu(RoomSelectionType.Room8Ball, EnterType.MainLobby);
		}
		else if (currentButton == VP.TrophyShopButton)
		{
			ReferenceManager.ShowPvPShopMenu();
		}
		else if (currentButton == VP.SingleMissionButton)
		{
			ReferenceManager.ShowSingleMissionMenu();
		}
		else if (currentButton == VP.CharButton || currentButton == VP.CharEmpty)
		{
			ReferenceManager.ShowMyCharacterMenu();
		}
		else if (currentButton == VP.ArenaButton)
		{
			ReferenceManager.ShowArenaMenu();
		}
		else if (currentButton == VP.ArenaShop)
		{
			ReferenceManager.ShowArenaShop();
		}
		else if (currentButton == VP.ClubBattleButton)
		{
			ReferenceManager.ShowClubBattleChoiceMenu();
		}
		else if (currentButton == VP.ClubTournament)
		{
			ReferenceManager.ShowClubTournamentMenu();
		}
		else if (currentButton == VP.ProfileButton)
		{
			ReferenceManager.ShowMyProfileMenu();
		}
		// Analytics run after the menu opens, as a second chain keyed on the same button; Library,
		// TrophyShop, the character cards and ClubTournament have no branch and log nothing.
		if (currentButton == VP.ProfileButton)
		{
			FlurryEvent.SendFlurryEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Mystatus.EventName, LOBBY.Mystatus.Name.Mystatus.ToString(), "Click");
		}
		else if (currentButton == VP.ClubButton)
		{
			FlurryEvent.SendFlurryEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club.ToString(), "Click");
			// The extra event's label depends on whether the account's guild serial, read live
			// from NetData, is non-zero.
			if (NetData.Instant.AccountProfile.account.guildSerial != 0)
			{
				FlurryEvent.SendFlurryEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club.ToString(), "가입");
				ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club.ToString(), "가입");
			}
			else
			{
				FlurryEvent.SendFlurryEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club.ToString(), "미가입");
				ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club.ToString(), "미가입");
			}
		}
		else if (currentButton == VP.MyEquipmentButton)
		{
			FlurryEvent.SendFlurryEvent(LOBBY.MyEquipment.EventName, LOBBY.MyEquipment.Name.MyEquipment.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.MyEquipment.EventName, LOBBY.MyEquipment.Name.MyEquipment.ToString(), "Click");
		}
		else if (currentButton == VP.ShopButton)
		{
			FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Shop.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Shop.ToString(), "Click");
		}
		else if (currentButton == VP.ArenaShop)
		{
			FlurryEvent.SendFlurryEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.SpecialShop.EventName, LOBBY.SpecialShop.Name.SpecialShop.ToString(), "Click");
		}
		else if (currentButton == VP.Match3Cushion1V1Button)
		{
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Match_4ball.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Match_4ball.ToString(), "Click");
		}
		else if (currentButton == VP.Match8Ball1V1Button)
		{
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Match_8ball.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Match_8ball.ToString(), "Click");
		}
		else if (currentButton == VP.ClubBattleButton)
		{
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.ClubVS.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.ClubVS.ToString(), "Click");
		}
		else if (currentButton == VP.ArenaButton)
		{
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.ArenaVS.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.ArenaVS.ToString(), "Click");
		}
		else if (currentButton == VP.SingleMissionButton)
		{
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Singlemode.ToString(), "Click");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Singlemode.ToString(), "Click");
		}
		// Reset so a later move-out without a queued click opens nothing.
		isNewMenuQueued = false;
	}

	private void QueueNewMenu()
	{
		// UIButtonX.current identifies which of the shared-handler buttons fired.
		currentButton = UIButtonX.current;
		ConfigContents content;
		int contentLockIndex;
		if (currentButton == VP.Match8Ball1V1Button)
		{
			contentLockIndex = 1;
			content = ConfigContents.Ball8_1VS1;
		}
		else if (currentButton == VP.Match3Cushion1V1Button)
		{
			contentLockIndex = 0;
			content = ConfigContents.Cushion3_1VS1;
		}
		else
		{
			// Any other button gets index 99, which ContentLockedStateNotification treats as
			// unlocked without looking at the content value.
			contentLockIndex = 99;
			content = ConfigContents.Tournament;
		}
		// When locked, a toast has already been shown and the click is dropped without hiding the
		// lobby.
		if (ContentLockedStateNotification(content, contentLockIndex))
		{
			return;
		}
		if (currentButton == VP.CharEmpty || currentButton == VP.CharButton)
		{
			// With no owned characters a toast is shown and the lobby stays open.
			if (NetData.Instant.MyCharacterData.Count == 0)
			{
				string titleLabel = Localization.Get("22010018");
				PopupManager.Instant.AddToastMsg(null, titleLabel);
				return;
			}
		}
		// The actual menu opens later in AfterMoveOut, which reads currentButton.
		ReferenceManager.HideMainLobbyMenu();
		isNewMenuQueued = true;
	}

	private void UnderDevelopmentPopup()
	{
		JSONNode shotRecordRootNode = ShotRecordManager.Instant.GetShotRecordRootNode(0);
		if (shotRecordRootNode != null)
		{
			GlobalGameData.Instant.CurrentRoomIndex = ShotRecordManager.Instant.GetShotRecordRoomIndex(shotRecordRootNode);
			GlobalGameData.Instant.gameMode = ShotRecordManager.Instant.GetShotRecordGameMode(shotRecordRootNode);
			GlobalGameData.Instant.matchType = ShotRecordManager.Instant.GetShotRecordMatchType(shotRecordRootNode);
			NetData.Instant.MatchEntryFee = ShotRecordManager.Instant.GetShotRecordMatchEntryFee(shotRecordRootNode);
			ShotRecordManager.Instant.SetReplyRootNode(shotRecordRootNode);
			GeneralUtils.GameStart(true, false);
		}
		PopupManager.Instant.AddToastMsg(null, Localization.Get("11500008"));
	}

	private void OnClickClubChat()
	{
		// A zero guild serial means no club, so chat is refused; otherwise the button toggles the
		// main chat UI open or closed.
		if (myProfile.guildSerial == 0)
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000589"));
		}
		else if (GlobalChattingManager.Verify() && GlobalChattingManager.Instant.IsActiveMainUI())
		{
			GlobalChattingManager.Instant.Close();
		}
		else
		{
			GlobalChattingManager.Instant.OpenMainUI();
		}
	}

	private void UpdateClubInfo()
	{
		// Membership is recomputed on each show from the guild serial.
		IsPartOfClub = myProfile.guildSerial != 0;
		VP.MyClub.SetActive(IsPartOfClub);
		if (IsPartOfClub)
		{
			VP.ClubName.text = UIModelManager.MyClub.MyClubData.Name;
			VP.ClubEmblem.spriteName = UIModelManager.MyClub.MyClubData.EmblemSprite;
			GeneralUtils.BorderSetting(false, VP.ClubBorder, UIModelManager.MyClub.MyClubData.EmblemBorder);
		}
		// Looked up by absolute scene path; if Find returns null the label is left unchanged.
		GameObject gameObject = GameObject.Find("UI Root Lobby/Camera/MainLobbyUI/MainMenu/CenterAnchor/Center/RightCenter/Buttons/ClubBattleButton/L_TitleLabel");
		if (gameObject != null)
		{
			gameObject.GetComponent<UILabel>().text = ((!IsPartOfClub) ? string.Empty : UIModelManager.MyClub.MyClubData.Name);
		}
	}

	private GameObject[] ContentLocks()
	{
		if (contentLocks != null)
		{
			return contentLocks;
		}
		// Slots 2 and 3 have no button, so they stay null; only indices 0 and 1 hold overlays.
		contentLocks = new GameObject[4];
		UIButtonX[] array = new UIButtonX[4]
		{
			VP.Match3Cushion1V1Button,
			VP.Match8Ball1V1Button,
			null,
			null
		};
		for (int i = 0; i < contentLocks.Length; i++)
		{
			if (!(array[i] == null))
			{
				contentLocks[i] = array[i].transform.FindChild("ContentsLock").gameObject;
			}
		}
		return contentLocks;
	}

	private void LockState()
	{
		// Only the two 1v1 modes have overlays, each made active when ContentLockCheck reports
		// locked; SingleMission and other values change nothing.
		ConfigContents[] values = GeneralUtils.GetValues<ConfigContents>();
		foreach (ConfigContents configContents in values)
		{
			switch (configContents)
			{
			case ConfigContents.Cushion3_1VS1:
				ContentLocks()[0].SetActive(ContentLockCheck(configContents, 0));
				break;
			case ConfigContents.Ball8_1VS1:
				ContentLocks()[1].SetActive(ContentLockCheck(configContents, 1));
				break;
			case ConfigContents.SingleMission:
				break;
			}
		}
	}

	private bool ContentLockCheck(ConfigContents content, int contentLockIndex)
	{
		// The label checks run in order and each overwrites the last, so the shown reason is the
		// last that applies: production lock, then stage, then level. Example: unlock level 10 at
		// player level 8 with the stage met shows the level text with 10 filled in.
		if (PAM.Instant.GetContentsUnlockLevel(content) > myProfile.lv)
		{
			ContentLocks()[contentLockIndex].transform.FindChild("LockLabel").GetComponent<UILabel>().text = string.Format(Localization.Get("22000261"), PAM.Instant.GetContentsUnlockLevel(content));
		}
		if (PAM.Instant.GetContentUnlockStageClear(content) > NetData.Instant.GetLastMissionStage(1))
		{
			ContentLocks()[contentLockIndex].transform.FindChild("LockLabel").GetComponent<UILabel>().text = Localization.Get("22000262");
		}
		if (PAM.Instant.GetContentsStatus(content) == ConfigContentsStatus.Dev || NetData.Instant.LobbyBlock[contentLockIndex])
		{
			ContentLocks()[contentLockIndex].transform.FindChild("LockLabel").GetComponent<UILabel>().text = UIDefine.ProductionLockString;
		}
		// Locked is true unless all four pass: level reached, stage reached, status not Dev and
		// lobby not blocked; the result is stored in the model at the content's enum value and
		// returned.
		mainLobbyData.ContentLockStatus()[(int)content] = ((PAM.Instant.GetContentsUnlockLevel(content) <= myProfile.lv && PAM.Instant.GetContentUnlockStageClear(content) <= NetData.Instant.GetLastMissionStage(1) && PAM.Instant.GetContentsStatus(content) != ConfigContentsStatus.Dev && !NetData.Instant.LobbyBlock[contentLockIndex]) ? false : true);
		return mainLobbyData.ContentLockStatus()[(int)content];
	}

	private bool ContentLockedStateNotification(ConfigContents content, int contentLockIndex)
	{
		// 99 marks buttons that have no lock.
		if (contentLockIndex == 99)
		{
			return false;
		}
		// Checks stop at the first failure, in order Dev, lobby block, level, stage, so at most
		// one toast shows per click; here the earliest reason wins, unlike the label order in
		// ContentLockCheck.
		ConfigContentsStatus contentsStatus = PAM.Instant.GetContentsStatus(content);
		if (contentsStatus == ConfigContentsStatus.Dev)
		{
			PopupManager.Instant.AddToastMsg(null, UIDefine.ProductionLockString);
			return true;
		}
		if (NetData.Instant.LobbyBlock[contentLockIndex])
		{
			PopupManager.Instant.AddToastMsg(null, UIDefine.ProductionLockString);
			return true;
		}
		if (PAM.Instant.GetContentsUnlockLevel(content) > myProfile.lv)
		{
			PopupManager.Instant.AddToastMsg(null, string.Format(Localization.Get("22000263"), PAM.Instant.GetContentsUnlockLevel(content)));
			return true;
		}
		if (PAM.Instant.GetContentUnlockStageClear(content) > NetData.Instant.GetLastMissionStage(1))
		{
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000264"));
			return true;
		}
		return false;
	}

	private void CheckMyEquipmentAlarm()
	{
		// Skipped while the cue model reports a first load, leaving the alarm as it was.
		if (LordeTec.CueModel.FirstLoad)
		{
			return;
		}
		showMyEquipmentAlarm.Clear();
		CueData value = null;
		// Looked up by the equipped cue serial; when it is missing the set stays empty, the alarm
		// turns off, and the equipped and owned serials are written to the log.
		if (LordeTec.CueModel.MyCueData.TryGetValue(NetData.Instant.AccountProfile.account.equippedCueSerial, out value))
		{
			showMyEquipmentAlarm.Add(CueUtils.CueUpgradeCheck(value));
		}
		else
		{
			LogFile.Write("[소지 중인 큐 중에서 장착된 큐가 없음!]");
			LogFile.Write("장착 : " + NetData.Instant.AccountProfile.account.equippedCueSerial);
			foreach (long key in LordeTec.CueModel.MyCueData.Keys)
			{
				LogFile.Write("소지 : " + key);
			}
		}
		VP.MyEquipmentAlarm.SetActive(showMyEquipmentAlarm.Contains(true));
	}

	private void CheckCharacterInfo()
	{
		// Only slot 0 of the equipped character serials drives the card; serial 0 or a serial not
		// in the owned data shows the empty placeholder instead.
		if (myProfile.equippedcharSerial[0] != 0L && NetData.Instant.MyCharacterData.ContainsKey(myProfile.equippedcharSerial[0]))
		{
			VP.CharButton.gameObject.SetActive(true);
			VP.CharEmpty.gameObject.SetActive(false);
			CharacterData characterData = NetData.Instant.MyCharacterData[myProfile.equippedcharSerial[0]];
			characterData.isFocusStatus = true;
			Transform transform = VP.CharButton.transform;
			VP.CharButton.GetComponent<CharacterCardVP>().CustomModifyMetaData(false, false, false, false, true);
			VP.CharButton.GetComponent<CharacterCardVP>().Set(characterData);
			VP.CharButton.GetComponent<CharacterCardVP>().isEquip.SetActive(false);
			VP.CharButton.GetComponent<CharacterCardVP>().ResizeParticleFX(transform.localScale.x);
		}
		else
		{
			VP.CharButton.gameObject.SetActive(false);
			VP.CharEmpty.gameObject.SetActive(true);
		}
		// The badge is cleared first; the loop over indices 0 to 2 turns it on at the first
		// possible level-up or evolution and returns, otherwise it stays off.
		bool active = false;
		VP.CharEventCheck.SetActive(active);
		for (int i = 0; i < 3; i++)
		{
			active = CharacterUtils.isCharLevelUpPossible(i);
			if (active)
			{
				VP.CharEventCheck.SetActive(active);
				return;
			}
			active = CharacterUtils.isCharEvolutionPossible(i);
			if (active)
			{
				VP.CharEventCheck.SetActive(active);
				return;
			}
		}
	}

	private void OnclickTranscendButton()
	{
		// This shortcut bypasses QueueNewMenu, so there is no content-lock check and
		// isNewMenuQueued is untouched; it opens equipment, sets the equipped cue as the upgrade
		// target, shows the upgrade menu, then forces the transcend view.
		ReferenceManager.HideMainLobbyMenu();
		ReferenceManager.ShowMyEquipmentMenu();
		UIModelManager.UpgradeMenu.SetCurrentCueData(LordeTec.CueModel.MyEquippedCueData());
		ReferenceManager.ShowCueUpgradeMenu();
		ReferenceManager.ForceShowCueTranscendMenu();
		FlurryEvent.SendFlurryEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend.ToString(), "Click");
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend.ToString(), "Click");
	}

	private void NET_RS_ITEM_DISCOUNT_RATE(rs_item_discount_rate Protocol)
	{
		// num keeps the latest positive rate among cash_1 to cash_3 and crystal_1 to crystal_3,
		// num2 the latest among cash_4 and crystal_4; zero or negative rates never overwrite.
		int num = 0;
		int num2 = 0;
		// shopGroupType, shopIndex and discountRate are read as parallel lists indexed by i;
		// entries whose group type is not 9 are skipped.
		for (int i = 0; i < Protocol.shopGroupType.Count; i++)
		{
			if (Protocol.shopGroupType[i] != 9)
			{
				continue;
			}
			switch (Protocol.shopIndex[i])
			{
			case 100401:
				if (Protocol.discountRate[i] > 0)
				{
					num = Protocol.discountRate[i];
				}
				break;
			case 100402:
				if (Protocol.discountRate[i] > 0)
				{
					num = Protocol.discountRate[i];
				}
				break;
			case 100403:
				if (Protocol.discountRate[i] > 0)
				{
					num = Protocol.discountRate[i];
				}
				break;
			case 100431:
				if (Protocol.discountRate[i] > 0)
				{
					num2 = Protocol.discountRate[i];
				}
				break;
			case 100411:
				if (Protocol.discountRate[i] > 0)
				{
					num = Protocol.discountRate[i];
				}
				break;
			case 100412:
				if (Protocol.discountRate[i] > 0)
				{
					num = Protocol.discountRate[i];
				}
				break;
			case 100413:
				if (Protocol.discountRate[i] > 0)
				{
					num = Protocol.discountRate[i];
				}
				break;
			case 100441:
				if (Protocol.discountRate[i] > 0)
				{
					num2 = Protocol.discountRate[i];
				}
				break;
			}
		}
		// With both rates set the larger is shown (num on a tie) under one box label, and a single
		// rate uses its own box label. Example: num 10 and num2 20 show 20. A shown balloon moves
		// ClubTournament to y 70; with no discount the balloon hides and it returns to y 30.
		if (num > 0 && num2 > 0)
		{
			if (num2 > num)
			{
				VP.ArenaShop.transform.FindChild("SaleBalloon").gameObject.SetActive(true);
				VP.ArenaShop.transform.FindChild("SaleBalloon/percent").GetComponent<UILabel>().text = string.Format(Localization.Get("22030509"), num2);
				VP.ArenaShop.transform.FindChild("SaleBalloon/box").GetComponent<UILabel>().text = Localization.Get("22102000");
				VP.ClubTournament.transform.localPosition = new Vector3(VP.ClubTournament.transform.localPosition.x, 70f, 0f);
			}
			else
			{
				VP.ArenaShop.transform.FindChild("SaleBalloon").gameObject.SetActive(true);
				VP.ArenaShop.transform.FindChild("SaleBalloon/percent").GetComponent<UILabel>().text = string.Format(Localization.Get("22030509"), num);
				VP.ArenaShop.transform.FindChild("SaleBalloon/box").GetComponent<UILabel>().text = Localization.Get("22102000");
				VP.ClubTournament.transform.localPosition = new Vector3(VP.ClubTournament.transform.localPosition.x, 70f, 0f);
			}
		}
		else if (num > 0)
		{
			VP.ArenaShop.transform.FindChild("SaleBalloon").gameObject.SetActive(true);
			VP.ArenaShop.transform.FindChild("SaleBalloon/percent").GetComponent<UILabel>().text = string.Format(Localization.Get("22030509"), num);
			VP.ArenaShop.transform.FindChild("SaleBalloon/box").GetComponent<UILabel>().text = Localization.Get("22102002");
			VP.ClubTournament.transform.localPosition = new Vector3(VP.ClubTournament.transform.localPosition.x, 70f, 0f);
		}
		else if (num2 > 0)
		{
			VP.ArenaShop.transform.FindChild("SaleBalloon").gameObject.SetActive(true);
			VP.ArenaShop.transform.FindChild("SaleBalloon/percent").GetComponent<UILabel>().text = string.Format(Localization.Get("22030509"), num2);
			VP.ArenaShop.transform.FindChild("SaleBalloon/box").GetComponent<UILabel>().text = Localization.Get("22102001");
			VP.ClubTournament.transform.localPosition = new Vector3(VP.ClubTournament.transform.localPosition.x, 70f, 0f);
		}
		else
		{
			VP.ArenaShop.transform.FindChild("SaleBalloon").gameObject.SetActive(false);
			VP.ClubTournament.transform.localPosition = new Vector3(VP.ClubTournament.transform.localPosition.x, 30f, 0f);
		}
		// One-shot: detaches itself so the next ShowView subscription does not stack handlers.
		NetworkSession.Instant.Event.rs_item_discount_rate_event -= NET_RS_ITEM_DISCOUNT_RATE;
	}
}
