/*
 * Shows a paged list of club tournament season champions and lets the player replay the match
 * behind the card on screen. Show subscribes to two network responses and, when the page is fresh,
 * sends the hall-of-fame request and starts a timeout coroutine. The hall-of-fame response builds
 * one card per champion and records each card's round ID in the same order, so one page index
 * selects both the centred card and the round to replay. The replay response is sent in chunks
 * that are buffered until the last one arrives, and then the match starts. Hide resets the state,
 * so the next Show loads again.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;
using LordeTec;

public class ClubSeasonCampionVP : ComponentMenuVP
{
	/// <summary>
	/// Loading lifecycle of the page. Click handlers act only in LOADED, and only INIT triggers a
	/// new request in Show. As the first member, INIT is also the field's default value.
	/// </summary>
	enum PageState
	{
		INIT,
		LOADING,
		LOADED,
		FAIL,
	};

    //State
    #region Object

    #endregion

    #region Prefab

	[Header("Campion Prefab")]
	public Transform BG_ClubTM_SeasonCamp;
    #endregion

    #region Variable

    [Header("ETC")]
	public UILabel	Title;

	public Transform ReplayButton;

    public Transform PrevButton;
    public Transform NextButton;
	
	public GameObject CampionCard;
	public Transform CampGrid;
	public UICenterOnChild CenterOnChild;
	public Transform LoadingImg;
	public Transform LoadNotice;

    /// <summary>
    /// Index of the centred card, from 0 up to MaxPageCount.
    /// </summary>
    private int	PageCount;
    /// <summary>
    /// Index of the last card, which is the round count minus one (3 rounds give 2). It is 0 when
    /// the list is empty.
    /// </summary>
    private int	MaxPageCount;
	private PageState pState;

    private const string prevName = "PrevButton";
    private const string nextName = "NextButton";

	/// <summary>
	/// Seconds NetworkLoading waits before it treats the request as failed.
	/// </summary>
	private const float NetworkLatency = 10f;

	/// <summary>
	/// Round IDs in card order, so save_roundID[PageCount] belongs to the card at CampGrid child
	/// PageCount.
	/// </summary>
	System.Collections.Generic.List<int> save_roundID = new System.Collections.Generic.List<int>();

	#endregion

	#region Unity Function
    #endregion

    // Bootstraping
    public override void Show()
	{
		base.Show();

		LordeTec.MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubTournamentPage;

        TitleLabel.text = Localization.Get("22047000");

		LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.Event
			.rs_clubtm_post_season_hall_of_fame += NET_RS_CLUBTM_POST_SEASON_HALL_OF_FAME;

		LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.Event.
			rs_clubtm_clip_show_event += NET_RS_CLUBTM_CLIP_SHOW;

		// Only a page reset by Hide or OnDestroy reloads. The coroutine starts before the request
		// so the timeout covers the whole wait.
		if (pState == PageState.INIT)
		{
			save_roundID.Clear ();
			 
			pState = PageState.LOADING;

			StartCoroutine (NetworkLoading ());

			LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_clubtm_post_season_hall_of_fame();
		}

		// The page index, arrows, old cards and replay button are reset on every Show, whether or
		// not a load started.
		PageCount = 0;

        Check_PageController(PageCount);

		NGUITools.DestroyChildren(CampGrid);

		ReplayButton.gameObject.SetActive (false);
    }

	public override void Hide()
	{
		base.Hide();


		// Verify guards the unsubscribe in case the session singleton no longer exists.
		if (LordeTec.MonoSingleton<LordeTec.NetworkSession>.Verify())
		{
			LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.Event
				.rs_clubtm_post_season_hall_of_fame -= NET_RS_CLUBTM_POST_SEASON_HALL_OF_FAME;

			LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.Event
				.rs_clubtm_clip_show_event -= NET_RS_CLUBTM_CLIP_SHOW;
		}


		BG_ClubTM_SeasonCamp.GetComponent<TweenAlpha>().PlayReverse();

		// Returning to INIT makes the next Show clear the round IDs and request the list again.
		pState = PageState.INIT;
	}



	void OnDestroy()
	{
		if (LordeTec.MonoSingleton<LordeTec.NetworkSession>.Verify())
		{
			LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.Event
				.rs_clubtm_post_season_hall_of_fame -= NET_RS_CLUBTM_POST_SEASON_HALL_OF_FAME;

			LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.Event
				.rs_clubtm_clip_show_event -= NET_RS_CLUBTM_CLIP_SHOW;
		}

		pState = PageState.INIT;
	}

	#region OnClick_Func


	public void OnClick_PageButton(Transform target)
	{
		if(pState != PageState.LOADED)
			return;


		// Clicks past either end are ignored, so PageCount stays within 0..MaxPageCount.
		if(PageCount <= 0 && target.name == prevName)
		{
			return;
		}

		if(PageCount >= MaxPageCount && target.name == nextName)
		{
			return;
		}
		
		switch(target.name)
		{
		case prevName:
			PageCount--;
			if(PageCount <= 0)
			{
				PageCount = 0;
                Check_PageController(PageCount);
				CenterOnChild.CenterOn(CampGrid.GetChild(PageCount));
			}
			else
			{
                Check_PageController(PageCount);
				CenterOnChild.CenterOn(CampGrid.GetChild(PageCount));
			}
			break;

		case nextName:
			// With 3 rounds (MaxPageCount 2), a Next click on page 1 moves to page 2, clamps,
			// greys the Next arrow and centres the third card.
			PageCount++;

			if(PageCount >= MaxPageCount)
			{
				PageCount = MaxPageCount;
				Check_PageController(PageCount);
				CenterOnChild.CenterOn(CampGrid.GetChild(PageCount));
			}
			else
			{
				Check_PageController(PageCount);
				CenterOnChild.CenterOn(CampGrid.GetChild(PageCount));
			}
			break;
		}
	}

	/// <summary>
	/// Checks the page controller.
	/// </summary>
	/// <param name="pageNum">Page number.</param>
	private void Check_PageController(int pageNum)
    {
		if (save_roundID.Count > 0) 
		{
			// Round IDs are stored negative and flipped for display, so a stored -5 shows as 5.
			// Before any data arrives, the title shows 1.
			Title.text = string.Format (Localization.Get ("22047002"), save_roundID [pageNum] * -1);
		} 
		else 
		{
			Title.text = string.Format (Localization.Get ("22047002"), 1);
		}

        if (pageNum <= 0)
        {
            PrevButton.GetComponent<UISprite>().color = Color.grey;
        }
        else
        {
            PrevButton.GetComponent<UISprite>().color = Color.white;
        }

        if (pageNum >= MaxPageCount)
        {
            NextButton.GetComponent<UISprite>().color = Color.grey;
        }
        else
        {
            NextButton.GetComponent<UISprite>().color = Color.white;
        }
    }

	/// <summary>
	/// Replay Button On Click
	/// </summary>
	public void OnClick_ReplayButton()
	{
		// The global block flag is set before the state and replay checks, and this method never
		// clears it again.
		if(LordeTec.GlobalGameData.Instant.b_ClubTournamentButtonBlock)
			return;

		LordeTec.GlobalGameData.Instant.b_ClubTournamentButtonBlock = true;

		if(pState != PageState.LOADED)
			return;


		if (!LordeTec.PAM.Instant.isActiveGameReplay())
		{// Game Recored blocking.
			LordeTec.MonoSingleton<PopupManager>.Instant.AddToastMsg (null, Localization.Get ("22040118"));
			return;
		}
		// The chunk buffer is emptied before the request so NET_RS_CLUBTM_CLIP_SHOW gathers only
		// this replay's chunks.
		NetData.Instant.tmMetaData.Clear();
		NetData.Instant.isSeasonCampionReplay = true;
		LordeTec.MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_clubtm_clip_show(save_roundID [PageCount]);
	}
	#endregion

	#region NET_Func

	void NET_RS_CLUBTM_POST_SEASON_HALL_OF_FAME (rs_clubtm_post_season_hall_of_fame Protocol)
	{
		// With no champions the page still counts as loaded, so the timeout will not mark it FAIL.
		// It shows the notice, disables centring and greys both arrows.
		if (Protocol.userSerial.Count <= 0) 
		{
			//There is no any user.
			pState = PageState.LOADED;
			LoadingImg.gameObject.SetActive (false);
			LoadNotice.gameObject.SetActive (true);
			PageCount = 0;
			MaxPageCount = 0;
			CenterOnChild.enabled = false;
			PrevButton.GetComponent<UISprite> ().color = Color.grey;
			NextButton.GetComponent<UISprite> ().color = Color.grey;

			ReplayButton.gameObject.SetActive (false);

			return;
		}

		//Card Set:

		MaxPageCount = Protocol.roundID.Count - 1;
		NGUITools.DestroyChildren(CampGrid);

		ReplayButton.gameObject.SetActive (true);

		// The response fields are parallel lists read with the same index i, one card per entry in
		// userSerial.
		for (int i = 0; i < Protocol.userSerial.Count; i++) 
		{
			GameObject newCard = GameObject.Instantiate (CampionCard);
			newCard.transform.parent = CampGrid;
			newCard.transform.localScale = Vector3.one;
			newCard.transform.localPosition = Vector3.zero;

			MonoSingleton<LordeTec.NetData>.Instant.DownloadPicture(Protocol.profile[i], newCard.transform.FindChild("CampionInfo/Profile").GetComponent<UITexture>());

			newCard.transform.FindChild("CampionInfo/userLv").GetComponent<UILabel>().text = "Lv." + Protocol.lv[i];
			newCard.transform.FindChild("CampionInfo/userName").GetComponent<UILabel>().text = Protocol.nickname[i];

			newCard.transform.FindChild("ClubInfo/clubMark").GetComponent<UISprite>().spriteName = GeneralUtils.ClubEmblemSprite(Protocol.clubemblem[i]);
			newCard.transform.FindChild("ClubInfo/clubLv/clubLvLabel").GetComponent<UILabel>().text = Protocol.clubLevel[i].ToString();
			newCard.transform.FindChild("ClubInfo/clubName").GetComponent<UILabel>().text = Protocol.clubname[i];

			newCard.transform.FindChild("ClubInfo/clubRanking/ranking").GetComponent<UILabel>().text = Protocol.leagueRank[i].ToString();

			newCard.transform.FindChild("ClubInfo/clubRankingInfo/totalRank/rank").GetComponent<UILabel>().text = string.Format(Localization.Get("22000572"), Protocol.totalRank[i]);
			newCard.transform.FindChild("ClubInfo/clubRankingInfo/weekRank/rank").GetComponent<UILabel>().text = string.Format(Localization.Get("22000572"), Protocol.weeklyRank[i]);

			newCard.transform.FindChild("ClubInfo/clubRankingInfo/totalPoint/point").GetComponent<UILabel>().text = Protocol.totalScore[i].ToString();
			newCard.transform.FindChild("ClubInfo/clubRankingInfo/weekPoint/point").GetComponent<UILabel>().text = Protocol.weeklyScore[i].ToString();

			newCard.transform.FindChild("ClubInfo/clubMember").GetComponent<UILabel>().text = string.Format(Localization.Get("22047003"), Protocol.memberCount[i], Protocol.maxMemberCount[i]);

			newCard.gameObject.SetActive(true);

			save_roundID.Add (Protocol.roundID [i]);
		}

		// The grid is laid out before centring, so GetChild(0) sits at its final position.
		CampGrid.GetComponent<UIGrid> ().Reposition ();

		pState = PageState.LOADED;
		LoadingImg.gameObject.SetActive (false);
		LoadNotice.gameObject.SetActive (false);

		PageCount = 0;
		CenterOnChild.CenterOn (CampGrid.GetChild (PageCount));
		Check_PageController(PageCount);
	}

	void NET_RS_CLUBTM_CLIP_SHOW(rs_clubtm_clip_show Protocol)
	{
		// A chunk whose number is above the declared total is dropped.
		if(Protocol.num > Protocol.clipSize)
		{
			// index > clip > size이면 안됨!.
			return;
		}
		if(Protocol.metaData != null && Protocol.metaData.Count > 0)
		{//데이터를 모아준다.
			for(int i=0; i < Protocol.metaData.Count; i++)
			{
				NetData.Instant.tmMetaData.Add(Protocol.metaData[i]);
			}

			//전부 모인 시점에
			if(Protocol.num == Protocol.clipSize)
			{//EXCUTE

				JSONNode recordJSON = GameRecordManager.Instant.RecvNetworkRecordData(NetData.Instant.tmMetaData);
				if(recordJSON == null){//데이터 점검 및 잘못들어온녀석들..
					return;
				}

				GameRecordMatchInfo recordMatchInfo = GameRecordManager.Instant.GetMatchInfo();

				// Room, mode, match type and entry fee are taken from the recorded match before
				// the game starts in replay mode.
				GlobalGameData.Instant.CurrentRoomIndex = recordMatchInfo.roomIndex;
				GlobalGameData.Instant.gameMode = recordMatchInfo.gameMode;
				GlobalGameData.Instant.matchType = recordMatchInfo.matchType;

				NetData.Instant.MatchEntryFee = recordMatchInfo.matchEntryFee;
				
				NetData.Instant.ResetChampionMatchInfo();
				
				RoomUtils.SetGameInfo(GlobalGameData.Instant.CurrentRoomIndex);

				GeneralUtils.GameStart (false, true);
			}
		}

	}
	#endregion

	#region Result Manager
	IEnumerator NetworkLoading()
	{
		LoadingImg.gameObject.SetActive (true);
		LoadNotice.gameObject.SetActive (false);

		if(IsActive == false){//Hide
			yield return 0;
		}
		
		// The loading image is hidden only by the hall-of-fame handler. If it is still visible
		// after the wait, no reply came, so the page is set to FAIL.
		yield return new WaitForSeconds(NetworkLatency);
		
		
		if(IsActive == false){//Hide
			yield return 0;
		}
		
		if(pState == PageState.LOADED)
		{//case about data complete and called coroutine false
			yield return 0;
		}
		
		//TimeOut false
		if (LoadingImg.gameObject.activeSelf) 
		{
			LoadingImg.gameObject.SetActive(false);
			LoadNotice.gameObject.SetActive(true);
			pState = PageState.FAIL;
		}
	}

	#endregion
}
