/*
 * Shows two club tournament players side by side, either as a match the viewer may watch (isNomal
 * true) or as a finished result read from the result field (isNomal false). Show subscribes the
 * observer-entry response handler and Hide removes it, so responses are handled only while the
 * popup is open. Player data comes from the NetData singleton's ClubTournamentUserInfo dictionary,
 * and match rows from its clubTournamentMatchInfo, whose lists tournamentTier, matchSeed, state
 * and observerCnt are read at the same index. Tapping the observer button sends an entry request,
 * and the handler then logs the outcome and either enters the room or shows a toast.
 */
using UnityEngine;
using LordeTec;

public class ClubObserverRoomPopupVP : PopupVP
{
	[Header("Club Tournament VP")]
	public ClubTournamentMenuVP ClubTournamentVP;
	
	[Header("Base")]
	public UILabel Title;
	public UILabel MatchTitle;
	public UILabel TimerLabel;
	public Transform TimerImg;
	public Transform ObserverButton;
	public Transform BottomNotice;
	public UILabel ObserverCountLabel;
	
	[Header("Player 1")]
	public UISprite clubImg;
	public UILabel clubLevel;
	public UILabel clubName;
	public UILabel clubMemberNum;
	public UISprite userRankImg;
	public UILabel userLevel;
	public UITexture userImg;
	public UILabel userName;
	public Transform winner;
	public UISprite clubBorder;
	public UISprite profileBorder;

	[Header("Player 2")] 
	public UISprite clubImg2;
	public UILabel clubLevel2;
	public UILabel clubName2;
	public UILabel clubMemberNum2;
	public UISprite userRankImg2;
	public UILabel userLevel2;
	public UITexture userImg2;
	public UILabel userName2;
	public Transform winner2;
	public UISprite clubBorder2;
	public UISprite profileBorder2;

	[Header("ETC")]
	public int seedNum;
	/// <summary>
	/// Read only by Setting_UnearnedResultInfo, so it must be assigned before Show is called with
	/// isNomal false.
	/// </summary>
	public rs_clubmtr_unearned_result result;
	
	[Header("Unearned")]
	public bool isNomal = true;
	
	public override void Show()
	{
		base.Show();
		
		// Paired with the removal in Hide; two Show calls without a Hide in between add the
		// handler twice, and it then runs twice per response.
		MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_enter_match_observer_event += NET_RS_PVP_ENTER_MATCH_OBSERVER;
		
		if( isNomal == true )
			Setting_ClubTournamentUserInfo();
		else
			Setting_UnearnedResultInfo();
	}
	
	public override void Hide()
	{
		base.Hide();
		
		MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_enter_match_observer_event -= NET_RS_PVP_ENTER_MATCH_OBSERVER;
	}
	
	public void Setting_ClubTournamentUserInfo()
	{
		// The other mode hides the match title and timer, shows a winner stamp and the bottom
		// notice, and whitens the title, so this mode sets each of them back for a reused popup.
		Title.text = Localization.Get("22040065");
		Title.color = new Color32(207, 253, 247, 255);
		winner.gameObject.SetActive(false);
		winner2.gameObject.SetActive(false);
		ObserverButton.gameObject.SetActive(true);
		BottomNotice.gameObject.SetActive(false);
		MatchTitle.gameObject.SetActive(true);
		TimerImg.gameObject.SetActive(true);
		TimerLabel.gameObject.SetActive(true);
		
		// 클럽 서바 1,2
		long player1_serial = ClubTournamentVP.Get_player1_serial() ;
		long player2_serial = ClubTournamentVP.Get_player2_serial() ;
		
		// A side is filled only when its serial is nonzero and already cached in
		// ClubTournamentUserInfo; otherwise it gets the empty placeholder below.
		if( player1_serial != 0 && MonoSingleton<NetData>.Instant.ClubTournamentUserInfo.ContainsKey( player1_serial ) == true )
		{
			ClubTournamentUserInfo info = MonoSingleton<NetData>.Instant.ClubTournamentUserInfo[player1_serial];
			clubImg.spriteName = GeneralUtils.ClubEmblemSprite(info.clubEmblem);
			clubLevel.text = info.clubLv.ToString();
			clubName.text = info.clubName;
			clubMemberNum.text = string.Format( Localization.Get("22040075"), info.clubMemberCount, info.clubMaxMemberCount);
			
			// Only the first byte of grade is used; BitConverter follows machine byte order, so on
			// little-endian devices this is the lowest byte (a grade of 261, 0x105, gives 5).
			byte[] arrBt = System.BitConverter.GetBytes(info.grade);
			userRankImg.spriteName = GeneralUtils.GradeSprite( arrBt[0] );
			userLevel.text = info.userLevel.ToString();
			// The default profile texture is set first, so the slot still has an image if
			// GetOtherPricture does not replace it.
			userImg.mainTexture = ClubTournamentVP.BasicProfile;
			MonoSingleton<NetData>.Instant.GetOtherPricture( userImg, info.avatar, info.profile );
			userName.text = info.nickName;
			// 보더
			GeneralUtils.BorderSetting(false, clubBorder, info.clubBorder);
			GeneralUtils.BorderSetting(true, profileBorder, info.clubBorder);
		}
		else
		{
			// 기본 - 왼쪽
			clubImg.spriteName = "none";
			clubLevel.text = string.Empty;
			clubName.text = string.Empty;
			clubMemberNum.text = string.Empty;
			
			userRankImg.spriteName = "level_1";
			userLevel.text = string.Empty;
			userImg.mainTexture = Resources.Load("GUI/UI_Lobby/avatar_male_profile") as Texture;
			userName.text = string.Empty;
			// 보더
			clubBorder.gameObject.SetActive(false);
			profileBorder.gameObject.SetActive(false);
		}
	
		if( player2_serial != 0 && MonoSingleton<NetData>.Instant.ClubTournamentUserInfo.ContainsKey( player2_serial ) == true )
		{
			ClubTournamentUserInfo info = MonoSingleton<NetData>.Instant.ClubTournamentUserInfo[player2_serial];
			clubImg2.spriteName = GeneralUtils.ClubEmblemSprite(info.clubEmblem);
			clubLevel2.text = info.clubLv.ToString();
			clubName2.text = info.clubName;
			clubMemberNum2.text = string.Format( Localization.Get("22040075"), info.clubMemberCount, info.clubMaxMemberCount);
			
			byte[] arrBt = System.BitConverter.GetBytes(info.grade);
			userRankImg2.spriteName = GeneralUtils.GradeSprite( arrBt[0] );
			userLevel2.text = info.userLevel.ToString();
			userImg2.mainTexture = ClubTournamentVP.BasicProfile;
			MonoSingleton<NetData>.Instant.GetOtherPricture( userImg2, info.avatar, info.profile );
			userName2.text = info.nickName;
			// 보더
			GeneralUtils.BorderSetting(false, clubBorder2, info.clubBorder);
			GeneralUtils.BorderSetting(true, profileBorder2, info.clubBorder);
		}
		else
		{
			// 기본 - 오른쪽
			clubImg2.spriteName = "none";
			clubLevel2.text = string.Empty;
			clubName2.text = string.Empty;
			clubMemberNum2.text = string.Empty;
			
			userRankImg2.spriteName = "level_1";
			userLevel2.text = string.Empty;
			userImg2.mainTexture = Resources.Load("GUI/UI_Lobby/avatar_male_profile") as Texture;
			userName2.text = string.Empty;
			// 보더
			clubBorder2.gameObject.SetActive(false);
			profileBorder2.gameObject.SetActive(false);
		}
		
		// Stays 0 unless the room's tier is the live tier and a matching match row is found below.
		int observerCnt = 0;
		rs_clubmtr_match_info ClubTournamentMatchInfoData = MonoSingleton<NetData>.Instant.clubTournamentMatchInfo;
		
		// The room counts as live only when CurrMatchTier is nonzero and equals RoomMatchTier;
		// only then is the button green and its collider enabled so taps reach
		// OnClick_ObserverButton.
		if( ClubTournamentVP.CurrMatchTier != 0 && ClubTournamentVP.CurrMatchTier == ClubTournamentVP.RoomMatchTier)
		{
			// 매치 정보
			ObserverButton.GetComponent<UISprite>().spriteName = "btn_common_green";
			ObserverButton.GetComponent<BoxCollider2D>().enabled = true;
			
			int tier = ClubTournamentVP.RoomMatchTier;
			TimerLabel.transform.localPosition = new Vector3(22, 80, 0);
			TimerImg.gameObject.SetActive(true);
			
			// Tiers 1 to 4 put 32, 16, 8 or 4 into a localized template, and 5 uses the final's
			// own strings; match state 1 or 2 picks the template, and any other state leaves
			// MatchTitle with its previous text.
			switch( tier )
			{
			case 0:	// 본선 진출 확정자 예선 탈락
				MatchTitle.text = Localization.Get("22040071");
				break;
			case 1: // 32강
				if(	ClubTournamentVP.Get_MatchState() == 1 )
					MatchTitle.text = string.Format(Localization.Get("22040018"), 32);
				else if( ClubTournamentVP.Get_MatchState() == 2 )
					MatchTitle.text = string.Format(Localization.Get("22040019"), 32);
				break;
			case 2: // 16강
				if(	ClubTournamentVP.Get_MatchState() == 1 )
					MatchTitle.text = string.Format(Localization.Get("22040018"), 16);
				else if( ClubTournamentVP.Get_MatchState() == 2 )
					MatchTitle.text = string.Format(Localization.Get("22040019"), 16);
				break;
			case 3: // 8강
				if(	ClubTournamentVP.Get_MatchState() == 1 )
					MatchTitle.text = string.Format(Localization.Get("22040018"), 8);
				else if(	ClubTournamentVP.Get_MatchState() == 2 )
					MatchTitle.text = string.Format(Localization.Get("22040019"), 8);
				break;
			case 4: // 4강
				if(	ClubTournamentVP.Get_MatchState() == 1 )
					MatchTitle.text = string.Format(Localization.Get("22040018"), 4);
				else if(	ClubTournamentVP.Get_MatchState() == 2 )
					MatchTitle.text = string.Format(Localization.Get("22040019"), 4);
				break;
			case 5: // 결승
				if(	ClubTournamentVP.Get_MatchState() == 1 )
					MatchTitle.text = Localization.Get("22040020");
				else if(	ClubTournamentVP.Get_MatchState() == 2 )
					MatchTitle.text = Localization.Get("22040021");
				break;
			}
			
			// The first row whose tier and seed both match supplies the count. The serial is cast
			// to sbyte before comparing, so values above 127 wrap (130 becomes -126).
			for(int i=0; i<ClubTournamentMatchInfoData.matchSeed.Count; i++)
			{
				// 해당 매치에 observer 인원 산출 및 표시
				if( ClubTournamentMatchInfoData.tournamentTier[i] == ClubTournamentVP.CurrMatchTier && 
					ClubTournamentMatchInfoData.matchSeed[i] == (sbyte)ClubTournamentVP.Get_MatchSerial() )
				{
						observerCnt = ClubTournamentMatchInfoData.observerCnt[i];
						break;
				}
			}
		}
		else
		{
			// 매치 정보
			ObserverButton.GetComponent<UISprite>().spriteName = "btn_common_gray";
			ObserverButton.GetComponent<BoxCollider2D>().enabled = false;
			MatchTitle.gameObject.SetActive(true);
			
			// For tier 0 the timer icon stays and the label sits at x 22 beside it; for other
			// tiers the label gets a fixed text and moves to x 0 because the icon is hidden.
			if(ClubTournamentVP.RoomMatchTier == 0)
			{
				MatchTitle.text = Localization.Get("22040071");
				TimerLabel.transform.localPosition = new Vector3(22, 80, 0);
				TimerImg.gameObject.SetActive(true);
			}
			else
			{
				TimerLabel.text = Localization.Get("22040051");
				TimerLabel.transform.localPosition = new Vector3(0, 80, 0);
				TimerImg.gameObject.SetActive(false);
				
				switch( ClubTournamentVP.RoomMatchTier )
				{
				case 1: // 32강
					// The bracketed hex prefix is an NGUI colour tag, so only the round number is
					// drawn in that colour.
					MatchTitle.text = string.Format(Localization.Get("22040017"), "[F9F66DFF]32");
					break;
				case 2: // 16강
					MatchTitle.text = string.Format(Localization.Get("22040017"), "[F9F66DFF]16");
					break;
				case 3: // 8강
					MatchTitle.text = string.Format(Localization.Get("22040017"), "[F9F66DFF]8");
					break;
				case 4: // 4강
					MatchTitle.text = string.Format(Localization.Get("22040017"), "[F9F66DFF]4");
					break;
				case 5: // 결승
					MatchTitle.text = "[F9F66DFF]" + Localization.Get("22040007");
					break;
				}
			}
		}
		
		// Fills the template with the found count and the menu's maximum, for example 3 and 10.
		ObserverCountLabel.text = string.Format(Localization.Get("22040091"), observerCnt, ClubTournamentVP.MaxObserverNum);
	}
	
	private void Setting_UnearnedResultInfo()
	{
		// 기본값 세팅
		MatchTitle.gameObject.SetActive(false);
		TimerImg.gameObject.SetActive(false);
		TimerLabel.gameObject.SetActive(false);
		
		// 클럽 서바 1,2
		string winnerType = "NONE";
		long player1_serial = result.userSerial1;
		long player2_serial = result.userSerial2;
		
		// Empty instances let the bottom-notice code read nickName even for a side whose serial is
		// 0.
		ClubTournamentUserInfo user1_info = new ClubTournamentUserInfo();
		ClubTournamentUserInfo user2_info = new ClubTournamentUserInfo();
		
		if(player1_serial != 0)
		{
			// Unlike the other mode there is no ContainsKey check, so a nonzero serial must
			// already be cached; the dictionary indexer throws KeyNotFoundException otherwise.
			user1_info = MonoSingleton<NetData>.Instant.ClubTournamentUserInfo[player1_serial];
	        clubImg.spriteName = GeneralUtils.ClubEmblemSprite(user1_info.clubEmblem);
	        clubLevel.text = user1_info.clubLv.ToString();
	        clubName.text = user1_info.clubName;
	        clubMemberNum.text = string.Format(Localization.Get("22040075"), user1_info.clubMemberCount, user1_info.clubMaxMemberCount);

	        byte[] arrBt = System.BitConverter.GetBytes(user1_info.grade);
	        userRankImg.spriteName = GeneralUtils.GradeSprite(arrBt[0]);
	        userLevel.text = user1_info.userLevel.ToString();
	        userImg.mainTexture = ClubTournamentVP.BasicProfile;
	        MonoSingleton<NetData>.Instant.GetOtherPricture(userImg, user1_info.avatar, user1_info.profile);
	        userName.text = user1_info.nickName;
			// 보더
	        GeneralUtils.BorderSetting(false, clubBorder, user1_info.clubBorder);
		}
		else
		{
			// 기본 - 왼쪽
			clubImg.spriteName = "none";
			clubLevel.text = string.Empty;
			clubName.text = string.Empty;
			clubMemberNum.text = string.Empty;
			
			userRankImg.spriteName = "level_1";
			userLevel.text = string.Empty;
			userImg.mainTexture = Resources.Load("GUI/UI_Lobby/avatar_male_profile") as Texture;
			userName.text = string.Empty;
			// 보더
			clubBorder.gameObject.SetActive(false);
		}
	
		if( player2_serial != 0 )
		{
			user2_info = MonoSingleton<NetData>.Instant.ClubTournamentUserInfo[player2_serial];
	        clubImg2.spriteName = GeneralUtils.ClubEmblemSprite(user2_info.clubEmblem);
	        clubLevel2.text = user2_info.clubLv.ToString();
	        clubName2.text = user2_info.clubName;
	        clubMemberNum2.text = string.Format(Localization.Get("22040075"), user2_info.clubMemberCount, user2_info.clubMaxMemberCount);

	        byte[] arrBt = System.BitConverter.GetBytes(user2_info.grade);
	        userRankImg2.spriteName = GeneralUtils.GradeSprite(arrBt[0]);
	        userLevel2.text = user2_info.userLevel.ToString();
	        userImg2.mainTexture = ClubTournamentVP.BasicProfile;
	        MonoSingleton<NetData>.Instant.GetOtherPricture(userImg2, user2_info.avatar, user2_info.profile);
	        userName2.text = user2_info.nickName;
			// 보더
	        GeneralUtils.BorderSetting(false, clubBorder2, user2_info.clubBorder);
		}
		else
		{
			// 기본 - 오른쪽
			clubImg2.spriteName = "none";
			clubLevel2.text = string.Empty;
			clubName2.text = string.Empty;
			clubMemberNum2.text = string.Empty;
			
			userRankImg2.spriteName = "level_1";
			userLevel2.text = string.Empty;
			userImg2.mainTexture = Resources.Load("GUI/UI_Lobby/avatar_male_profile") as Texture;
			userName2.text = string.Empty;
			// 보더
			clubBorder2.gameObject.SetActive(false);
		}
		
		
		// winner 0 marks the left player; any other value marks the right. The stamp names the
		// next round, so tiers 1 to 4 give Top16 down to Top2, and the final (5) hides the stamp.
		if( result.winner == 0 )
		{
			winner.gameObject.SetActive(true);		
			winner2.gameObject.SetActive(false);
			
			switch( result.tournamentTier )
			{
			case 1: winner.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top16"; break;
			case 2: winner.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top8"; break;
			case 3: winner.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top4"; break;
			case 4: winner.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top2"; break;
			case 5: winner.FindChild("stamp").gameObject.SetActive(false); break;
			}
		}
		else
		{
			winner.gameObject.SetActive(false);		
			winner2.gameObject.SetActive(true);
			
			switch( result.tournamentTier )
			{
			case 1: winner2.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top16"; break;
			case 2: winner2.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top8"; break;
			case 3: winner2.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top4"; break;
			case 4: winner2.FindChild("stamp").GetComponent<UISprite>().spriteName = "nextbattle_Top2"; break;
			case 5: winner2.FindChild("stamp").gameObject.SetActive(false); break;
			}
		}
	
		// The notice depends on whether the local account owns the winner's serial: if so, winner
		// text 22040088 with the winner's name; if not, text 22040097 with the other side's name.
		switch( result.winner )
		{
		case 0:
		{	
			if(MonoSingleton<NetData>.Instant.isMySerialID(result.userSerial1) == true)
			{
				winnerType = Localization.Get("22040088");
				BottomNotice.GetComponent<UILabel>().text = string.Format(Localization.Get("22040089"), user1_info.nickName);
			}
			else
			{
				winnerType = Localization.Get("22040097");
				BottomNotice.GetComponent<UILabel>().text = string.Format(Localization.Get("22040096"), user2_info.nickName);
			}
		}
		break;
		
		case 1:
		{
			if(MonoSingleton<NetData>.Instant.isMySerialID(result.userSerial2) == true)
			{
				winnerType = Localization.Get("22040088");
				BottomNotice.GetComponent<UILabel>().text = string.Format(Localization.Get("22040089"), user2_info.nickName);
			}
			else
			{
				winnerType = Localization.Get("22040097");
				BottomNotice.GetComponent<UILabel>().text = string.Format(Localization.Get("22040096"), user1_info.nickName);
			}
		}
		break;
		}
		
		// The title combines the round text and winnerType in two NGUI colour tags; a tier outside
		// 1 to 5 leaves the title unchanged.
		switch( result.tournamentTier )
		{
		case 1: Title.text = "[CFFDF7FF]" + string.Format(Localization.Get("22040017"), "32") + " [FEDF00FF]" + winnerType; break;
		case 2: Title.text = "[CFFDF7FF]" + string.Format(Localization.Get("22040017"), "16") + " [FEDF00FF]" + winnerType; break;
		case 3: Title.text = "[CFFDF7FF]" + string.Format(Localization.Get("22040017"), "8") + " [FEDF00FF]" + winnerType; break;
		case 4: Title.text = "[CFFDF7FF]" + string.Format(Localization.Get("22040017"), "4") + " [FEDF00FF]" + winnerType; break;
		case 5: Title.text = "[CFFDF7FF]" + Localization.Get("22040007") + " [FEDF00FF]" + winnerType; break;
		}
		
		// Replaces the tint that the other mode gives the title.
		Title.color = Color.white;
		
		ObserverButton.gameObject.SetActive(false);
		BottomNotice.gameObject.SetActive(true);
		
		MonoSingleton<NetworkSession>.Instant.On_rq_clubtm_info();
	}
	
	public void OnClick_ObserverButton()
	{
		// The same global flag guards ClubPrematchCardVP.OnClick_PrematchReplay, so while it is
		// set, taps on either button are ignored.
		if (GlobalGameData.Instant.b_ClubTournamentButtonBlock)
			return;
		
		GlobalGameData.Instant.b_ClubTournamentButtonBlock = true;
		
		rs_clubmtr_match_info ClubTournamentMatchInfoData = MonoSingleton<NetData>.Instant.clubTournamentMatchInfo;
		// 현재 시드번호와 매치가 라운드가 경기중 일때 예외처리
		for (int i = 0; i < ClubTournamentMatchInfoData.matchSeed.Count; i++)
		{
			// A row with the same tier as NetData.TournamentMatchNum and the same seed as seedNum,
			// in state 2, shows a toast and sends no request.
			if (ClubTournamentMatchInfoData.tournamentTier[i] == MonoSingleton<NetData>.Instant.TournamentMatchNum &&
			    ClubTournamentMatchInfoData.matchSeed[i] == seedNum && ClubTournamentMatchInfoData.state[i] == 2)
			{
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040095"));
				return;
			}
		}
		
		// Sends the room number, 0L and the match serial cast to sbyte; the answer arrives in
		// NET_RS_PVP_ENTER_MATCH_OBSERVER.
		MonoSingleton<NetworkSession>.Instant.On_rq_pvp_enter_match_observer( (int)ClubTournamentVP.Get_RoomNumber(), 0L, (sbyte)ClubTournamentVP.Get_MatchSerial() );
	}
	
	// 매칭 인터페이스 (결과 받음)
	private void NET_RS_PVP_ENTER_MATCH_OBSERVER( rs_pvp_enter_match_observer Protocol )
	{
		// Result 0 is logged as "Success" and any other code as "Fail", to both Flurry and
		// Firebase, before the code is handled below.
		if(Protocol.result == 0)
		{
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.ClubVS_Tournament_Watch.ToString(), "Success");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.ClubVS_Tournament_Watch.ToString(), "Success");
		}
		else
		{
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.ClubVS_Tournament_Watch.ToString(), "Fail");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.ClubVS_Tournament_Watch.ToString(), "Fail");
		}
		
		// 기능 실패 처리.
		switch( Protocol.result )
		{
		case 0:	// 성공 게임방 입장
		{
			// The room index and match type are stored before RoomUtils.SetGameInfo is called with
			// the same room number.
			GlobalGameData.Instant.CurrentRoomIndex = (int)ClubTournamentVP.Get_RoomNumber();
			GlobalGameData.Instant.matchType = MatchType.ClubTournament;
			RoomUtils.SetGameInfo((int)ClubTournamentVP.Get_RoomNumber());
		}
		break;
		
		case 1: // 경기시간이 아님.
		{
			// Codes 1, 2, 5 and 8 share one message, with the numeric code appended to it.
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040042") + "RESULT = " + Protocol.result);
		}
		break;
		
		case 2:
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040042") + "RESULT = " + Protocol.result);
		}
		break;
		
		case 3:	// 관전자 옵저버 가득 참
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040090"));
		}
		break;
		
		case 4:	// 존재하지 않은 대회 시리얼번호
		{
			// Code 4 shows no toast; it only sends the unregister request.
			MonoSingleton<NetworkSession>.Instant.On_rq_clubmtr_unregister();
		}
		break;
		
		case 5:
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040042") + "RESULT = " + Protocol.result);
		}
		break;
		
		case 6:
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040099"));	// 본인 대전 시 다른 메시지
		}
		break;
		
		case 7:
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040094"));
		}
		break;
		
		case 8:
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040042") + "RESULT = " + Protocol.result);
		}
		break;
		
		case 9:
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22040090"));
		}
		break;
		
		default:
		{
			// Unknown codes are only written to the log file, with no message to the user.
			LogFile.Write("### NET_RS_PVP_ENTER_MATCH_OBSERVER ERROR!! RESULT = " + Protocol.result);
		}
		break;
		}
	}
}
