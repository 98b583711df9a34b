/*
 * Fills a recycled scroll list of club cards from Data.CurrClubData, with the
 * WrapContentController2 base reusing a fixed set of card views. PopulateData takes the row count
 * and the season type, sets the empty label, and builds the wrap content only when there are rows.
 * SetData binds the card at a wrap slot to the row at a real index and stores that index as the
 * card's Rank. UpdateData rebinds the cards by Rank, and addData requests another page of
 * current-season data, one request at a time.
 */
using UnityEngine;

public class ClubBattleListController : WrapContentController2
{
    private ClubBattleListVP VP;
    private ClubBattleMenuModel Data;
    private BattleClubData currClubData;
    private ClubBattleCardVP currBattleCardVP;
    
    private BattleClubListDataType dataType;

    public ClubBattleListController(ClubBattleListVP wrapContentVP) : base(wrapContentVP)
    {
        Data = UIModelManager.ClubBattle;
        VP = wrapContentVP;
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();
    }

    public override void InitData()
    {
        base.InitData();
        VP.NoDataLabel.gameObject.SetActive(false);
    }

    public void PopulateData(int type)
    {
        dataCount = Data.CurrClubData.Count;
        
        // SortNoData runs before the zero check so that an empty list still shows the right
        // empty-season message.
        SortNoData(type);
                
        if (dataCount == 0) return;
        
        SetWrapcontent(dataCount, 4);
        
        base.PopulateData();
    }

    protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
    {
        base.SetItemData(go, wrapIndex, realIndex);
    }

    protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        // The wrap can ask for slots past the end of the data, and those slots are left untouched.
        if (dataCount <= realIndex) return;

        VP.WrapContent.TopLeniency = 0;
        VP.WrapContent.BotLeniency = 0;
        currClubData = Data.CurrClubData[realIndex];
        currBattleCardVP = VP.ClubBattleCards()[wrapIndex];
        // A null row keeps the card's previous contents and skips base.SetData.
        if (currClubData == null) return;
        currBattleCardVP.Set(currClubData);
        // Rank records the real row index, which UpdateData later uses to find each card's data.
        currBattleCardVP.Rank = realIndex;

        base.SetData(scrollItemTransform, wrapIndex, realIndex);
    }


    public void UpdateData()
    {
        for (int i = 0; i < VP.ClubBattleCards().Length; i++)
        {
            // Cards whose Rank is beyond the current row count keep their old contents.
            if (VP.ClubBattleCards()[i].Rank < Data.CurrClubData.Count)
                VP.ClubBattleCards()[i].Set(Data.CurrClubData[VP.ClubBattleCards()[i].Rank]);
        }
    }
    
    private void SortNoData(int type)
    {
        VP.NoDataLabel.gameObject.SetActive(dataCount == 0);
        VP.LoadingAnimation.SetActive(false);
        
        // Type values other than these two leave dataType and the label text as they were.
        switch ((BattleClubListDataType) type)
        {
            case BattleClubListDataType.CurrentSeason:
                dataType = BattleClubListDataType.CurrentSeason;
                VP.NoDataLabel.text = Localization.Get("22000600");
                break;
            case BattleClubListDataType.LastSeason:
                dataType = BattleClubListDataType.LastSeason;
                VP.NoDataLabel.text = Localization.Get("22000601");
                break;
        }
    }

    public override void ResetToTop()
    {
        base.ResetToTop();
    }

    protected override void addData()
    {
        // Paging applies only when LeagueState is 0 and the current-season tab is shown.
        if (Data.LeagueState != 0)
            return;
        
        if (dataType != BattleClubListDataType.CurrentSeason) return;
        
        if (Data.isEndData == true) return;
        
        // The flag is set before the request so that further scroll triggers return at the check
        // above. ClubBattleMenuController.HideView sets it back to false.
        Data.isEndData = true;
        VP.LoadingAnimation.SetActive(true);
        Data.RequestGuildList();
    }
}
