/*
 * Shows a club battle's current stage from a BattleStatusData. Set picks the status text and
 * rebuilds the entry effect when it is first shown or when InProgress changes. It then builds the
 * game type line from the club league table, picks one of the no-club, low-rank and ready panels,
 * shows a toast for each club newly marked as reaching the next league, and restarts the
 * countdown. UnityUpdate ticks the countdown each frame until Hide stops it, destroys the effect
 * and clears FXShown, so the next Set plays the effect again.
 */
using System.Linq;
using UnityEngine;
using LordeTec;

public class ClubBattleInProgressVP : ViewPresentation
{
    [Header("ViewPresentation")]
    public SphereVP SphereVP;
    public MatchingAnimationVP MatchingAnimationVP;
    
    [Header("States")]
    public GameObject NoClub;
    public GameObject LowRank;
    public GameObject Ready;
    public GameObject ReadyInProgress;
    public GameObject ReadyNextLeague;
    
    [Header("Labels")]
    public UILabel BattleStatus;
    public UILabel BattleGameType;
    public UILabel BattleStartTime;
    public UILabel CurrentRank;
    public UILabel JoinCount;
    public UILabel CurrentScore;
    public UILabel CurrentMyScore;
    public UILabel StartTimeCountdown;
    public UILabel LowRankLabel;
    public UILabel NextLeagueLabel;
    
    [Header("Button")]
    public UIButtonX JoinButton;
    public UIButtonX LeaveButton;

    [Header("Button")] 
    public GameObject InProgressAnimation;

    [Header("EnterFX")]
    public GameObject ClubBattleEnterFXPrefab;
    public Transform FXParent;
    private GameObject clubBattleEnterFX;
    private bool FXShown = false;

    /// <summary>
    /// The last data passed to Set, which UpdateTimer reads.
    /// </summary>
    private BattleStatusData battleStatusData;
    private BS_CLUB_LEAGUE clubLeagueTable;
    private bool countdownTimeActive;
    private float countdownTime;

    [Header("ReachNextLeagueToast")]
    public GameObject NextLeagueToastPrefab;
    /// <summary>
    /// Stays true until the first Set, which marks the existing next-league flags as seen without
    /// showing toasts.
    /// </summary>
    private bool firstLoad = true;
    private string battleStatusText = string.Empty;
    private string currentRankText = string.Empty;
    private string battleGameTypeText = string.Empty;
    private bool prevInProgressState;

    protected override void UnityUpdate()
    {
        base.UnityUpdate();
        CountDownTimer();
    }

    private void CountDownTimer()
    {
        if (!countdownTimeActive)
        {
            return;
        }

        // countdownTime drops by the frame time on each frame. For example, 90 seconds after 30
        // frames of 0.02 s reads 89.4.
        countdownTime -= Time.deltaTime;
        StartTimeCountdown.text = GeneralUtils.ParseTimeKoreanClubLeagueRemaining(countdownTime);
    }

    /// <summary>
    /// While in progress the countdown starts from RemainTime, and otherwise from ElapseOpenTime. A
    /// negative value is flipped, so -90 becomes 90. battleStatusData must already be set when this
    /// runs.
    /// </summary>
    public void UpdateTimer()
    {
        if (battleStatusData.InProgress)
        {
            countdownTime = battleStatusData.RemainTime;
        }
        else
        {
            countdownTime = battleStatusData.ElapseOpenTime;
        }
        
        if (countdownTime < 0)
        {
            countdownTime = -countdownTime;
        }
        countdownTimeActive = true;
    }

    public override void Hide()
    {
        // Clearing FXShown makes the next Set create a fresh effect, and the countdown stays
        // stopped until UpdateTimer runs again.
        FXShown = false;
        countdownTimeActive = false;

        if (clubBattleEnterFX != null)
        {
            Destroy(clubBattleEnterFX);
        }
        
        base.Hide();
    }

    public void Set(BattleStatusData data)
    {
        // Show runs first, and battleStatusData is stored before UpdateTimer reads it further
        // down.
        Show();

        clubLeagueTable = UIModelManager.ClubBattle.ClubLeagueTable;
        battleStatusData = data;

        // A status outside the ten listed cases keeps the text from the previous call, because
        // battleStatusText is a field.
        switch (data.BattleStatus)
        {
            case BattleStatusType.Rank32_Prepare:
                battleStatusText = Localization.Get("22000602");
                break;

            case BattleStatusType.Rank32_Progress:
                battleStatusText = Localization.Get("22000603");
                break;

            case BattleStatusType.Rank16_Prepare:
                battleStatusText = Localization.Get("22000604");
                break;

            case BattleStatusType.Rank16_Progress:
                battleStatusText = Localization.Get("22000605");
                break;

            case BattleStatusType.Rank8_Prepare:
                battleStatusText = Localization.Get("22000606");
                break;

            case BattleStatusType.Rank8_Progress:
                battleStatusText = Localization.Get("22000607");
                break;

            case BattleStatusType.Rank4_Prepare:
                battleStatusText = Localization.Get("22000608");
                break;

            case BattleStatusType.Rank4_Progress:
                battleStatusText = Localization.Get("22000609");
                break;

            case BattleStatusType.Rank2_Prepare:
                battleStatusText = Localization.Get("22000610");
                break;

            case BattleStatusType.Rank2_Progress:
                battleStatusText = Localization.Get("22000611");
                break;
        }

        // NOTE : To reset Animation
        if ((!FXShown) || (prevInProgressState != data.InProgress))
        {
            if (clubBattleEnterFX != null)
            {
                Destroy(clubBattleEnterFX);
            }
            clubBattleEnterFX = Instantiate(ClubBattleEnterFXPrefab) as GameObject;
            clubBattleEnterFX.transform.parent = FXParent;
            clubBattleEnterFX.transform.localPosition = Vector3.zero;
            clubBattleEnterFX.transform.localScale = Vector3.one;
            clubBattleEnterFX.GetComponent<ClubBattleEnterFXVP>().FXLabel.text = battleStatusText;
            FXShown = true;
        }

        prevInProgressState = data.InProgress;
        
        BattleStatus.text = battleStatusText;
        BattleStartTime.text = data.StartTimeShortString;
        // In the two excluded league states, battleGameTypeText is not rebuilt and keeps its
        // previous value.
        if (data.LeagueState != ClubLeagueState.클럽리그_끝 &&
            data.LeagueState != ClubLeagueState.환전_기간)
        {
            // Each rule family has its own format, and all are filled with TargetScore. A rule
            // that is not listed leaves the text unchanged before the optional suffix.
            switch (clubLeagueTable.GameRule1)
            {
                case BS_DATA.ClubLeague_Rule1.Standard_8Ball:
                case BS_DATA.ClubLeague_Rule1.Call_8Ball:
                case BS_DATA.ClubLeague_Rule1.AllBallsCall_8Ball:
                    battleGameTypeText = string.Format(
                        Localization.Get("22000612"),
                        clubLeagueTable.TargetScore);
                    break;
                case BS_DATA.ClubLeague_Rule1.NoCushion_4Ball:
                case BS_DATA.ClubLeague_Rule1.YesCushion_4Ball:
					battleGameTypeText = string.Format(
						Localization.Get("22000613"),
						clubLeagueTable.TargetScore);
					break;
                case BS_DATA.ClubLeague_Rule1.Standard_3Cushion:
                case BS_DATA.ClubLeague_Rule1.Jukbang_3Cushion:
                case BS_DATA.ClubLeague_Rule1.Garak_3Cushion:
					battleGameTypeText = string.Format(
						Localization.Get("22000614"),
						clubLeagueTable.TargetScore);
					break;
            }
            // A nonzero ConfirmedNextRoundTeamCount appends a second formatted part that carries
            // that count.
            if (data.ConfirmedNextRoundTeamCount != 0)
            {
                battleGameTypeText += string.Format(Localization.Get("22000678"), data.ConfirmedNextRoundTeamCount);
            }
        }
        BattleGameType.text = battleGameTypeText;

        // All three panels are hidden first so that only the one picked below stays active. A
        // BattleInfoShowData value outside the three cases leaves all of them hidden.
        NoClub.SetActive(false);
        LowRank.SetActive(false);
        Ready.SetActive(false);

        UpdateTimer();
        
        switch (data.BattleInfoShowData)
        {
            case BattleInfoShowDataType.NoClub:
                currentRankText = Localization.Get("22000615");
                NoClub.SetActive(true);
                break;

            case BattleInfoShowDataType.LowRank:
                currentRankText = string.Format(Localization.Get("22000618"), data.CurrentRank);
                
                // A rank of 0 or above 32 always gets the generic low-rank text. Ranks 1 to 32
                // pick their text from LowRankMarkType.
                if (data.CurrentRank == 0 || data.CurrentRank > 32)
                {
                    LowRankLabel.text = Localization.Get("22000651");
                }
                else
                {
                    switch (data.MyClubData.LowRankMarkType)
                    {
                        case LowRankMarkType.Fail16:
                            LowRankLabel.text = string.Format(Localization.Get("22000700"), Localization.Get("22000681"));
                            break;
                        case LowRankMarkType.Fail8:
                            LowRankLabel.text = string.Format(Localization.Get("22000700"), Localization.Get("22000682"));
                            break;
                        case LowRankMarkType.Fail4:
                            LowRankLabel.text = string.Format(Localization.Get("22000700"), Localization.Get("22000683"));
                            break;
                        case LowRankMarkType.Fail2:
                            LowRankLabel.text = string.Format(Localization.Get("22000700"), Localization.Get("22000684"));
                            break;
                        case LowRankMarkType.FailWin:
                            LowRankLabel.text = Localization.Get("22000701");
                            break;
                        default:
                            LowRankLabel.text = Localization.Get("22000651");
                            break;
                    }
                }
                
                LowRank.SetActive(true);
                break;

            case BattleInfoShowDataType.InProgress:
                currentRankText = string.Format(Localization.Get("22000618"), data.CurrentRank);
                Ready.SetActive(true);
                
                // Without MyClubData, the panel depends on score alone. With TargetScore 100, a
                // score of 99 shows ReadyInProgress and a score of 100 shows ReadyNextLeague. With
                // club data, ReachedNextLeague decides instead.
                if (data.MyClubData == null)
                {
                    ReadyInProgress.SetActive(data.CurrentScore < clubLeagueTable.TargetScore);
                    ReadyNextLeague.SetActive(data.CurrentScore >= clubLeagueTable.TargetScore);
                }
                else
                { 
                    ReadyInProgress.SetActive(!data.MyClubData.ReachedNextLeague);
                    ReadyNextLeague.SetActive(data.MyClubData.ReachedNextLeague);
                }

                NextLeagueLabel.text = string.Format(Localization.Get("22000680"), data.NextLeagueState);
                break;
        }

        // The keys are copied to an array first, so dictionary values can be written inside the
        // loops below.
        var enumerator = UIModelManager.ClubBattle.ReachedNextLeagueClubs.Keys.ToArray();
        // The first Set only marks every club already in ReachedNextLeagueClubs as seen, so no
        // toasts appear for them. Later calls show a toast for each club still marked false and
        // then mark it. BattleClubDictionary must hold every such club serial.
        if (firstLoad)
        {
            firstLoad = false;
            foreach (var clubSerial in enumerator)
            {
                UIModelManager.ClubBattle.ReachedNextLeagueClubs[clubSerial] = true;
            }
        }
        else
        {
            foreach (var clubSerial in enumerator)
            {
                if (UIModelManager.ClubBattle.ReachedNextLeagueClubs[clubSerial]) continue;
                CreateNextLeagueToast(UIModelManager.ClubBattle.BattleClubDictionary[clubSerial], 
                    string.Format(Localization.Get("22000715"), data.NextLeagueState));
                UIModelManager.ClubBattle.ReachedNextLeagueClubs[clubSerial] = true;
            }
        }
        
        CurrentRank.text = currentRankText;
        CurrentScore.text = string.Format(Localization.Get("22000619"), data.CurrentScore);
        CurrentMyScore.text = string.Format(Localization.Get("22000619"), data.MyScore);
        // The join count is shown against a fixed 10.
        JoinCount.text = string.Format(Localization.Get("22000620"), data.JoinMemberCount, 10);

        InProgressAnimation.SetActive(data.InProgress);
    }
    
    private void CreateNextLeagueToast(BattleClubData data, string nextLeagueString)
    {
        // Each toast is parented to the PopupMenu instance and given the club data and the
        // next-league text.
        GameObject go = NetData.Instant.Instantiater(NextLeagueToastPrefab);
        go.transform.parent = PopupMenu.Instant.transform;
        go.GetComponent<NextLeagueReachToastVP>().SetData(data, nextLeagueString);
    }
}
