/*
 * Shows the end-of-season results popup with one grade-league tab and three other-league tabs. All
 * tab buttons share one click handler, which finds the clicked button's index in
 * CategoryButtons(), swaps the active CategoryGO() object and redraws through DisplayData.
 * InitData opens on the league tab by simulating a click. Closing calls
 * ReferenceManager.ShowSeasonNewPopup after the base hide. All figures come from the shared
 * SeasonEndPopupModel.
 */
using UnityEngine;

public class SeasonEndPopupController : PopupController 
{
	#region Variables
	private static SeasonEndPopupVP VP;
	private static SeasonEndPopupModel seasonEnd;
	/// <summary>
	/// The category object currently shown; null until the first click, when ActiveLeague is
	/// treated as the one to hide.
	/// </summary>
	private GameObject currActiveCategory;
	#endregion
	
	public SeasonEndPopupController(PopupVP popupVP) : base(popupVP)
	{
		VP = (SeasonEndPopupVP)popupVP;
		
		foreach (UIButtonX button in VP.CategoryButtons())
		{
			button.Clicked += OnClickCategoryButton;
		}

		VP.ExitButton.Clicked += HideView;
		
		ReferenceManager.OpenSeasonEndPopup += ShowView;
		seasonEnd = UIModelManager.SeasonEndPopup;
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe();
		ReferenceManager.OpenSeasonEndPopup -= ShowView;
		
		// VP is static and stays null if no controller was ever built; in that case no button
		// handlers exist to remove.
		if(VP == null)
			return;
		
		foreach (UIButtonX button in VP.CategoryButtons())
		{
			button.Clicked -= OnClickCategoryButton;
		}
	}

	
	protected override void InitData()
	{
		// Fakes a click on the league tab so the shared handler runs; LeagueButton must be one of
		// CategoryButtons(), since an index of -1 would fail in CategoryGO().
		UIButton.current = VP.LeagueButton;
		OnClickCategoryButton();
	}
	
	public override void ShowView()
	{
		base.ShowView();
	}
	
	public override void HideView()
	{
		base.HideView();
		ReferenceManager.ShowSeasonNewPopup();
	}
	
	private void OnClickCategoryButton()
	{
		// The button's position selects the category object, so CategoryButtons() and CategoryGO()
		// must list the tabs in the same order.
		int index = VP.CategoryButtons().IndexOf((UIButtonX)UIButton.current);
		
		UIButton.current = null;
		
		if (currActiveCategory == null)
		{
			currActiveCategory = VP.ActiveLeague;
		}
		
		// Hides the previous category before showing the new one; on the first call this hides
		// ActiveLeague.
		currActiveCategory.SetActive(false);
		currActiveCategory = VP.CategoryGO()[index];
		currActiveCategory.SetActive(true);
		DisplayData();
		
	}
	
	private void DisplayData()
	{
		// Both panels start hidden and only the branch for the active category shows one; a
		// category that matches no branch leaves both hidden.
		VP.OtherLeague.SetActive(false);
		VP.GradeLeague.SetActive(false);
		//Display Grade League
		if (currActiveCategory == VP.ActiveLeague)
		{
			VP.GradeLeague.SetActive(true);
			VP.CurrentLeagueLabel.text = GeneralUtils.MyLeagueName();
			VP.CurrentLeagueSprite.spriteName = GeneralUtils.MyGradeSprite();
			// LastWeekRank holds one rank per league: index 1 for the grade league, 3 for friend,
			// 2 for area and 0 for the last tab.
			VP.LastWeekRank.transform.FindChild("RankingLabel").GetComponent<UILabel>().text = 
				seasonEnd.LastWeekRank[1] + Localization.Get("11100025");
			
			VP.LastWeekRankPrize.SetActive(false);
			// The prize is shown only when a first prize exists and its value is above zero; its
			// type is read from LeagueRankPrizeType at the same index.
			if (seasonEnd.LeagueRankPrizeValue.size > 0 && seasonEnd.LeagueRankPrizeValue[0] > 0)
			{
				VP.LastWeekRankPrize.SetActive(true);
				VP.LastWeekRankPrize.transform.FindChild("PrizeType").GetComponent<UISprite>().spriteName =
					GeneralUtils.RankPrizeTypeSprite(seasonEnd.LeagueRankPrizeType[0]);
				
				VP.LastWeekRankPrize.transform.FindChild("PrizeAmount").GetComponent<UILabel>().text = 
					"X " + seasonEnd.LeagueRankPrizeValue[0];
			}

			// Each result uses the current grade sprite and its own localized keys; a result
			// outside the three cases leaves the previous text.
			switch(seasonEnd.ThisSeasonResult)
			{
				case SeasonEndPopupModel.SeasonResult.Promotion:
				VP.NewLeagueSprite.spriteName = GeneralUtils.MyGradeSprite();
				VP.NewLeagueInfoLabel.text = Localization.Get("11100026");
				VP.NewLeagueNameLabel.text = GeneralUtils.MyLeagueName() + Localization.Get("11100027");
				VP.NewLeaguePrizeLabel.text = Localization.Get("11100028");
				break;
				case SeasonEndPopupModel.SeasonResult.Stay:
				VP.NewLeagueSprite.spriteName = GeneralUtils.MyGradeSprite();
				VP.NewLeagueInfoLabel.text = Localization.Get("11100029");
				VP.NewLeagueNameLabel.text =  GeneralUtils.MyLeagueName() + Localization.Get("11100030");
				VP.NewLeaguePrizeLabel.text = Localization.Get("11100031");
				break;
				case SeasonEndPopupModel.SeasonResult.Demotion:
				VP.NewLeagueSprite.spriteName = GeneralUtils.MyGradeSprite();
				VP.NewLeagueInfoLabel.text = Localization.Get("11100032");
				VP.NewLeagueNameLabel.text = GeneralUtils.MyLeagueName() + Localization.Get("11100033");
				VP.NewLeaguePrizeLabel.text = Localization.Get("11100034");
				break;
			}
			
			// Prize slots follow the list length: none hides both and returns, one fills the first
			// slot, and two or more also fill the second, with values from RankResultPrizeValue at
			// the same index.
			if (seasonEnd.RankResultPrizeType.size < 1)
			{
				VP.FirstNewLeaguePrize.SetActive(false);
				VP.SecondNewLeaguePrize.SetActive(false);
				return;
			}
			
			VP.FirstNewLeaguePrize.transform.FindChild("PrizeType").GetComponent<UISprite>().spriteName
                = GeneralUtils.RankPrizeTypeSprite(seasonEnd.RankResultPrizeType[0]);
			
			VP.FirstNewLeaguePrize.transform.FindChild("PrizeAmount").GetComponent<UILabel>().text = 
				"X " + seasonEnd.RankResultPrizeValue[0];
			
			VP.SecondNewLeaguePrize.SetActive(false);
			if (seasonEnd.RankResultPrizeType.size < 2)
			{
				return;
			}
			VP.SecondNewLeaguePrize.SetActive(true);
			VP.SecondNewLeaguePrize.transform.FindChild("PrizeType").GetComponent<UISprite>().spriteName =
				GeneralUtils.RankPrizeTypeSprite(seasonEnd.RankResultPrizeType[1]);
			
			VP.SecondNewLeaguePrize.transform.FindChild("PrizeAmount").GetComponent<UILabel>().text = 
				"X " + seasonEnd.RankResultPrizeValue[1];
		}
		else if (currActiveCategory == VP.ActiveFriend)
		{
            VP.OtherLeague.SetActive(true);
            VP.OtherLeagueIcon.spriteName = "icon_friend";
            VP.OtherLeagueNameLabel.text = Localization.Get("11100001");
            VP.OtherLeagueLastWeekRank.transform.FindChild("RankingLabel").GetComponent<UILabel>().text =
                seasonEnd.LastWeekRank[3] + Localization.Get("11100025");
            // The friend tab uses rank index 3 and the friend prize lists; the two branches below
            // differ only in icon, name key, rank index and lists.
            OtherLeaguePrizeInfo(seasonEnd.FriendRankPrizeType,seasonEnd.FriendRankPrizeValue, seasonEnd.LastWeekRank[3]);
        }
        else if (currActiveCategory == VP.ActiveArea)
        {
            VP.OtherLeague.SetActive(true);
            VP.OtherLeagueIcon.spriteName = "icon_zone";
            VP.OtherLeagueNameLabel.text = Localization.Get("11100002");
            VP.OtherLeagueLastWeekRank.transform.FindChild("RankingLabel").GetComponent<UILabel>().text =
                seasonEnd.LastWeekRank[2] + Localization.Get("11100025");
            OtherLeaguePrizeInfo(seasonEnd.AreaRankPrizeType,seasonEnd.AreaRankPrizeValue, seasonEnd.LastWeekRank[2]);
        }
        else if (currActiveCategory == VP.ActiveKakao)
        {
            VP.OtherLeague.SetActive(true);
            VP.OtherLeagueIcon.spriteName = "icon_kakao";
            VP.OtherLeagueNameLabel.text = Localization.Get("11100003");
            VP.OtherLeagueLastWeekRank.transform.FindChild("RankingLabel").GetComponent<UILabel>().text =
                seasonEnd.LastWeekRank[0] + Localization.Get("11100025");
            OtherLeaguePrizeInfo(seasonEnd.KakaoRankPrizeType,seasonEnd.KakaoRankPrizeValue, seasonEnd.LastWeekRank[0]);
        }
	}

    private void OtherLeaguePrizeInfo(BetterList<int> PrizeType, BetterList<int> PrizeValue,int lastWeekRank)
    {
        // A rank of 0 shows the no-record label and hides the rank and prize objects.
        if (lastWeekRank == 0)
        {
            VP.OtherLeagueLastWeekRankPrize.SetActive(false);
            VP.OtherLeagueLastWeekRank.SetActive(false);
            VP.NoRecordLabel.SetActive(true);
        }
        else
        {
            VP.OtherLeagueLastWeekRankPrize.SetActive(true);
            VP.OtherLeagueLastWeekRank.SetActive(true);
            VP.NoRecordLabel.SetActive(false);
        }

        // Runs after the rank check and decides the prize object on its own, so a non-empty
        // PrizeValue shows it even when the rank is 0.
        if (PrizeValue.size < 1 )
        {
            VP.OtherLeagueLastWeekRankPrize.SetActive(false);
        }
        else
        {
            VP.OtherLeagueLastWeekRankPrize.SetActive(true);
            VP.OtherLeagueLastWeekRankPrize.transform.FindChild("PrizeType").GetComponent<UISprite>().spriteName =
                GeneralUtils.RankPrizeTypeSprite(PrizeType[0]);
            VP.OtherLeagueLastWeekRankPrize.transform.FindChild("PrizeAmount").GetComponent<UILabel>().text =
                "X " + PrizeValue[0];
        }
    }
}
