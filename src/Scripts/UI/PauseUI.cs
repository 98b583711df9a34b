/*
 * Runs the pause panel, a singleton that slides in and out with a position tween whose from and to
 * values are captured in Awake. Show and Hide swap the tween's ends and flip isShow, and
 * OnHideFinish deactivates the object only when isShow is false. The quit path shows a
 * confirmation whose text depends on the match kind. OnQuitPopupOk leaves the match on the network
 * unless it is an exercise match, then sets the match type for the return and changes to the lobby
 * scene.
 */
using UnityEngine;

using LordeTec;

public class PauseUI : MonoBehaviour 
{
	private static PauseUI _Instant = null;
	public static PauseUI Instant
	{
		get
		{
			return _Instant;
		}
	}

	public GameObject[]   objTweenAni;

	Vector3 fromPos = Vector3.zero;
	Vector3 toPos = Vector3.zero;

	TweenPosition tweenPos = null;

	bool startBeforeOut = false;
	public bool isShow = false;

	/// <summary>
	/// Set when a foreground pause opens the quit popup, and cleared by either popup answer.
	/// </summary>
	bool appForgroundPause = false;

	// Use this for initialization
	void Awake ()
	{
		tweenPos = GetComponent<TweenPosition>();

		// Kept so Show can restore the tween's ends and Hide can reverse them, even after a swap.
		fromPos = tweenPos.from;
		toPos = tweenPos.to;

		_Instant = this;
	}

	// Use this for initialization
	void Start ()
	{
		// Starts hidden; Show reactivates the object.
		gameObject.SetActive( false );
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// UI Event handling ///

	public void OnClickClose()
	{
		Hide();
	}

	public void OnClickCue()
	{
		// The cue and option menus do nothing in local play.
		if( GlobalGameData.Instant.localGamePlay )
			return;

		ReferenceManager.ShowMyCueMenu();

		Hide();
	}

	public void OnClickOption()
	{
		if( GlobalGameData.Instant.localGamePlay )
			return;

		ReferenceManager.ShowGameOptionPopup();

		Hide();
	}

	public void OnClickQuit()
	{
		// Hides first, so the panel closes even when the quit is refused below.
		Hide();

		if( !(MatchHelper.isGameReplay()) )
		{
			bool isShowChk = true;
			
			if( MatchHelper.isMissionStage() ||  // 미션 모드에서 - 체크 하지 않음
				MatchHelper.isExerciseMatch() || // 연습 매치모드에서 체크 하지 않음 
				MatchHelper.isRaceMatch() ||
				MatchHelper.isClubRaceMatch() )
			{
				isShowChk = false;
			}

			// 나의 턴에 그만해 팝업을 체크해서, 나의 턴이 아니라면, 팝업에서 그만하기 뜨지 않고 팝업 보여줌 
			if( PAM.Instant.isMyTurnQuitCheck() && isShowChk && !(MatchHelper.isMyTurn()) )
			{
				PopupManager.Instant.AddToastMsg(null, Localization.Get("11110015"));		
				return;
			}
		}
		
		string popupDesc = Localization.Get("11110004");
		if( MatchHelper.isGameReplay() )
		{
			popupDesc = Localization.Get("11110018");
		}
		else if( MatchHelper.isMissionStage() ||
					MatchHelper.isExerciseMatch() ||
					NetData.Instant.isMyObserver() )
		{
			popupDesc = Localization.Get("11110010");
		}
		else if( MatchHelper.isClubRaceMatch()  )
		{
			popupDesc = Localization.Get("11110014");	
		}
		else if( MatchHelper.isClubTournamentPreMatch() )
		{
			popupDesc = Localization.Get("11110017");
		}
		
		string titleDesc = Localization.Get("11110006");
		string okButtonDesc = Localization.Get("11110005");

		GenericPopup popup = PopupManager.Instant.AddMsgBoxOkCancel( 
														new EventDelegate.Callback( OnQuitPopupOk ), 
														new EventDelegate.Callback( OnQuitPopupCancel ), 
														popupDesc, 
														titleDesc, 
														okButtonDesc , false, false );  

		// The accept (quit) button is red and the decline button green.
		popup.AcceptButton.normalSprite = "btn_common_red";
		popup.DeclineButton.normalSprite = "btn_common_green";		
	}

	public void OnHideFinish()
	{
		// Deactivates only after a hide; if Show ran in between, isShow is true and the panel
		// stays active.
		if( !isShow )
		{
			gameObject.SetActive( false );
		}
	}

	public void OnQuitPopupOk()
	{
		appForgroundPause = false;

		if( MatchHelper.isExerciseMatch() == false )
		{
			if( NetData.Instant.isMyObserver() )
			{
				NetworkSession.Instant.On_rq_pvp_leave_match_observer();
			}
			else
			{
                NetworkSession.Instant.On_rq_pvp_leave();
			}
		}

		// 각 게임타입별로 시나리오 보내기
		if( MatchHelper.isMissionStage() )
		{
			GlobalGameData.Instant.matchType = MatchType.MissionStage;
		}
		else if( MatchHelper.isClubTournamentPreMatch() )
		{
			GlobalGameData.Instant.matchType = MatchType.ClubTournamentPrematch;
		}
		else if( MatchHelper.isClubTournamentMatch() )
		{
			GlobalGameData.Instant.matchType = MatchType.ClubTournament;
		}
		else
		{
			GlobalGameData.Instant.matchType = MatchType.Lobby;
		}
		
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene( AGSceneManager.SceneType.LobbyScene );
	}

	public void OnQuitPopupCancel()
	{
		// Cancel lifts the foreground pause that AppForground sets.
		GameManager.Instant.SetForgroundPause( false );
		appForgroundPause = false;
	}

	public void OnOtherPlayerGameOutOk()
	{
		if( MatchHelper.isExerciseMatch() == false )
		{
			NetworkSession.Instant.On_rq_pvp_leave();
		}

		GlobalGameData.Instant.matchType = MatchType.Lobby;
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene( AGSceneManager.SceneType.LobbyScene );
	}

	public void Show()
	{
		if( isShow )
			return;

		if( InGameChatUI.Instant != null && InGameChatUI.Instant.isShow )
		{
			InGameChatUI.Instant.Hide();
		}

		// The object is activated before its tweens restart, because a finished hide leaves it
		// inactive.
		gameObject.SetActive( true );

		tweenPos.from = fromPos;
		tweenPos.to	 = toPos;

		tweenPos.enabled = true;
		tweenPos.ResetToBeginning();

		foreach( GameObject obj in objTweenAni )
		{
			UITweener[] tweens = obj.GetComponents<UITweener>();
			foreach( UITweener tween in tweens )
			{
				tween.enabled = true;
				tween.ResetToBeginning();
			}
		}

		isShow = true;
	}

	public void Hide()
	{
		if( isShow == false )
			return;

		tweenPos.from = toPos;
		tweenPos.to = fromPos;

		tweenPos.enabled = true;
		tweenPos.ResetToBeginning();

		isShow = false;
	}

	public void ToggleShow()
	{
		if( isShow == false )
		{
			Show();
		}
		else
		{
			Hide();
		}
	}

	public void GameStartBeforeOut()
	{
		// Shows the other-player-left popup at most once per instance.
		if( startBeforeOut )
			return;

		string desc1 = Localization.Get("11110011");
		string desc2 = Localization.Get("10200006"); // sec.
		
		if( NetData.Instant.isMyObserver() )
		{
			desc2 = Localization.Get("22000222");
		}
		
		GenericPopup popup = PopupManager.Instant.AddMsgBoxOk( new EventDelegate.Callback( OnOtherPlayerGameOutOk ), desc1, desc2, false, false );
		popup.AcceptButton.normalSprite = "btn_common_green";
		startBeforeOut = true;
	}

	// app foreground
	public void AppForground()
	{
		// On return to the foreground in a non-tutorial mission stage, pauses the game and opens
		// the quit confirmation.
		if( !MatchHelper.isTutorialMode() && MatchHelper.isMissionStage() )
		{
			GameManager.Instant.SetForgroundPause( true );
			OnClickQuit();
			appForgroundPause = true;
		}
	}
}
