/*
 * Draws the race-mode ranking strip: each player's mark slides right in proportion to their
 * cushion score toward the goal score, with score balloons, a "rank N/M" label, a 30-second
 * countdown, a winner panel and chat bubbles. Start caches the child widgets of each mark. Every
 * frame, Update recomputes mark positions, draw depths, the local player's rank and the countdown
 * digits from Cushion3Match's race player list. Other code reaches the component through the
 * static Instant property to animate a score change, show the winner or pop up a chat message.
 * While a mark's rank tween is running, the per-frame layout leaves that mark alone so the
 * animation can finish.
 */
using UnityEngine;
using LordeTec;


public class InGameRaceUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instant is null before the component awakes and
    /// after it is destroyed; with several instances the last one awakened is returned.
    /// </summary>
    private static InGameRaceUI _Instant = null;

    public static InGameRaceUI Instant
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

    private const int MAX_RANK_NUM = 8; // 순위표시 최대 갯수
    /// <summary>
    /// A mark's panel depth is START_DEPTH_ID + order * INTERVAL_DEPTH_ID, so the third mark laid
    /// out (order 2) gets 6670.
    /// </summary>
    private const int START_DEPTH_ID = 6660;
    private const int INTERVAL_DEPTH_ID = 5;
    private const float START_RANK_MARK_X = 132f;   // 출발점 좌표
    private const float END_RANK_MARK_X = 490f;     // 도착점 좌표
    /// <summary>
    /// Score 0 puts a mark at x 132 and the goal score at x 490, and the 358 units between are
    /// split evenly per point.
    /// </summary>
    private const float RANK_MARK_X_WIDTH = (END_RANK_MARK_X - START_RANK_MARK_X); // 총이동거리

    [SerializeField]
    public GameObject[] objRankMark;
    private class RaceRankMark
    {
        public long serialID;
        public GameObject objRank;
        public GameObject objMark;
        public GameObject objBalloon;

        public TweenPosition twRankPos;
        public TweenPosition twMarkPos;

        public UISprite uiMarkSprite;
        public UIPanel uiRankPanel;
        public UILabel uiScoreLabel;
    }
    /// <summary>
    /// Slot index equals a player's arrayIndex throughout this class.
    /// </summary>
    private RaceRankMark[] arrayRankMark = new RaceRankMark[MAX_RANK_NUM];

    [SerializeField]
    public GameObject objWinnerMark;    // 우승자
    [SerializeField]
    public GameObject objFinalTime;     // 30초 전
    [SerializeField]
    public GameObject objChatMsg;       // 말풍선표시

    [SerializeField]
    public UILabel uiTotRankLabel;         // 총 랭킹
    [SerializeField]
    public UILabel uiCenterScoreLabel;     // 센터 점수
    [SerializeField]
    public UILabel uiGoalScoreLabel;       // 제한 포인트
    /// <summary>
    /// Both sprites are fetched in ShowFinalTime, which activates objFinalTime, and are only
    /// written by UpdateFinalTime while that object is active.
    /// </summary>
    private UISprite uiSec1Sprite;         // 10초 단위
    private UISprite uiSec2Sprite;         // 1초 단위

    /// <summary>
    /// Lets UpdateRankOrder reset the marks only when the network match user count grows.
    /// </summary>
    private int currMatchRankCount; // Network용 순위 카운트
    private bool firstReset = true;
    private int currMyRank = 1;

    /// <summary>
    /// Each objRankMark entry needs a UIPanel and a TweenPosition, plus a RankGroup child with its
    /// own TweenPosition holding RankMark and RankBalloon/RankScore. Slots beyond
    /// objRankMark.Length stay null.
    /// </summary>
    void Start()
    {
        for (int i=0; i < objRankMark.Length; ++i)
        {
            arrayRankMark[i] = new RaceRankMark();
            arrayRankMark[i].serialID = 0;
            arrayRankMark[i].objRank = objRankMark[i];
            arrayRankMark[i].uiRankPanel = arrayRankMark[i].objRank.GetComponent<UIPanel>();
            arrayRankMark[i].twRankPos = arrayRankMark[i].objRank.GetComponent<TweenPosition>();
            Transform objGroup = arrayRankMark[i].objRank.transform.FindChild("RankGroup");
            arrayRankMark[i].twMarkPos = objGroup.GetComponent<TweenPosition>();

            Transform objMark = objGroup.FindChild("RankMark");
            arrayRankMark[i].objMark = objMark.gameObject;
            arrayRankMark[i].uiMarkSprite = arrayRankMark[i].objMark.GetComponent<UISprite>();

            Transform objBalloon = objGroup.FindChild("RankBalloon");
            arrayRankMark[i].objBalloon = objBalloon.gameObject;

            Transform objScore = objBalloon.FindChild("RankScore");
            arrayRankMark[i].uiScoreLabel = objScore.GetComponent<UILabel>();
        }

        objWinnerMark.SetActive(false);
        objFinalTime.SetActive(false);
    }

    void Update()
    {
        float fElapsed = Time.deltaTime;

        // 순위계산
        UpdateRankOrder(fElapsed);

        // 내 순위 계산.
        UpdateMyRank(fElapsed);

        // 마지막 시간.
        UpdateFinalTime(fElapsed);
    }

    void OnDestroy()
    {
        _Instant = null;
    }

    // 순위 초기화
    void InitRankOrder(int matchUserCount)
    {
        // Slots from the player count up are hidden, so a count of 0 hides all eight.
        for (int i = matchUserCount; i < MAX_RANK_NUM; ++i)
        {
            arrayRankMark[i].objRank.SetActive(false);
        }

        // With no players the label uses the maximum of 8. The centre label uses integer division,
        // so a goal of 15 shows 7.
        if (matchUserCount == 0)
        {
            uiTotRankLabel.text = "순위 1/" + MAX_RANK_NUM;
            uiCenterScoreLabel.text = (GetGoalScore() / 2) + "점";
            uiGoalScoreLabel.text = GetGoalScore() + "점";
        }
        else
        {
            for (int i = 0; i < matchUserCount; ++i)
            {
                if (!arrayRankMark[i].objRank.activeSelf)
                    arrayRankMark[i].objRank.SetActive(true);

                // Each visible mark is reset to the start line with a zero score and its balloon
                // hidden.
                Vector3 pos = arrayRankMark[i].objRank.transform.localPosition;
                pos.x = START_RANK_MARK_X;
                arrayRankMark[i].objRank.transform.localPosition = pos;

                arrayRankMark[i].objBalloon.SetActive(false); // 초기 표시 끔.
                arrayRankMark[i].uiScoreLabel.text = string.Format("{0}", 0);
            }

            uiTotRankLabel.text = "순위 " + currMyRank + "/" + matchUserCount;
            uiCenterScoreLabel.text = (GetGoalScore() / 2) + "점";
            uiGoalScoreLabel.text = GetGoalScore() + "점";
        }
    }

    /// <summary>
    /// Returns true only when no mark among the first raceUsers.Count slots lies further right than
    /// the given mark, so the rightmost mark, ties included, gives true.
    /// </summary>
    bool isMarkFarPosition(int markIndex)
    {
        float pos = arrayRankMark[markIndex].objRank.transform.localPosition.x; // 현재 스코어 위치

        var raceUsers = Cushion3Match.Instant.GetRacePlayers();
        for (int i = 0; i < raceUsers.Count; ++i)
        {
            // 위에 내용이 남아 있으면 false
            if (arrayRankMark[i].objRank.transform.localPosition.x > pos)
            {
                return false;
            }
        }

        // 맨 아래 이므로 항상 true
        return true;
    }

    void UpdateRankOrder(float fElapsed)
    {
        var raceUsers = Cushion3Match.Instant.GetRacePlayers();
        // With no players, the strip is reset to its empty state on every frame.
        if (raceUsers.Count == 0) // NetData
        {
            InitRankOrder(0);
            return;
        }

        // In video replay the marks are reset every frame before the layout below places them
        // again. Live matches reset only when NetData reports more users than at the last reset,
        // and they skip layout until a count above zero has been seen.
        if (MatchHelper.isVideoReplay())
        {
            InitRankOrder(raceUsers.Count);
            currMatchRankCount = raceUsers.Count;
        }
        else
        {
            if (MonoSingleton<NetData>.Instant.GroupMatchUserCount > currMatchRankCount)
            {
                InitRankOrder(MonoSingleton<NetData>.Instant.GroupMatchUserCount);
                currMatchRankCount = MonoSingleton<NetData>.Instant.GroupMatchUserCount;
            }

            if (currMatchRankCount <= 0)
                return;
        }

        // 유저 숫자가 줄어 들으면 해당 인덱스를 끈다.
        for (int i = raceUsers.Count; i < 8; ++i)
        {
            arrayRankMark[i].objRank.SetActive(false);
        }

        // 자신의 RankMark가 Dest되는 동안 다른 마크 갱신하지 못하도록 한다.
        int raceMarkIndex = GetRaceRankMarkIndex();
        // Marks that share a score get sideways offsets of 4 units per sameCount so they don't
        // fully overlap, and depthCount stacks each laid-out mark one depth step above the one
        // before.
        int maxScore = -1;
        int sameCount = 0;
        int depthCount = 0;
        int myIndex = 0;
        // Other players are laid out first in list order. The local player is recorded in myIndex
        // and laid out last, so it gets the highest depth.
        for (int i = 0; i < raceUsers.Count; ++i)
        {
            if (raceUsers[i].arrayIndex == raceMarkIndex) // My User
            {
                myIndex = i;
                continue; // My User
            }

            // A running rank tween means UpatePlayerScore is animating this mark, so its position
            // and depth are kept.
            if (arrayRankMark[raceUsers[i].arrayIndex].twRankPos.enabled)
            {
                continue; // Not Processed
            }

            // sameCount restarts only when a new highest score appears, so players after it with
            // equal or lower scores keep raising it. For example, scores 5, 5, 3 in that order
            // give offsets of 0, 4 and 8 units.
            if (raceUsers[i].CushionScore > maxScore)
            {
                maxScore = raceUsers[i].CushionScore;
                sameCount = 0; // 초기화
            }

            CalcRankOrder(raceUsers[i].serialID, raceUsers[i].arrayIndex, raceUsers[i].CushionScore, sameCount, depthCount, false);
            depthCount++;
            sameCount++;
        }

        // 마지막으로 MyUser Mark 계산.
        if (!arrayRankMark[raceMarkIndex].twRankPos.enabled)
        {
            // For the local player, sameCount is instead the number of other players with exactly
            // the same score, whatever their order.
            sameCount = 0;
            for (int i = 0; i < raceUsers.Count; ++i)
            {
                if (i == myIndex)
                    continue; // My User

                if (raceUsers[myIndex].CushionScore == raceUsers[i].CushionScore)
                {
                    sameCount++;
                }
            }

            CalcRankOrder(raceUsers[myIndex].serialID, raceUsers[myIndex].arrayIndex, raceUsers[myIndex].CushionScore, sameCount, depthCount, true);
        }

        {
            // 하단 순위 계산
            int bottomIndex = raceUsers.Count - 1;
            // The bottom balloon goes to the last list entry, skipping the local player so that
            // the two balloons land on different marks when possible.
            if (raceUsers[bottomIndex].arrayIndex == raceMarkIndex)
            {
                bottomIndex--;
            }

            int bottomMarkIndex = raceUsers[Mathf.Max(bottomIndex, 0)].arrayIndex;
            // If that mark is still animating and is not yet the rightmost, the entry before it is
            // used instead, and the index is then clamped to 0.
            if (arrayRankMark[bottomMarkIndex].twRankPos.enabled && !isMarkFarPosition(bottomMarkIndex))
            {
                // dest 가 아직 다 도착하지 못했으면 bottom-1
                bottomIndex--;
            }

            if (bottomIndex < 0)
            {
                bottomIndex = 0;
            }

            // CalcRankOrder hid the balloon of every mark it laid out, so among those marks only
            // these one or two show a score.
            ShowRankOrderBallon(raceUsers[bottomIndex].arrayIndex, raceUsers[bottomIndex].CushionScore);
            ShowRankOrderBallon(raceUsers[myIndex].arrayIndex, raceUsers[myIndex].CushionScore);
        }
    }

    void UpdateMyRank(float fElapsed)
    {
        var raceUsers = Cushion3Match.Instant.GetRacePlayers();
        if (raceUsers.Count == 0)
            return;

        int myRank = GetMyRank();
        if (myRank != currMyRank)
        {
            currMyRank = myRank;
            // The denominator is the current race list size, whereas InitRankOrder uses the count
            // it was given.
            uiTotRankLabel.text = "순위 " + currMyRank + "/" + raceUsers.Count;
        }
    }

    /// <summary>
    /// The countdown runs only in race matches while the local player has not already won.
    /// </summary>
    void UpdateFinalTime(float fElapsed)
    {
        if (!MatchHelper.isRaceMatch())
            return;

        if (MatchHelper.isRaceMyWin())
            return;

        int remainTime = (int)Cushion3Match.Instant.RemainMatchTime();
        float showTimeFlag = 30f;
        // Showing the panel returns at once, so the digits are first written on the next frame.
        if (!objFinalTime.activeSelf)
        {
            if (remainTime <= showTimeFlag)
                ShowFinalTime();

            return;
        }

        if (remainTime > showTimeFlag)
        {
            objFinalTime.SetActive(false);
            return;
        }

        // 표시상(Time 남은것) 여러 루틴에서 초기화 하므로 여기서 처리함.
        if (currFinalTime != remainTime)
        {
            currFinalTime = remainTime;
            // The digits are the tens and units of the seconds within the minute, so 27 gives
            // sprites "2" and "7".
            int sec10unit = (currFinalTime % 60) / 10;
            int sec1unit = (currFinalTime % 60) % 10;
            uiSec1Sprite.spriteName = string.Format("{0}", sec10unit);
            uiSec2Sprite.spriteName = string.Format("{0}", sec1unit);
        }
    }

    /// <summary>
    /// Places one mark: x comes from the score, depth from depthOrderCount, and the sprite from
    /// whether it is the local player. It also hides the balloon and restarts the inner group tween
    /// with 1 second and a y target of 2.
    /// </summary>
    void CalcRankOrder(long serialID, int index, int playerScore, int sameScoreCount, int depthOrderCount, bool myRank)
    {
        int goalScore = GetGoalScore();
        float chargeValue = RANK_MARK_X_WIDTH / goalScore; // 1점당 움직이는 값

        arrayRankMark[index].serialID = serialID;
        arrayRankMark[index].uiRankPanel.depth = START_DEPTH_ID + depthOrderCount * INTERVAL_DEPTH_ID; // 가장 낮은 높이로

        Vector3 pos = arrayRankMark[index].objRank.transform.localPosition;
        // With a goal of 20, each point is 17.9 units, so score 10 with sameScoreCount 1 lands at
        // 132 + 179 + 4 = 315.
        pos.x = START_RANK_MARK_X + (playerScore * chargeValue) + (sameScoreCount * 4f);
        arrayRankMark[index].objRank.transform.localPosition = pos;
        
        if (myRank)
            arrayRankMark[index].uiMarkSprite.spriteName = "UI_4ball_rank_player";
        else
            arrayRankMark[index].uiMarkSprite.spriteName = "UI_4ball_rank_user";

        if (arrayRankMark[index].objBalloon.activeSelf)
        {
            arrayRankMark[index].objBalloon.SetActive(false);
        }

        arrayRankMark[index].twMarkPos.duration = 1f;
        arrayRankMark[index].twMarkPos.to.y = 2f;
        arrayRankMark[index].twMarkPos.enabled = true;
    }

    /// <summary>
    /// Above zero the balloon is shown with the score, and otherwise it is hidden. Either way, the
    /// group tween restarts with 0.3 seconds and y 6, replacing the values CalcRankOrder set
    /// earlier in the same frame.
    /// </summary>
    void ShowRankOrderBallon(int index, int playerScore)
    {
        if (playerScore <= 0) // 0점이면 이전에는 활성화 하나 바로 비활성화
        {
            if (arrayRankMark[index].objBalloon.activeSelf)
            {
                arrayRankMark[index].objBalloon.SetActive(false);
            }
        }
        else
        {
            if (!arrayRankMark[index].objBalloon.activeSelf)
            {
                arrayRankMark[index].objBalloon.SetActive(true);
            }

            arrayRankMark[index].uiScoreLabel.text = string.Format("{0}", playerScore);
        }
        
        arrayRankMark[index].twMarkPos.duration = 0.3f;
        arrayRankMark[index].twMarkPos.to.y = 6f;
        arrayRankMark[index].twMarkPos.enabled = true;
    }

    /// <summary>
    /// Starts far above any countdown value, so the first comparison in UpdateFinalTime always
    /// redraws the digits.
    /// </summary>
    private int currFinalTime = 10000;

    int GetGoalScore()
    {
        return MatchHelper.GetGoalScore();
    }

    /// <summary>
    /// Rank is 1 plus the number of players listed after the local player with a strictly higher
    /// score, so ties don't lower it. If the local player is missing, myScore stays 0 and every
    /// positive score is counted.
    /// </summary>
    int GetMyRank()
    {
        int rank = 1;

        var raceUsers = Cushion3Match.Instant.GetRacePlayers();
        if (raceUsers.Count == 0)
            return rank;

        int myScore = 0;
        for (int i = 0; i < raceUsers.Count; ++i)
        {
            if (raceUsers[i].arrayIndex == GetRaceRankMarkIndex())
            {
                myScore = raceUsers[i].CushionScore;
                break;
            }
        }

        for (int i = raceUsers.Count - 1; i >= 0; --i)
        {
            if (raceUsers[i].arrayIndex == GetRaceRankMarkIndex())
            {
                return rank;
            }

            if (raceUsers[i].CushionScore > myScore)
            {
                rank++;
            }
        }

        return rank;
    }

    /// <summary>
    /// The local player's mark is always slot 0.
    /// </summary>
    int GetRaceRankMarkIndex()
    {
        return 0;
    }

    public void OnChatMsgFinish()
    {
        objChatMsg.SetActive(false);
    }

    // Motion을 표시하기 위해 순위를 변경하지 않고 유지함.
    public void UpatePlayerScore(int playerIndex)
    {
        // playerIndex is a slot index and must match some player's arrayIndex, because the
        // destination comes from that player's current score.
        var raceUsers = Cushion3Match.Instant.GetRacePlayers();
        Vector3 pos = arrayRankMark[playerIndex].objRank.transform.localPosition;
        Player createPlayer = null;
        for (int i = 0; i < raceUsers.Count; ++i)
        {
            if (raceUsers[i].arrayIndex == playerIndex)
            {
                createPlayer = raceUsers[i];
            }
        }

        int goalScore = GetGoalScore();
        float chargeValue = RANK_MARK_X_WIDTH / goalScore; // 1점당 움직이는 값
        // The destination leaves out the tie offset CalcRankOrder adds, so tied marks meet at the
        // same x while animating.
        float destX = START_RANK_MARK_X + createPlayer.CushionScore * chargeValue;
        
        // The tween restarts from the mark's current position to the new x, keeping y and z. While
        // it stays enabled, UpdateRankOrder does not reposition this mark.
        TweenPosition tw = arrayRankMark[playerIndex].twRankPos;
        tw.enabled = true;
        tw.ResetToBeginning();
        tw.from = pos;
        tw.to = pos;
        tw.to.x = destX;
    }

    // NOTE: 하단만 있음.
    public void ShowWinner(long winnerSerialID)
    {
        // Restarts the position and scale tweens, then fills in the winner's name and "Lv." level
        // from the player looked up by serial ID.
        objWinnerMark.SetActive(true);

        TweenPosition tw = objWinnerMark.GetComponent<TweenPosition>();
        TweenScale ts = objWinnerMark.GetComponent<TweenScale>();
        tw.enabled = true;
        tw.ResetToBeginning();
        ts.enabled = true;
        ts.ResetToBeginning();

        // profile 데이타는 별도로 참조시킴
        Transform objProfile = objWinnerMark.transform.FindChild("Profile");
        Transform objName = objWinnerMark.transform.FindChild("Name");
        Transform objLv = objWinnerMark.transform.FindChild("Level");

        Player user = MatchHelper.GetPlayerFromSerialID(winnerSerialID);

        UILabel uiName = objName.GetComponent<UILabel>();
        uiName.text = user.nickName;

        UILabel uiLv = objLv.GetComponent<UILabel>();
        uiLv.text = "Lv." + user.lv;
        // The profile picture is fetched through InGameUI's coroutine only when a profile string
        // exists and the panel has a Profile child.
        if (!string.IsNullOrEmpty(user.userProfile) &&
            objProfile != null)
        {
            UITexture tex = objProfile.GetComponent<UITexture>();
            StartCoroutine(InGameUI.Instant.DownPicture(user.userProfile, tex));
        }
        
    }

    public void ShowFinalTime()
    {
        objFinalTime.SetActive(true);

        TweenPosition tw = objFinalTime.GetComponent<TweenPosition>();
        TweenScale ts = objFinalTime.GetComponent<TweenScale>();
        tw.enabled = true;
        tw.ResetToBeginning();
        ts.enabled = true;
        ts.ResetToBeginning();

        Transform objSec1 = objFinalTime.transform.FindChild("TimeSec1");
        Transform objSec2 = objFinalTime.transform.FindChild("TimeSec2");

        uiSec1Sprite = objSec1.GetComponent<UISprite>();
        uiSec2Sprite = objSec2.GetComponent<UISprite>();
    }

    /// <summary>
    /// Finds the mark whose serialID matches, and a matching mark that is null or hidden ends the
    /// call without sound. The search does not stop at a match, and the alarm plays after the loop
    /// even when no mark matched.
    /// </summary>
    public void ShowChatMsg(long serialID, int msgIndex)
    {
        for (int i = 0; i < MAX_RANK_NUM; ++i)
        {
            if (arrayRankMark[i].serialID == serialID)
            {
                if (arrayRankMark[i].objRank == null ||
                    arrayRankMark[i].objRank.activeSelf == false)
                    return;

                objChatMsg.SetActive(true);
                
                // position
                Vector3 vPos = arrayRankMark[i].objRank.transform.localPosition;
                // Places the bubble 50 units below the speaker's mark.
                vPos.y -= 50f;
                objChatMsg.transform.localPosition = vPos;

                // text
                BS_MESSAGETABLE itemData =
                    MonoSingleton<Document>.Instant.Table.FindData<BS_MESSAGETABLE>(msgIndex);
                

                Transform objMsgText = objChatMsg.transform.FindChild("MsgText");
                UILabel uiMsgText = objMsgText.GetComponent<UILabel>();
                // Uses the message table row's Dialogue value as the localization key.
                uiMsgText.text = Localization.Get(itemData.Dialogue.ToString());

                TweenScale ts = objChatMsg.GetComponent<TweenScale>();
                TweenAlpha ta = objChatMsg.GetComponent<TweenAlpha>();
                ts.enabled = true;
                ts.ResetToBeginning();
                ta.enabled = true;
                ta.ResetToBeginning();

                // profile 데이타는 별도로 참조시킴
                Transform objProfile = objChatMsg.transform.FindChild("Profile");

                Player user = MatchHelper.GetPlayerFromSerialID(arrayRankMark[i].serialID);
                if (!string.IsNullOrEmpty(user.userProfile) &&
                    objProfile != null)
                {
                    UITexture tex = objProfile.GetComponent<UITexture>();
                    StartCoroutine(InGameUI.Instant.DownPicture(user.userProfile, tex)); 
                }
            }
        }

        MonoSingleton<JukeBox>.Instant.Play("POOL_MSG_ALARM");
    }
}
