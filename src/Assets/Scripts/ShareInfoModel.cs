/*
 * Holds the values shown in share messages: minigame earnings, a game win, a level, a league
 * ranking, and a rank against a friend. Each Set method fills one group of fields. The string
 * properties turn the stored enums into localized text through Localization.Get. They return an
 * empty string for any value without a case, such as None.
 */
using UnityEngine;
using LordeTec;

public class ShareInfoModel
{
    /// <summary>
    /// Starts at None, so CurrMoneySource gives an empty string until SetMinigameInfo is called.
    /// </summary>
    EarnMoneyPopupModel.MoneySource _CurrMoneySource = EarnMoneyPopupModel.MoneySource.None;
    EarnMoneyPopupModel.PrizeType _MinigamePrizeType = EarnMoneyPopupModel.PrizeType.None;
    public int EarnedAmount = 0;
    public int Level = 0;
    /// <summary>
    /// Defaults to Mode8Ball, so CurrGameMode returns that mode's text even before SetWinnerInfo is
    /// called.
    /// </summary>
    GameMode _CurrGameMode = GameMode.Mode8Ball;
    public string CurrentRoomName = string.Empty;
    public int WonAmount = 0;
    public string MyLeagueName = string.Empty;
    public int MyLeagueRank = 0;
    public int MyRank = 0;
    public int FriendRank = 0;
    public long FriendUserSerial = 0;
    public string FriendNickname = string.Empty;

    public string CurrMoneySource
    {
        get
        {
            string moneySource = string.Empty;
            switch (this._CurrMoneySource)
            {
                case EarnMoneyPopupModel.MoneySource.FreeCoin:
                    // Each source joins two localized strings; FreeCoin uses a different second
                    // key from Hilo and Roulette, which share one.
                    moneySource = Localization.Get("12500005") + Localization.Get("12500015");
                    break;
                case EarnMoneyPopupModel.MoneySource.Hilo:
                    moneySource = Localization.Get("12500007") + Localization.Get("12500014");
                    break;
                case EarnMoneyPopupModel.MoneySource.Roulette:
                    moneySource = Localization.Get("12500006") + Localization.Get("12500014");
                    break;
            }
            return moneySource;
        }
    }

    public string MinigamePrizeType
    {
        get
        {
            string minigamePrizeType = string.Empty;
            switch(this._MinigamePrizeType)
            {
                case EarnMoneyPopupModel.PrizeType.Cash:
                    minigamePrizeType = Localization.Get("12500002");
                    break;
                case EarnMoneyPopupModel.PrizeType.Coin:
                    minigamePrizeType = Localization.Get("12500003");
                    break;
                case EarnMoneyPopupModel.PrizeType.FreeSpin:
                    minigamePrizeType = Localization.Get("12500004");
                    break;
            }
            return minigamePrizeType;
        }
    }

    public string CurrGameMode
    {
        get
        {
            string minigamePrizeType = string.Empty;
            switch(this._CurrGameMode)
            {
                // Mode3Cushion and Mode4Ball both map to the same localized key; only Mode8Ball
                // has its own.
                case GameMode.Mode3Cushion:
                    minigamePrizeType = Localization.Get("12500013");
                    break;
                case GameMode.Mode4Ball:
                    minigamePrizeType = Localization.Get("12500013");
                    break;
                case GameMode.Mode8Ball:
                    minigamePrizeType = Localization.Get("12500012");
                    break;
            }
            return minigamePrizeType;
        }
    }

    /// <summary>
    /// Stores the enums for the two getters above, plus the amount as given.
    /// </summary>
    public void SetMinigameInfo(EarnMoneyPopupModel.MoneySource source, EarnMoneyPopupModel.PrizeType prizeType, int earnedAmount)
    {
        this._CurrMoneySource = source;
        this._MinigamePrizeType = prizeType;
        this.EarnedAmount = earnedAmount;
    }

    public void SetWinnerInfo(GameMode gameMode, string currentRoomName, int wonAmount)
    {
        this._CurrGameMode = gameMode;
        this.CurrentRoomName = currentRoomName;
        this.WonAmount = wonAmount;
    }

    public void SetLevelInfo(int level)
    {
        Level = level;
    }

    public void SetRankingInfo(string myLeagueName, int myLeagueRank)
    {
        MyLeagueName = myLeagueName;
        MyLeagueRank = myLeagueRank;
    }

    /// <summary>
    /// Stores both ranks and the friend's serial and nickname exactly as passed, without checks.
    /// </summary>
    public void SetReverseRankingInfo(int myRank, int friendRank, long friendUserSerial, string friendNickname)
    {
        MyRank = myRank;
        FriendRank = friendRank;
        FriendUserSerial = friendUserSerial;
        FriendNickname = friendNickname;
    }
}
