/*
 * Shows the player's progress and a server-supplied ranking list during a club tournament
 * prematch. UpatePlayerScore slides a single Rank_1 marker along the same 132–490 track in
 * proportion to player 0's cushion score. Setting_RankingList fills the rank cards from an
 * rs_clubtm_pre_score message. Once the goal is reached, it opens the result popup right away if
 * protocol_ready is already set; otherwise it stores the rank and time and raises myRank_ready. It
 * then starts a coroutine that expands the list, orders the cards and collapses the list again
 * after 3 seconds unless it was tapped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LordeTec;

public class InGameClubTourneyPrematchUI : MonoBehaviour
{
    #region class

    #endregion //class

    #region static

    const float START_RANK_MARK_X = 132;
    const float END_RANK_MARK_X = 490;
    const float RANK_MARK_X_WIDTH = END_RANK_MARK_X - START_RANK_MARK_X;

    private static InGameClubTourneyPrematchUI _Instant = null;
    /// <summary>
    /// Re-activates an inactive instance before returning it, so callers get a visible UI whenever
    /// one exists.
    /// </summary>
    public static InGameClubTourneyPrematchUI Instant
    {
        get
        {
            if (_Instant != null && _Instant.gameObject.activeSelf == false)
            {
                _Instant.gameObject.SetActive(true);
            }

            return _Instant;
        }
    }
    #endregion //static

    #region inspector

    public GameObject objRankMark;
    
    public GameObject objFinalTime;

    public TweenScale RankingList;
    public Transform MyRankCard;
    public List<Transform> RankCards;
    public UIGrid RankingGrid;
    public UISprite ListBackgournd;
    public Transform ListPressButton;
    public UILabel MyRankingLabel;


    public UILabel uiCenterScoreLabel;
    public UILabel uiGoalScoreLabel;
    UISprite uiSec1Sprite;
    UISprite uiSec2Sprite;

    #endregion //inspector

    #region private

    /// <summary>
    /// True while a tap-opened popup is showing, which stops the automatic collapse in
    /// FadeInRankingList from overriding it.
    /// </summary>
    private bool onclick;

    #endregion //private

    #region define

    #endregion //define

    #region publish

    /// <summary>
    /// Hand-off fields for the final result. Rank and time are stored here when the score arrives
    /// before prematch_result; protocol_ready and prematch_result are set from outside this class.
    /// </summary>
    public int final_rankNum;
    public long final_time;
    public bool myRank_ready;
    public bool protocol_ready;
    public rs_pvp_result prematch_result;
    public bool isAdvence;

    #endregion

    #region MonoBehaviour

    void Awake()
    {
        _Instant = this;
    }

    // Use this for initialization
    void Start()
    {
        objRankMark.SetActive(true);
        objFinalTime.SetActive(false);
        ListPressButton.gameObject.SetActive(false);

        uiCenterScoreLabel.text = string.Format(Localization.Get("22000630"), LordeTec.MatchHelper.GetGoalScore() / 2);
        uiGoalScoreLabel.text = string.Format(Localization.Get("22000630"), LordeTec.MatchHelper.GetGoalScore());

        // The list starts collapsed to zero height.
        RankingList.transform.localScale = new Vector3(1, 0, 1);
    }

    void OnDestroy()
    {
        _Instant = null;
    }

    #endregion
    #region public

    /// <summary>
    /// Restarts Rank_1's tween from its current spot to the new x. Example: goal 10 and score 5
    /// gives 132 + 179 = 311. The list button is revealed on the first call.
    /// </summary>
    public void UpatePlayerScore()
    {
        if( ListPressButton.gameObject.activeSelf == false )
        {
            ListPressButton.gameObject.SetActive(true);
        }

        Vector3 currPos = objRankMark.transform.FindChild("Rank_1").transform.localPosition;

        int goalScore = MatchHelper.GetGoalScore();
        float perScore = RANK_MARK_X_WIDTH / goalScore;
        float endPos = START_RANK_MARK_X + (MatchHelper.GetPlayer(0).CushionScore * perScore);

        TweenPosition tmpPos = objRankMark.transform.FindChild("Rank_1").GetComponent<TweenPosition>();
        tmpPos.enabled = true;
        tmpPos.ResetToBeginning();
        tmpPos.from = currPos;
        tmpPos.to = new Vector3(endPos, currPos.y, currPos.z);
    }

    public void Show_PrematchRanking(rs_clubtm_pre_score Protocol)
    {
        StartCoroutine(FadeInRankingList(Protocol));
    }

    private IEnumerator FadeInRankingList(rs_clubtm_pre_score Protocol)
    {
        // The list button is disabled while the list expands over 0.3 seconds; the 0.5-second wait
        // lets that tween finish.
        ListPressButton.GetComponent<BoxCollider2D>().enabled = false;
        TweenUtils.Set(RankingList, new Vector3(1f, 0f, 1f), Vector3.one, 0.3f, UITweener.Method.Linear);

        yield return new WaitForSeconds(0.5f);

        // Orders the cards by the number of other entries. With one, the rank-1 holder goes first.
        // With two, the player goes first at rank 1, between them otherwise, and last when ranked
        // beyond 32. Three or more only logs an error.
        switch (Protocol.nickname.Count)
        {
            case 0:
                break;
            case 1:
                // 유저 순위가 1등일 경우
                if (Protocol.rank[0] == 1)
                {
                    RankCards[0].SetSiblingIndex(0);
                    MyRankCard.SetSiblingIndex(1);
                }
                // 내가 1등일 경우
                else
                {
                    MyRankCard.SetSiblingIndex(0);
                    RankCards[0].SetSiblingIndex(1);
                }
                break;
            case 2:
                if (Protocol.myRank <= 32)
                {
                    // 내가 1등일 경우
                    if (Protocol.myRank == 1)
                    {
                        MyRankCard.SetSiblingIndex(0);
                    }
                    // 내가 2등일 경우
                    else
                    {
                        RankCards[0].SetSiblingIndex(0);
                        MyRankCard.SetSiblingIndex(1);
                        RankCards[1].SetSiblingIndex(2);
                    }
                }
                // 둘 다 ?위 일 경우
                else
                {
                    RankCards[0].SetSiblingIndex(0);
                    RankCards[1].SetSiblingIndex(1);
                    MyRankCard.SetSiblingIndex(2);
                }
                break;
            default:
                LogFile.Write("### Setting_RankingList ERROR!!! ###");
                break;
        }
        RankingGrid.repositionNow = true;

        ListPressButton.GetComponent<BoxCollider2D>().enabled = true;
        yield return new WaitForSeconds(3.0f);
        // Skips the collapse if the list is no longer fully open or a tap-opened popup is running.
        if (RankingList.transform.localScale != Vector3.one || onclick == true)
        {
            yield break;
        }
        TweenUtils.Set(RankingList, Vector3.one, new Vector3(1f, 0f, 1f), 0.3f, UITweener.Method.Linear);
    }

    public void OnClick_ShowRankingPopup()
    {
        if (MatchHelper.isUIInputPossible() == false)
        {
            return;
        }

        StartCoroutine(ShowRankingPopup());
    }

    /// <summary>
    /// A tap shows the full list for 3 seconds and then collapses it.
    /// </summary>
    private IEnumerator ShowRankingPopup()
    {
        onclick = true;
        RankingList.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(3.0f);
        onclick = false;
        RankingList.transform.localScale = new Vector3(1, 0, 1);
    }

    public void Setting_RankingList(rs_clubtm_pre_score Protocol)
    {
        int rankcnt = Protocol.nickname.Count;
        // 132 plus 85 per card, e.g. two cards give a height of 302.
        ListBackgournd.height = 132 + (85 * rankcnt);

        // A rank of 0 shows localized text in place of the number.
        if (Protocol.myRank != 0)
            MyRankingLabel.text = string.Format(Localization.Get("22040057"), Protocol.myRank, Protocol.totalRanker);
        else
            MyRankingLabel.text = string.Format(Localization.Get("22040057"), Localization.Get("22040058"), Protocol.totalRanker);

        set_ingame_rankList(MyRankCard, Protocol.myRank, Protocol.myRecord, MonoSingleton<NetData>.Instant.AccountProfile.account.lv, MonoSingleton<NetData>.Instant.AccountProfile.account.grade, UIModelManager.MyClub.MyClubData.Name, MonoSingleton<NetData>.Instant.AccountProfile.account.nickName);
        for (int i = 0; i < RankCards.Count; i++)
        {
            RankCards[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < rankcnt; i++)
        {
            // A null card ends the method early, skipping the grid update, the result handling and
            // the list animation.
            if (RankCards[i] == null)
            {
                return;
            }
            RankCards[i].gameObject.SetActive(true);
            set_ingame_rankList(RankCards[i], Protocol.rank[i], Protocol.record[i], Protocol.level[i], Protocol.grade[i], Protocol.name[i], Protocol.nickname[i]);
        }

        // Snaps the grid into place at once, then turns smoothing back on for later repositions.
        RankingGrid.animateSmoothly = false;
        RankingGrid.repositionNow = true;
        RankingGrid.animateSmoothly = true;

        if (MatchHelper.GetGoalScore() <= MatchHelper.GetPlayer(0).CushionScore)
        {
            final_rankNum = Protocol.myRank;
            final_time = Protocol.myRecord;

            if (protocol_ready == true)
            {
                // A result of 1 opens the popup marked as passed only for ranks up to 32. In that
                // case a better time than the saved best is sent as a record when prematch replay
                // is active. A result of 3 opens the popup with zero rank and time.
                if (prematch_result.result == 1)
                {
                    if (final_rankNum <= 32)
                    {
                        InGameUI.Instant.OpenClubTournamentPrematchResult(final_rankNum, final_time, true, prematch_result.result);

                        if (PAM.Instant.isActivePrematchReplay() == true &&
                            final_time < MonoSingleton<NetData>.Instant.saveMyBestRecord)
                        {
                            GameRecordManager.Instant.SendNetworkRecordData(true);
                        }
                    }
                    else
                    {
                        InGameUI.Instant.OpenClubTournamentPrematchResult(final_rankNum, final_time, false, prematch_result.result);
                    }
                }
				if (prematch_result.result == 3)
                {
                    InGameUI.Instant.OpenClubTournamentPrematchResult(0, 0, false, prematch_result.result);
                }
            }
            else
            {
                myRank_ready = true;
            }
        }
        Show_PrematchRanking(Protocol);
    }

    /// <summary>
    /// Writes only the localized rank text and the record formatted by ParseTimeDotHundred_2 into
    /// the card.
    /// </summary>
    private void set_ingame_rankList(Transform target, int rank, long record, int lv, int grade, string clubName, string nickName)
    {
        target.FindChild("rankNum").GetComponent<UILabel>().text = string.Format(Localization.Get("22000572"), rank);
        target.FindChild("timeLabel").GetComponent<UILabel>().text = GeneralUtils.ParseTimeDotHundred_2(record);
    }
    #endregion

}
