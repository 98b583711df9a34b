/*
 * Draws a horizontal race track for a club race match, where each club's marker sits at an x
 * position proportional to its score toward the target score. It also shows the player's rank
 * label, a qualification label, the goal-pass count and a last-30-seconds countdown. Start caches
 * each marker's child components into RaceRankMark slots. Update repositions markers and
 * recomputes the rank only when the club team manager has flagged a redraw, and then clears that
 * flag. The goal-pass count and the countdown are polled every frame. The static Instant is set in
 * Awake and cleared in OnDestroy.
 */
using UnityEngine;
using LordeTec;
using System.Collections.Generic;

public class InGameClubRaceUI : MonoBehaviour
{
    /// <summary>
    /// Cached references for one marker slot: the outer rank object and its tween, the inner
    /// group's tween, the mark sprite, the score balloon and its label, and the serial id of the
    /// club last placed in the slot.
    /// </summary>
    class RaceRankMark
    {
        public long serialID;
        public GameObject objRank;
        public GameObject objMark;
        public GameObject objBalloon;
        public UISprite uiBalloonSprite;
        public TweenPosition twRankPos;
        public TweenPosition twMarkPos;
        public UISprite uiMarkSprite;
        public UILabel uiScoreLabel;
    }

    /// <summary>
    /// InitRankOrder and UpdateRankOrder touch every slot up to this count, so they rely on
    /// objRankMark supplying this many markers in the inspector.
    /// </summary>
    const int MAX_RANK_NUM = 32;
    const int START_DEPTH_ID = 0;
    /// <summary>
    /// Draw-depth spacing per club. A mark gets depth n*5, its balloon n*5+1 and its label n*5+2,
    /// so each club's three layers stay together.
    /// </summary>
    const int INTERVAL_DEPTH_ID = 5;
    /// <summary>
    /// The track runs from x 132 to 490 in local units, a width of 358.
    /// </summary>
    const float START_RANK_MARK_X = 132;
    const float END_RANK_MARK_X = 490;
    const float RANK_MARK_X_WIDTH = END_RANK_MARK_X - START_RANK_MARK_X;
    /// <summary>
    /// Extra x offset per tied club, so marks with equal scores sit 1 unit apart instead of on top
    /// of each other.
    /// </summary>
    const float INTERVAL_MARK_X = 1;

    private static InGameClubRaceUI _Instant = null;

    [SerializeField] public GameObject[] objRankMark;
    [SerializeField] public GameObject objMatchStatus;
    [SerializeField] public GameObject objFinalTime;
    [SerializeField] public UILabel uiTotRankLabel;
    [SerializeField] public UILabel uiCenterScoreLabel;
    [SerializeField] public UILabel uiGoalScoreLabel;

    UISprite uiSec1Sprite;
    UISprite uiSec2Sprite;

    int currMatchRankCount = 0;
    /// <summary>
    /// The sentinel -1 makes the first computed rank or pass count differ from the stored one,
    /// which forces the first label refresh.
    /// </summary>
    int currMyRank = -1;
    int currGoalPassCount = -1;

    RaceRankMark[] arrayRankMark = new RaceRankMark[MAX_RANK_NUM];
    /// <summary>
    /// Starts far above any countdown value, so the first second shown always updates the digit
    /// sprites.
    /// </summary>
    int currFinalTime = 10000;

    public static InGameClubRaceUI Instant
    {
        get
        {
            return _Instant;
        }
    }

    void Awake()
    {
        _Instant = this;
    }

    /// <summary>
    /// A missing RankGroup, RankMark, RankBalloon or RankScore child makes FindChild return null
    /// and throws here. Only the first objRankMark.Length slots are filled.
    /// </summary>
    void Start()
    {
        for( int i=0; i<objRankMark.Length; i++ )
        {
            arrayRankMark[i] = new RaceRankMark();
            arrayRankMark[i].serialID = 0;

            arrayRankMark[i].objRank = objRankMark[i];
            arrayRankMark[i].twRankPos = arrayRankMark[i].objRank.GetComponent<TweenPosition>();

            Transform tmpGroup = arrayRankMark[i].objRank.transform.FindChild("RankGroup");
            arrayRankMark[i].twMarkPos = tmpGroup.GetComponent<TweenPosition>();

            Transform tmpMark = tmpGroup.FindChild("RankMark");
            arrayRankMark[i].objMark = tmpMark.gameObject;
            arrayRankMark[i].uiMarkSprite = arrayRankMark[i].objMark.GetComponent<UISprite>();

            Transform tmpBalloon = tmpGroup.FindChild("RankBalloon");
            arrayRankMark[i].objBalloon = tmpBalloon.gameObject;
            arrayRankMark[i].uiBalloonSprite = tmpBalloon.GetComponent<UISprite>();

            Transform tmpScore = tmpBalloon.FindChild("RankScore");
            arrayRankMark[i].uiScoreLabel = tmpScore.GetComponent<UILabel>();
        }

        // The countdown stays hidden until UpdateFinalTime finds 30 seconds or less remaining.
        objFinalTime.SetActive(false);
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;

        ClubTeamManager clubMgr = Cushion3Match.Instant.GetClubTeamManager();
        // Rank work runs only when the manager flags a change. ResetUpdateRender afterwards keeps
        // the next frames from redoing it.
        if( clubMgr != null && clubMgr.isUpdateRender() == true )
        {
            UpdateRankOrder(deltaTime);

            UpdateMyRank(deltaTime);

            clubMgr.ResetUpdateRender();
        }

        UpdateGoalPassCount(deltaTime);

        UpdateFinalTime(deltaTime);
    }

    void OnDestroy()
    {
        _Instant = null;
    }

    bool isMyClub(long serialID)
    {
        return false;
    }

    /// <summary>
    /// Hides every slot from matchClubCount upward, then resets the visible ones to the track start
    /// with no balloon and a score of 0. The centre label uses integer division, e.g. a goal of 15
    /// shows 7.
    /// </summary>
    void InitRankOrder(int matchClubCount)
    {
        for( int i=matchClubCount; i<MAX_RANK_NUM; i++ )
        {
            arrayRankMark[i].objRank.SetActive(false);
        }

        // 클럽 정보가 없다.
        if( matchClubCount == 0 )
        {
            // With no clubs, placeholder labels show rank 1 out of the full slot count.
            uiTotRankLabel.text = "순위 1/" + MAX_RANK_NUM;
            uiCenterScoreLabel.text = (GetGoalScore()/2).ToString() + "점";
            uiGoalScoreLabel.text = GetGoalScore().ToString() + "점";
            return;
        }

        for( int i=0; i<matchClubCount; i++ )
        {
            {
                if( arrayRankMark[i].objRank.activeSelf == false )
                {
                    arrayRankMark[i].objRank.SetActive(true);
                }

                Vector3 tmpPos = arrayRankMark[i].objRank.transform.localPosition;
                tmpPos.x = START_RANK_MARK_X;
                arrayRankMark[i].objRank.transform.localPosition = tmpPos;

                arrayRankMark[i].objBalloon.SetActive(false);
                arrayRankMark[i].uiScoreLabel.text = string.Format("{0}",0);
            }
        }

        // Uses the last rank UpdateMyRank computed. On the first pass this is still -1 until
        // UpdateMyRank runs later in the same frame.
        uiTotRankLabel.text = "순위 " + currMyRank + "/" + matchClubCount;
        uiCenterScoreLabel.text = (GetGoalScore()/2).ToString() + "점";
        uiGoalScoreLabel.text = GetGoalScore().ToString() + "점";
    }

    /// <summary>
    /// Returns true when no marker among the first GetRacePlayers().Count slots lies further right
    /// than markIndex.
    /// </summary>
    bool isMarkFarPosition(int markIndex)
    {
        float markPosX = arrayRankMark[markIndex].objRank.transform.localPosition.x;
        List<Player> playerList = Cushion3Match.Instant.GetRacePlayers();
        for( int i=0; i<playerList.Count; i++ )
        {
            if( arrayRankMark[i].objRank.transform.localPosition.x > markPosX )
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Re-initialises only when the team count grows, so a shrinking list keeps the old count. It
    /// finds the player's club, places every other club in list order, places the player's mark
    /// last so it draws on top, and finally shows balloons for the last entry and the player.
    /// </summary>
    void UpdateRankOrder(float fElapsed)
    {
        ClubTeamManager clubMgr = Cushion3Match.Instant.GetClubTeamManager();
        List<ClubTeam> currTeamList = clubMgr.GetLeagueTeam();

        if( currTeamList.Count == 0 )
        {
            InitRankOrder(0);
            return;
        }
        else if( currTeamList.Count > currMatchRankCount )
        {
            InitRankOrder(currTeamList.Count);
            currMatchRankCount = currTeamList.Count;
        }

        if( currMatchRankCount <= 0 )
        {
            return;
        }

        int prevScore = -1;
        int scoreCount = 0;
        int orderCount = 0;

        // Stays 0 when no entry matches the player's club, so slot 0 is then treated as the
        // player's.
        int myIndex = 0;
        for( int i=0; i<currTeamList.Count; i++ )
        {
            if( NetData.Instant.isMyClubID(currTeamList[i].serialID) == true )
            {
                myIndex = i;
                break;
            }
        }

        bool isNextRender = false;
        for( int i=0; i<MAX_RANK_NUM; i++ )
        {
            // 클럽이 없다.
            if( i >= currTeamList.Count )
            {
                if( arrayRankMark[i].objRank.activeSelf == true )
                {
                    arrayRankMark[i].objRank.SetActive(false);
                }
            }
            else
            {
                if( arrayRankMark[i].objBalloon.activeSelf == true )
                {
                    arrayRankMark[i].objBalloon.SetActive(false);
                }

                if( i == myIndex )
                {
                    continue;
                }

                // The tie counter resets only when a score rises above the previous one. For
                // scores 3,5,5,8 the offsets are 0,0,1,0; a lower score after a higher one keeps
                // counting.
                if( currTeamList[i].score > prevScore )
                {
                    prevScore = currTeamList[i].score; 
                    scoreCount = 0;
                }

                CalcRankOrder(currTeamList[i].serialID,
                                      i, currTeamList[i].score, scoreCount, orderCount, false);
                // orderCount grows with every placed club, so later clubs draw above earlier ones.
                orderCount++;
                scoreCount++;
            }
        }

        // The player's mark is placed only while its outer TweenPosition is disabled. Its tie
        // offset counts every other club with exactly its score, so for two rivals on the same
        // score it is shifted by 2 units, to the end of that group.
        if( arrayRankMark[myIndex].twRankPos.enabled == false )
        {
            scoreCount = 0;
            for( int i=0; i<currTeamList.Count; i++ )
            {
                if( i == myIndex )
                {
                    continue;
                }

                if( currTeamList[myIndex].score == currTeamList[i].score )
                {
                    scoreCount++;
                }
            }
            CalcRankOrder(currTeamList[myIndex].serialID,
                                  myIndex, currTeamList[myIndex].score, scoreCount, orderCount, true);
        }

        // try lastRank
        int lastIndex = currTeamList.Count - 1;
        // Skips the player's own slot when it is last. With one club, lastIndex goes to -1 and is
        // clamped back to 0, so both balloon calls hit the same slot.
        if( lastIndex == myIndex )
        {
            lastIndex--;
        }
        if( lastIndex < 0 )
        {
            lastIndex = 0;
        }
        ShowRankOrderBallon(lastIndex, lastIndex, currTeamList[lastIndex].score);
        ShowRankOrderBallon(myIndex, myIndex, currTeamList[myIndex].score);
    }

    /// <summary>
    /// The rank label and the qualification label are rewritten only when the rank changes.
    /// </summary>
    void UpdateMyRank(float fElapsed)
    {
        ClubTeamManager clubMgr = Cushion3Match.Instant.GetClubTeamManager();
        List<ClubTeam> currTeamList = clubMgr.GetLeagueTeam();

        if( currTeamList.Count == 0 )
        {
            return;
        }

        int rankid = GetMyRank();
        if (rankid != currMyRank)
        {
            currMyRank = rankid;
            uiTotRankLabel.text = "순위 " + currMyRank+"/"+currTeamList.Count;

            bool isDraw = true;
            Transform myPassLabel = objMatchStatus.transform.FindChild("MyPassLabel");
            if( UIModelManager.ClubBattle.LeagueState > 2 )
            {
                // Half the league state is the qualifying count, e.g. a state of 8 lets ranks 1 to
                // 4 pass. A count above 2 uses the formatted text with that number; otherwise
                // fixed text is used.
                int x = UIModelManager.ClubBattle.LeagueState / 2;
                if (currMyRank <= x)
                {
                    if (myPassLabel != null)
                    {
                        myPassLabel.gameObject.SetActive(true);
                        if (x > 2)
                        {
                            myPassLabel.GetComponent<UILabel>().text = string.Format(Localization.Get("22000654"),x);
                        }
                        else
                        {
                            myPassLabel.GetComponent<UILabel>().text = Localization.Get("22000655");
                        }
                    }
                }
                else
                {
                    isDraw = false; 
                }
            }
            else
            {
                isDraw = false;
            }

            // The label is hidden when the player is outside the qualifying ranks or the league
            // state is 2 or less.
            if( myPassLabel != null && isDraw == false)
            {
                myPassLabel.gameObject.SetActive(false);
            }
        }
    }

    void UpdateGoalPassCount(float fElapsed)
    {
        ClubTeamManager clubMgr = Cushion3Match.Instant.GetClubTeamManager();
        if (clubMgr != null && currGoalPassCount != clubMgr.GetGoalPassCount())
        {
            currGoalPassCount = clubMgr.GetGoalPassCount();

            Transform passLebel = objMatchStatus.transform.FindChild("PassLabel");
            if( passLebel != null )
            {
                passLebel.GetComponent<UILabel>().text = string.Format(Localization.Get("22000656"), currGoalPassCount);
            }
        }
    }

    /// <summary>
    /// Runs only in club race matches, and stops updating once the player's club has won. It shows
    /// the countdown at 30 seconds or less, hides it if time goes back above that, and redraws the
    /// digits only when the whole second changes.
    /// </summary>
    void UpdateFinalTime(float fElapsed)
    {
        if( LordeTec.MatchHelper.isClubRaceMatch() == false )
        {
            return;
        }

        // 내가 우승하면 보이지 않도록 한다.
        if( LordeTec.MatchHelper.isClubRaceMyWin() == true )
        {
            return;
        }

        int restTime = (int)Cushion3Match.Instant.RemainMatchTime();
        float startTime = 30;

        if( objFinalTime.activeSelf == false )
        {
            if( restTime <= startTime )
            {
                ShowFinalTime();
            }
        }
        else
        {
            if( restTime > startTime )
            {
                objFinalTime.SetActive(false);
            }
            else
            {
                if( currFinalTime != restTime )
                {
                    currFinalTime = restTime;

                    // Splits the seconds within the minute into tens and ones, e.g. 27 gives
                    // sprites "2" and "7". The sprites are cached by ShowFinalTime.
                    int sec1 = (currFinalTime%60)/10;
                    int sec2 = (currFinalTime%60)%10;

                    uiSec1Sprite.spriteName = string.Format("{0}", sec1);
                    uiSec2Sprite.spriteName = string.Format("{0}", sec2);
                }
            }
        }
    }

    /// <summary>
    /// Scores are capped at the goal, so marks never pass the track end. Example: goal 20 gives
    /// 17.9 per point; a score of 10 with one earlier tie lands at 132 + 179 + 1 = 312. The mark
    /// then lifts to y 2 over 0.2 seconds.
    /// </summary>
    void CalcRankOrder(long serialID, int index, int score, int sameScoreCount, int depthOrderCount, bool myRank)
    {
        int goalScore = GetGoalScore();
        float perScore = RANK_MARK_X_WIDTH/goalScore;

		if (score >= goalScore) {
			score = goalScore;
		}
		arrayRankMark[index].serialID = serialID;

		Vector3 tmpPos = arrayRankMark [index].objRank.transform.localPosition;
		tmpPos.x = START_RANK_MARK_X + (score * perScore + sameScoreCount * INTERVAL_MARK_X);
		arrayRankMark [index].objRank.transform.localPosition = tmpPos;

		if( myRank == true )
		{
			arrayRankMark[index].uiMarkSprite.spriteName = "UI_4ball_rank_player";
		}
		else
		{
			arrayRankMark[index].uiMarkSprite.spriteName = "UI_4ball_rank_user";
		}

		int depth = depthOrderCount * INTERVAL_DEPTH_ID;
		arrayRankMark[index].uiMarkSprite.depth = depth;

		if( arrayRankMark[index].objBalloon.activeSelf == true )
		{
			arrayRankMark[index].objBalloon.SetActive(false);
		}

		arrayRankMark[index].twMarkPos.duration = 0.2f;
		arrayRankMark[index].twMarkPos.to.y = 2f;
		arrayRankMark [index].twMarkPos.enabled = true;
    }

    /// <summary>
    /// A score of 0 or less hides the balloon. Otherwise the balloon and label are layered just
    /// above this slot's mark depth, and the mark lifts higher, to y 6 over 0.3 seconds.
    /// </summary>
    void ShowRankOrderBallon(int index, int depthOrderCount, int score)
    {
        if( score <= 0 )
        {
            if( arrayRankMark[index].objBalloon.activeSelf == true )
            {
                arrayRankMark[index].objBalloon.SetActive(false);
            }
        }
        else
        {
            if( arrayRankMark[index].objBalloon.activeSelf == false )
            {
                arrayRankMark[index].objBalloon.SetActive(true);
            }

			arrayRankMark[index].uiScoreLabel.text = string.Format("{0}", score);
			int depth = depthOrderCount * INTERVAL_DEPTH_ID;
			arrayRankMark[index].uiBalloonSprite.depth = depth+1;
			arrayRankMark[index].uiScoreLabel.depth = depth+2;
        }

        arrayRankMark[index].twMarkPos.duration = 0.3f;
        arrayRankMark[index].twMarkPos.to.y = 6f;
        arrayRankMark [index].twMarkPos.enabled = true;
    }

    int GetGoalScore()
    {
        return NetData.Instant.ClubMatchData.targetScore;
    }

    /// <summary>
    /// Counts from the end of the list, so the last entry is rank 1. With 5 teams and the player at
    /// index 3, the rank is 2. An empty list gives 1, and a list without the player gives Count+1.
    /// </summary>
    int GetMyRank()
    {
        int rankId = 1;     // start rank Id

        ClubTeamManager clubMgr = Cushion3Match.Instant.GetClubTeamManager();
        List<ClubTeam> currTeamList = clubMgr.GetLeagueTeam();

        if( currTeamList.Count == 0 )
        {
            return rankId;
        }

        for( int i=currTeamList.Count-1; i>=0; i-- )
        {
            if( NetData.Instant.isMyClubID(currTeamList[i].serialID) == true )
            {
                return rankId;
            }
            rankId++;
        }

        return rankId;
    }

	public void OnChatMsgFinish()
	{
	}

	/// <summary>
	/// Restarts the position and scale tweens from the beginning, and caches the two digit sprites
	/// that UpdateFinalTime writes into.
	/// </summary>
	public void ShowFinalTime()
	{
		objFinalTime.SetActive(true);

		TweenPosition twPos = objFinalTime.GetComponent<TweenPosition>();
		TweenScale twScale = objFinalTime.GetComponent<TweenScale>();

		twPos.enabled = true;
		twPos.ResetToBeginning();

		twScale.enabled = true;
		twScale.ResetToBeginning();

		Transform uiSec1 = objFinalTime.transform.FindChild("TimeSec1");
		Transform uiSec2 = objFinalTime.transform.FindChild("TimeSec2");

		uiSec1Sprite = uiSec1.GetComponent<UISprite>();
		uiSec2Sprite = uiSec2.GetComponent<UISprite>();
	}

	public void ShowChatMsg(long serialID, int msgIndex)
	{
	}
}
