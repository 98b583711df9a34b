/*
 * Drives a full-screen menu built from a ComponentMenuVP. Showing it registers the menu in
 * BackButtonManager.ActiveMenus, sets up the top bar and runs a move-in: the middle fades in while
 * the top and bottom bars slide from their off-screen positions to zero. Closing it unregisters
 * the menu. When the middle fade ends, AfterMoveOut hides the view and picks the next menu from
 * flags shared on BackButtonManager. MovingIn and InFocus gate the calls: ShowView is ignored
 * while in focus, and HideView is ignored while the move-in runs or the menu is inactive.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LordeTec;

public class ComponentMenuController : AnimatedController
{
	//Generic Properties and Methods for View Controller
	private ComponentMenuVP VP;

	#region Animation Properties

	/// <summary>
	/// The middle fade and both slides share this duration, so all three finish together 0.2 s
	/// after a move starts.
	/// </summary>
	protected const float AnimationDuration = 0.2f;
	/// <summary>
	/// Off-screen positions are read once from the tweens' from values in the constructor. Moves in
	/// go from these to Vector3.zero, and moves out go back to them.
	/// </summary>
	private Vector3 outsideBotPos;
	private Vector3 outsideTopPos;

	/// <summary>
	/// True from the start of MoveInAnimation until the middle fade finishes. While it is set,
	/// HideView does nothing, so a close click cannot cut the entrance short.
	/// </summary>
	protected bool MovingIn;
	/// <summary>
	/// Set when the move-in starts and cleared when the move-out starts. While it is set, ShowView
	/// returns early, so showing a visible menu again adds no second entry to ActiveMenus.
	/// </summary>
	protected bool InFocus;

	#endregion

	#region Constructors

	public ComponentMenuController(ComponentMenuVP vp)
	{
		VP = vp;
		// The exit button closes through HideView, so the same guards apply to it.
		VP.ExitButton.Clicked += HideView;
		// The middle starts fully transparent, so the first move-in fades it from 0 to 1.
		VP.MiddleAnimation.value = 0;
		// The bottom bar is optional, and every use of BottomAnimation checks it for null.
		if (VP.BottomAnimation != null)
			outsideBotPos = VP.BottomAnimation.from;
		outsideTopPos = VP.TopAnimation.from;
	}

	#endregion

	public override void Unsubscribe()
	{
		// Does no cleanup when the back-button manager singleton fails Verify, so teardown does
		// not depend on it.
		if (!MonoSingleton<BackButtonManager>.Verify())
		{
			return;
		}
		if (MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Contains(this))
		{
			MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Remove(this);
		}
	}

	public override void ShowView()
	{
		if (InFocus) {
			return;
		}

		// The menu is registered before the view is shown, and HideView removes it again.
		MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Add(this);

		VP.Show();

		// Restores the shared top bar for this menu: the background becomes fully opaque and the
		// GameModImage under the exit button is hidden. The paths are relative to VP.Top.
		GameObject Obj = VP.Top.transform.FindChild("Ratio/BG").gameObject;
		Obj.GetComponent<UISprite>().alpha = 1;
		VP.Top.transform.FindChild("Ratio/TopLeft/ExitButton(Ratio)/GameModImage").gameObject.SetActive(false);

		// The cash alarm is optional in the hierarchy. When it is present, it is shown only while
		// OnePlusOneEventList contains 11.
		Transform CashEventAlarm = VP.Top.transform.FindChild("Ratio/TopRight/Money(Ratio)/Cash/CashEventAlarm");
		if (CashEventAlarm != null)
		{
			if (MonoSingleton<NetData>.Instant.OnePlusOneEventList.Contains(11))
			{
				CashEventAlarm.gameObject.SetActive(true);
			}
			else
				CashEventAlarm.gameObject.SetActive(false);
		}
		// The base call comes last, after registration and the top-bar setup.
		base.ShowView();
	}

	public override void HideView()
	{
		// Ignored during the move-in or when the menu is already inactive, so an early or repeated
		// close does nothing.
		if (MovingIn || !IsActive) {
			return;
		}
		MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Remove(this);
		base.HideView();
	}

	protected override void MoveInAnimation()
	{
		// The base runs first. The InFocus check below then stops a second move-in from restarting
		// tweens already on screen.
		base.MoveInAnimation();

		if (InFocus)
			return;
		MovingIn = true;
		InFocus = true;
		// The top bar is re-enabled here because AfterMoveOut disables it.
		VP.Top.SetActive (true);

		TweenUtils.Set(VP.MiddleAnimation, 0f, 1f, AnimationDuration, UITweener.Method.Linear);
		if (VP.BottomAnimation != null)
			TweenUtils.Set(VP.BottomAnimation, outsideBotPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseInOut);
		TweenUtils.Set(VP.TopAnimation, outsideTopPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseInOut);

		// EventDelegate.Set replaces whatever callback is on onFinished, so an AfterMoveOut left
		// from an earlier move-out cannot fire at the end of this fade-in.
		EventDelegate.Set(VP.MiddleAnimation.onFinished, AfterMoveIn);
	}

	protected override void MoveOutAnimation()
	{
		base.MoveOutAnimation();

		// Cleared at the start of the move-out, so ShowView is accepted again while the menu is
		// still sliding out.
		InFocus = false;
		TweenUtils.Set(VP.MiddleAnimation, 1f, 0f, AnimationDuration, UITweener.Method.Linear);
		if (VP.BottomAnimation != null)
			TweenUtils.Set(VP.BottomAnimation, Vector3.zero, outsideBotPos, AnimationDuration, UITweener.Method.EaseOut);
		if (VP.TopAnimation != null)
			TweenUtils.Set(VP.TopAnimation, Vector3.zero, outsideTopPos, AnimationDuration, UITweener.Method.EaseOut);

		// The same middle tween now ends in AfterMoveOut instead of AfterMoveIn, so one fade
		// drives both endings.
		EventDelegate.Set(VP.MiddleAnimation.onFinished, AfterMoveOut);
	}

	protected virtual void AfterMoveIn()
	{
		MovingIn = false;
	}

	protected virtual void AfterMoveOut()
	{
		// The view and top bar are hidden first; the rest chooses which menu opens next. The
		// checks run in a fixed order: EnterFriendMatch stops all navigation, then come the club
		// battle, card mode, trophy shop and profile switches, and PreviousMenu comes last. A case
		// that opens a menu returns at once. NONE, and any value without a case, falls through to
		// the next check.
		VP.Top.SetActive(false);
		VP.Hide();

		if (MonoSingleton<BackButtonManager>.Instant.EnterFriendMatch)
			return;

		// Example: ClubTournamentMenu shows the club battle choice menu and sets the switch to
		// ClubBattleChoiceMenu. The next time a ComponentMenuController finishes moving out, that
		// value shows the choice menu again and resets the switch to NONE. ClubTournamentPage and
		// ClubBattle stop navigation without opening anything.
		switch (MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch)
		{
		case BackButtonManager.ClubBattleMenu.NONE:
			break;
		case BackButtonManager.ClubBattleMenu.ClubBattleChoiceMenu:
			MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.NONE;
			ReferenceManager.ShowClubBattleChoiceMenu();
			return;
		case BackButtonManager.ClubBattleMenu.ClubTournamentMenu:
			MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubBattleChoiceMenu;
			ReferenceManager.ShowClubBattleChoiceMenu();
			return;
		case BackButtonManager.ClubBattleMenu.ClubTournamentPage:
		case BackButtonManager.ClubBattleMenu.ClubBattle:
			return;
		case BackButtonManager.ClubBattleMenu.ClubRepresentMenu:
			ReferenceManager.ShowClubRepresent();
			return;
		case BackButtonManager.ClubBattleMenu.ClubSeasonCampinonMenu:
			ReferenceManager.ShowClubSeasonCampMenu();
			return;
		}
		// The switch counts the steps of two-close paths. EQUIP_TO_DAILY opens the shop and moves
		// to RETURN_EQUIP, and the next close opens equipment and resets to NONE. INFO_TO_EQUIP
		// and LIBRARY_CHAR_INFO both lead to RETURN_ROOM_SELECT. That step reopens room selection
		// with its current room and enter types, plus the card mode popup.
		switch (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch)
		{
		case BackButtonManager.CardModeMenu.NONE:
			break;
		case BackButtonManager.CardModeMenu.EQUIP_TO_DAILY:
			ReferenceManager.ShowShopMenu();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.RETURN_EQUIP;
			return;
		case BackButtonManager.CardModeMenu.RETURN_EQUIP:
			ReferenceManager.ShowMyEquipmentMenu();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.NONE;
			return;
		case BackButtonManager.CardModeMenu.INFO_TO_CHAR:
			return;
		case BackButtonManager.CardModeMenu.INFO_TO_EQUIP:
			ReferenceManager.ShowMyEquipmentMenu();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT;
			return;
		case BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT:
			ReferenceManager.ShowRoomSelectionMenu(UIControllerManager.Instant.RoomSelectionMenu.GetRoomType, UIControllerManager.Instant.RoomSelectionMenu.GetEnterType);
			ReferenceManager.ShowPrepareCardmodePopup();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.NONE;
			return;
		case BackButtonManager.CardModeMenu.DAILYSHOP_TO_LIBRARY:
			ReferenceManager.ShowLibraryMenu();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.RETURN_DAILYSHOP;
			return;
		case BackButtonManager.CardModeMenu.RETURN_DAILYSHOP:
			ReferenceManager.ShowShopMenu();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.NONE;
			return;
		case BackButtonManager.CardModeMenu.INFO_CHAR_LIBRARY:
			ReferenceManager.ShowLibraryMenu();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.LIBRARY_CHAR_INFO;
			return;
		case BackButtonManager.CardModeMenu.LIBRARY_CHAR_INFO:
			ReferenceManager.ShowMyCharacterMenu();
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT;
			return;
		}
		// CUE, AVATAR and MESSAGE open the PvP shop on one tab and leave the switch unchanged.
		// Each turns its tab toggle on and then passes it to Toggle_ShopType. PROFILE_TO_TROPHY
		// and TROPHY_TO_PROFILE form a two-step trip back to the profile.
		switch (MonoSingleton<BackButtonManager>.Instant.TrophyShopSwitch)
		{
		case BackButtonManager.TrophyShop.NONE:
			break;
		case BackButtonManager.TrophyShop.CUE:
			ReferenceManager.ShowPvPShopMenu();
			UIControllerManager.Instant.PvPShopMenuVP.Tap_Special.value = true;
			UIControllerManager.Instant.PvPShopMenuVP.Toggle_ShopType(UIControllerManager.Instant.PvPShopMenuVP.Tap_Special);
			return;
		case BackButtonManager.TrophyShop.AVATAR:
			ReferenceManager.ShowPvPShopMenu();
			UIControllerManager.Instant.PvPShopMenuVP.Tap_Avatar.value = true;
			UIControllerManager.Instant.PvPShopMenuVP.Toggle_ShopType(UIControllerManager.Instant.PvPShopMenuVP.Tap_Avatar);
			return;
		case BackButtonManager.TrophyShop.MESSAGE:
			ReferenceManager.ShowPvPShopMenu();
			UIControllerManager.Instant.PvPShopMenuVP.Tap_Messege.value = true;
			UIControllerManager.Instant.PvPShopMenuVP.Toggle_ShopType(UIControllerManager.Instant.PvPShopMenuVP.Tap_Messege);
			return;
		case BackButtonManager.TrophyShop.PROFILE_TO_TROPHY:
			ReferenceManager.ShowPvPShopMenu();
			MonoSingleton<BackButtonManager>.Instant.TrophyShopSwitch = BackButtonManager.TrophyShop.TROPHY_TO_PROFILE;
			return;
		case BackButtonManager.TrophyShop.TROPHY_TO_PROFILE:
			ReferenceManager.ShowMyProfileMenu();
			MonoSingleton<BackButtonManager>.Instant.TrophyShopSwitch = BackButtonManager.TrophyShop.NONE;
			return;
		}
		switch (MonoSingleton<BackButtonManager>.Instant.MyProfileSwich)
		{
		case BackButtonManager.MyProfileMenu.NONE:
			break;
		case BackButtonManager.MyProfileMenu.MyProfileToRoomSelection:
			// Reopens room selection for the stored roomTemp as if entered from the main lobby,
			// then clears the switch.
			ReferenceManager.ShowRoomSelectionMenu(MonoSingleton<BackButtonManager>.Instant.roomTemp, EnterType.MainLobby);
			MonoSingleton<BackButtonManager>.Instant.MyProfileSwich = BackButtonManager.MyProfileMenu.NONE;
			return;
		}
		// With no stored previous menu, the main lobby opens.
		if (MonoSingleton<BackButtonManager>.Instant.PreviousMenu == null)
		{
			ReferenceManager.ShowMainLobbyMenu();
		}
		else
		{
			// Shows the stored menu first; ReturnMenuName then decides what PreviousMenu becomes
			// for the next close. Example: ArenaShopToLibrary sets PreviousMenu to ArenaShop and
			// the name to LibraryToArenaShop. The following close shows ArenaShop and clears both,
			// so the close after that falls back to the main lobby.
			MonoSingleton<BackButtonManager>.Instant.PreviousMenu.ShowView();
			if (string.IsNullOrEmpty(MonoSingleton<BackButtonManager>.Instant.ReturnMenuName))
			{
				// With no name, a return to the shop rewrites PreviousMenu to equipment, so the
				// next close lands on equipment.
				if (MonoSingleton<BackButtonManager>.Instant.PreviousMenu == UIControllerManager.Instant.ShopMenu)
				{
					MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.MyEquipmentMenuComponent;
				}
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("CharacterInvenMenu"))
			{
				// Sends the next close to the character menu. ReturnMainMenu then ends the chain
				// on the close after that.
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.MyCharacterController;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "ReturnMainMenu";
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("CueUpgradeMenu"))
			{
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.MyEquipmentMenuComponent;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "ReturnCueUpgradeMenu";
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ArenaCueUpgradeMenu"))
			{
				// Treated the same as CueUpgradeMenu.
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.MyEquipmentMenuComponent;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "ReturnCueUpgradeMenu";
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("CueTranscendMenu"))
			{
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.MyEquipmentMenuComponent;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "ReturnCueTranscendMenu";
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ReturnMainMenu") ||
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ReturnCueUpgradeMenu") ||
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ReturnCueTranscendMenu"))
			{
				// These names end a chain: clearing PreviousMenu and the name sends the next close
				// to the main lobby, and PreviousMenuSwitch returns to Idle.
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = string.Empty;
				MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.Idle;
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ArenaShopToLibrary"))
			{
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.ArenaShop;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "LibraryToArenaShop";
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("LibraryToArenaShop"))
			{
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = string.Empty;
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ArenaBattleToLibrary"))
			{
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.ArenaMenu;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "LibraryToArenaBattle";
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("LibraryToArenaBattle"))
			{
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = string.Empty;
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("CharacterToTranscend"))
			{
				// Opens equipment and loads the equipped cue into the upgrade model before the
				// upgrade menu is shown. It then forces the transcend menu on top, and the next
				// close returns to the character menu.
				ReferenceManager.ShowMyEquipmentMenu();
				UIModelManager.UpgradeMenu.SetCurrentCueData(CueModel.MyEquippedCueData());
				ReferenceManager.ShowCueUpgradeMenu();
				ReferenceManager.ForceShowCueTranscendMenu();
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.MyCharacterController;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "TranscendToCharacter";
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("TranscendToCharacter"))
			{
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = string.Empty;
			}
			else if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("MyProfile"))
			{
				ReferenceManager.ShowMyProfileMenu();
				MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = string.Empty;
			}
			else
			{
				// An unknown name is cleared and the switch reset, but PreviousMenu is kept, so
				// the next close shows the same menu again.
				MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = string.Empty;
				MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.Idle;
			}
		}
	}
}
