/*
 * Controls the room-selection bottom bar. The constructor subscribes to
 * ReferenceManager.UpdateGeoAddress and wires the profile, post, friend and ranking buttons.
 * Unsubscribe removes the geo handler before the base cleanup. InitData puts a random tip in
 * TipLabel and sets a 0.3 second animation duration. Geo updates later overwrite that same label
 * with the player's location text.
 */
using System;
using UnityEngine;
using LordeTec;

public class BottomRSController : LobbyMenuController
{
	public BottomRSVP VP;

	#region Button Events
	public BottomRSController(BottomRSVP lobbyMenuVP) :
	 base(lobbyMenuVP)
	{
		ReferenceManager.UpdateGeoAddress += UpdateGeoAddress;

		VP = lobbyMenuVP;

		VP.ProfileMenuButton.Clicked += Goto_MyProfile;
		VP.PostMenuButton.Clicked += ReferenceManager.ShowReceivePostMenu;
		VP.FriendMenuButton.Clicked += ReferenceManager.ShowFriendMenu;

		VP.RankingButton.Clicked += ReferenceManager.ShowRankingMenu;
	}
    #endregion
    public override void Unsubscribe()
	{
		ReferenceManager.UpdateGeoAddress -= UpdateGeoAddress;

		base.Unsubscribe();
	}

	#region Base Actions
	protected override void InitData()
	{
		base.InitData();

		// Random.Range with ints excludes the upper bound, so this picks 1 to 19, formatted as two
		// digits: keys 10300401 to 10300419.
		VP.TipLabel.text = Localization.Get($"103004{UnityEngine.Random.Range(1, 20).ToString("D2")}");

		AnimationDuration = 0.3f;
	}
	#endregion

	private void Goto_MyProfile()
	{
		// Records that the profile was opened from room selection, then leaves the room selection
		// menu towards the main lobby.
		MonoSingleton<BackButtonManager>.Instant.MyProfileSwich = BackButtonManager.MyProfileMenu.RoomSelectionToMyProfile;
		ReferenceManager.HideRoomSelectionMenu(ExitType.MainLobby);
	}

	private void UpdateGeoAddress()
	{
		// Despite its name, the flag is true when an address exists. The substring drops as many
		// leading characters as the country name has, so the address must be at least that long.
		bool hasGeoError = ScriptSingleton<PlayerSetting>.Instant.GetGeoAddress().Length > 0;

		if (hasGeoError)
		{
			var subAddress = ScriptSingleton<PlayerSetting>.Instant.GetGeoAddress().Substring(ScriptSingleton<PlayerSetting>.Instant.GetGeoCountryName().Length);
			VP.TipLabel.text = $"{Localization.Get("12600006")}: {subAddress}";
		}
		else
		{
			VP.TipLabel.text = $"{Localization.Get("12600006")}: {Localization.Get("12600011")}";
		}
	}
}
