/*
 * Shows the pre-battle panel: the start date or a countdown, the player's club weekly rank, and
 * cards for last week's winners.
 */
using UnityEngine;

public class ClubBattlePrepareVP : ViewPresentation {

    [Header("Objects")]
    public GameObject NoDataLabel;
    public GameObject Info;
    public GameObject BannerObject;
    public UITexture BannerTexture;

    [Header("Labels")]
    public UILabel StartTimeLabel;   
    public UILabel MyRankLabel;
    public Transform LastWeekWinnerCardTransform;
    private LastWeekBattleCardVP[] lastWeekWinnerCard;

    private BattleStatusData battleStatusData;

    /// <summary>
    /// Cached on first call; holds one LastWeekBattleCardVP per child of
    /// LastWeekWinnerCardTransform, in child order.
    /// </summary>
    public LastWeekBattleCardVP[] LastWeekWinnerCard()
    {
        if (lastWeekWinnerCard != null)
        {
            return this.lastWeekWinnerCard;
        }

        int childCount = this.LastWeekWinnerCardTransform.childCount;
        lastWeekWinnerCard = new LastWeekBattleCardVP[childCount];
        for (int i = 0; i < childCount; i++)
        {
            lastWeekWinnerCard[i] = LastWeekWinnerCardTransform.GetChild(i).GetComponent<LastWeekBattleCardVP>();
        }

        return this.lastWeekWinnerCard;
    }

    public void UpdateTimer()
    {
        if (battleStatusData == null)
        {
            return;
        }
        // 시작 3600초 전부터 남은 시간을 표시
        if (battleStatusData.ElapseOpenTime < 0
            && -battleStatusData.ElapseOpenTime < 3600)
        {
            // A negative ElapseOpenTime is the seconds left until opening: -1800 shows an
            // 1800-second countdown, while -5000 shows the stored start text.
            StartTimeLabel.text = string.Format(Localization.Get("22000679"), GeneralUtils.ParseTimeKorean(-battleStatusData.ElapseOpenTime));
        }
        else
        {
            // 원래 시작일자 표시
            StartTimeLabel.text = battleStatusData.StartTimeString;
        }
    }

    public void Set(BattleStatusData data)
    {
        Show();
        this.battleStatusData = data;

        UpdateTimer();

        // Front 설정
        int rank = UIModelManager.MyClub.MyClubData.WeeklyRank;
        // A rank of 0 means the club has no weekly rank.
        if (rank != 0)
        {
            MyRankLabel.text = string.Format(Localization.Get("22000572"), rank);
        }
        else
        {
            MyRankLabel.text = Localization.Get("22000649");
        }

        int NotNulldataCount = 0;
        // LastWeekBattleWinner needs an entry for every card; the model pads it to three, with
        // null hiding a card.
        for (int i = 0; i < LastWeekWinnerCard().Length; i++)
        {
            if (data.LastWeekBattleWinner[i] != null)
            {
                LastWeekWinnerCard()[i].Set(data.LastWeekBattleWinner[i]);
                NotNulldataCount++;
            }
            else
            {
                LastWeekWinnerCard()[i].Hide();
            }
        }

        NoDataLabel.SetActive(NotNulldataCount == 0);
    }
}
