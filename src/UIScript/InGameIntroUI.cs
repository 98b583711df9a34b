/*
 * Shows the match intro banner. ShowGameIntroUI picks the club tournament layout or the base
 * layout from the match type and fills the title, time and score labels. It then restarts the
 * tween components on this object and starts displayTimer for 3 s on mission stages or 4 s
 * otherwise. Update hides the object when the timer finishes, and on mission stages then calls
 * MissionStageMatch.Instant.ShowWave.
 */
using UnityEngine;
using LordeTec;

public class InGameIntroUI : MonoBehaviour
{
	[Header("Base UI")]
	public Transform	BaseParent;
	public GameObject	objIntro;
	public GameObject	objRule;
	public UISprite		uiTitleSprite;
	public UILabel		uiTitleText;
	public GameObject	objScoreCoin;
	public UILabel		uiScoreCoinText;
	public UISprite		uiTimeMark;
	public UILabel		uiTimeDescText;
	public UILabel		uiScoreDescText;

	[Header("Club Tournament UI")]
	public GameObject		ClubTournamentParent;
	public UILabel			TitleLabel;
	public UISprite			TitleMark;
	public UILabel			TimeDesc;	// 라운드당 시간
	public UILabel			WinScoreDesc;
	public TweenRotation[]	Wings;

	/// <summary>
	/// Counts how long the banner stays up, and is started only in ShowGameIntroUI.
	/// </summary>
	private ElapsedTimer	displayTimer = new ElapsedTimer();
	private void Start()
	{
	}
	
	private void Update()
	{
		float fElapsed = Time.deltaTime;
		
		displayTimer.UpdateFrame( fElapsed );
		
		// Deactivating the object also stops Unity from calling Update on it, and the timer is
		// switched off as well. Mission stages move on to the wave display only after the banner
		// is gone.
		if( displayTimer.isFinish() )
		{
			gameObject.SetActive(false);
			displayTimer.Active(false);
			
			if( MatchHelper.isMissionStage() )
			{
				MissionStageMatch.Instant.ShowWave();
			}
		}
	}
	public void ShowGameIntroUI()
	{
		int	nTime	= 0;
		int	nScore	= 0;
		// Both club tournament match types use ClubTournamentParent, and every other match type
		// falls to default and uses BaseParent.
		switch( GlobalGameData.Instant.matchType )
		{
			case MatchType.ClubTournament:
			case MatchType.ClubTournamentPrematch:
				BaseParent.gameObject.SetActive(false);
				ClubTournamentParent.gameObject.SetActive(true);
			
				if( GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch )	// 프리매치
				{
					TitleLabel.text	= Localization.Get ("22040000") + " " + Localization.Get ("22040005");
					
					// Wing rotation tweens are off for the prematch and on for round matches.
					for( int cnt = 0; cnt < Wings.Length; cnt++ )
						Wings[cnt].enabled = false;
				}
				else if( GlobalGameData.Instant.matchType == MatchType.ClubTournament )			// 라운드 매치
				{
					// Match numbers 1 to 4 pass "32", "16", "8" and "4" into the same format
					// string, and 5 uses a separate text. Any other number leaves TitleLabel
					// unchanged.
					switch( MonoSingleton<NetData>.Instant.TournamentMatchNum )
					{
						case 1:		TitleLabel.text	= Localization.Get ("22040006") + " " + string.Format(Localization.Get ("22040017"), "32" ); break;
						case 2:		TitleLabel.text	= Localization.Get ("22040006") + " " + string.Format(Localization.Get ("22040017"), "16" ); break;
						case 3:		TitleLabel.text	= Localization.Get ("22040006") + " " + string.Format(Localization.Get ("22040017"), "8" ); break;
						case 4:		TitleLabel.text	= Localization.Get ("22040006") + " " + string.Format(Localization.Get ("22040017"), "4" ); break;
						case 5:		TitleLabel.text	= Localization.Get ("22040007"); break;
					}
					for( int cnt = 0; cnt < Wings.Length; cnt++ )
						Wings[cnt].enabled = true;
				}
			
				if( GlobalGameData.Instant.gameMode == GameMode.Mode4Ball )
				{
					TitleMark.spriteName = "ingame_4ball_text";
				}
				else if( GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion )
				{
					TitleMark.spriteName = "ingame_3cushion_text";
				}
			
				// Integer division turns RoomTime into whole minutes, so 600 gives 10 and 90 gives
				// 1, and the label appends the Korean unit for minutes.
				nTime	= RoomUtils.RoomTime() / 60;
				nScore	= RoomUtils.RoomScore();
				TimeDesc.text		= nTime + "분";
				WinScoreDesc.text	= nScore + "점";
				break;
			
			default :
				BaseParent.gameObject.SetActive(true);
				ClubTournamentParent.gameObject.SetActive(false);
			
				if( GlobalGameData.Instant.gameMode == GameMode.Mode4Ball )
				{
					uiTitleSprite.spriteName = "ingame_4ball";
				}
				else if( GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion )
				{
					uiTitleSprite.spriteName = "ingame_3cushion";

					if (MatchHelper.isCardMode()){
						TitleMark.spriteName = "ingame_card";
					}
				}
			
			
				// Mission stages show the wave count in place of score and hide the time mark,
				// time text and coin.
				if( MatchHelper.isMissionStage() )
				{
					uiTitleText.text			= "싱글모드 미션";
					uiScoreCoinText.text		= string.Format("{0} STEP", MissionStageMatch.Instant.GetWaveCount());
					uiScoreDescText.text		= string.Empty;
					uiTimeMark.gameObject.SetActive(false);
					uiTimeDescText.gameObject.SetActive(false);
					objScoreCoin.SetActive(false);
				}
				else
				{
					// Exercise matches skip the time and score text, so those labels keep whatever
					// they held.
					if( !MatchHelper.isExerciseMatch() )
					{
						nTime	= RoomUtils.RoomTime() / 60;
						nScore	= RoomUtils.RoomScore();
						uiTimeDescText.text  = nTime + "분";
						uiScoreDescText.text = "승리 " + nScore + "점";
					}
			
					if( GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion )
					{
						bool isBettingRule = MatchHelper.Is3CushionBettingRule();

						// The coin row stays visible with the RoomScoreGold amount only under the
						// betting rule outside exercise matches. In that case the title text
						// changes only in card mode.
						if (!MatchHelper.isExerciseMatch() && isBettingRule)
						{
							if (MatchHelper.isCardMode()){
								uiTitleText.text = "3쿠션 미션카드";
							}

							uiScoreCoinText.text = "x " + RoomUtils.RoomScoreGold();
						}
						else
						{
							uiTitleText.text = "3쿠션 일반";

							objScoreCoin.SetActive(false);
							uiScoreCoinText.gameObject.SetActive(false);
						}
					}
					else if( GlobalGameData.Instant.gameMode == GameMode.Mode4Ball )
					{
						// 4-ball matches always hide the coin row.
						uiTitleText.text = "4구 대전";
						objScoreCoin.SetActive(false);
						uiScoreCoinText.gameObject.SetActive(false);
					}
				}
				break;
		}
		
		// ResetToBeginning replays each tween from its start on every showing, and a TweenRotation
		// must be on this object.
		TweenScale[] scales			= GetComponents<TweenScale>();
		TweenAlpha[] alphas			= GetComponents<TweenAlpha>();
		TweenRotation rotation		= GetComponent<TweenRotation>();
		
		foreach(TweenScale t in scales)
		{
			t.enabled = true;
			t.ResetToBeginning();
		}
		
		foreach(TweenAlpha t in alphas)
		{
			t.enabled = true;
			t.ResetToBeginning();
		}
		rotation.enabled = true;
		rotation.ResetToBeginning();
		
		// The mission stage banner stays for 3 s, every other banner for 4 s.
		if( MatchHelper.isMissionStage() )
		{
			displayTimer.StartTimer(3);
		}
		else
		{
			displayTimer.StartTimer(4);
		}
	}
}
