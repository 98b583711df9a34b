/*
 * Drives the last-week ranking popup, which has one tab per rank category. Each show resets the
 * per-category cache and simulates a click on the model's current category. A click shows a
 * loading state, toggles the tab contents, and either redraws from data stored in the model or
 * asks the server for that category. When a reply is stored, the model raises
 * ProcessedLastWeekRankData, which marks the category cached and draws the top three cards, the
 * player's own card and the empty-state labels.
 */
using LordeTec;

public class LastWeekRankPopupController : PopupController 
{
	private LastWeekRankPopupModel lastWeekRankPopup;
	private LastWeekRankPopupVP VP;

	/// <summary>
	/// One flag per category index, set once that category's reply has been stored in the model;
	/// index i matches CategoryButtons()[i].
	/// </summary>
	private bool[] dataExists = new bool[4];

	private UIButton prevButton;
	private UIButton currButton;

	private LastWeekRankings lastWeekRankings;

	public LastWeekRankPopupController(PopupVP popupVP) : base(popupVP)
	{
		ReferenceManager.OpenLastWeekRankPopup += ShowView;
		ReferenceManager.CloseLastWeekRankPopup += HideView;

		VP = (LastWeekRankPopupVP)popupVP;

		foreach(var button in VP.CategoryButtons())
		{
			button.Clicked += OnClickCategory;
		}

		lastWeekRankPopup = UIModelManager.LastWeekRankPopup;
		lastWeekRankPopup.ProcessedLastWeekRankData += ReceiveData;
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe();

		ReferenceManager.OpenLastWeekRankPopup -= ShowView;
		ReferenceManager.CloseLastWeekRankPopup -= HideView;

		lastWeekRankPopup.ProcessedLastWeekRankData -= ReceiveData;

		if(VP == null)
		{
			return;
		}
	
		foreach(var button in VP.CategoryButtons())
		{
			button.Clicked -= OnClickCategory;
		}
	}

	protected override void InitData()
	{
		base.InitData();
		VP.LoadingAnimation.SetActive(true);
		VP.TopRankGO.SetActive(false);
		VP.NoFriendRecordLabel.SetActive(false);
		VP.NoLastWeekRecordLabel.SetActive(false);
	}

	public override void ShowView()
	{
		base.ShowView();

		DefaultMenu();
	}

	private void DefaultMenu()
	{
		// Clearing the flags on every show makes each opening fetch again instead of reusing
		// earlier replies.
		dataExists = new bool[4];
		//View is cached so we never know where the buttons are
		currButton = null;
		prevButton = null;

		// OnClickCategory reads UIButton.current, so it is set to the saved category's button for
		// this call and cleared afterwards.
		UIButton.current = VP.CategoryButtons()[(int)lastWeekRankPopup.CurrRankType];
		OnClickCategory();
		UIButton.current = null;
	}
	
	private void OnClickCategory()
	{
		currButton = UIButton.current;

		//Prevents an Spam protection error when pressing the same button consecutively
		if(currButton == prevButton)
		{
			return;
		}
		
		InitData();

		for(int i = 0; i < VP.CategoryButtons().Length; ++i)
		{
			if(VP.CategoryButtons()[i] != (UIButtonX)UIButton.current)
			{
				VP.CategoryContent()[i].SetActive(false);
				continue;
			}

			VP.CategoryContent()[i].SetActive(true);
			// The button index is cast to RankType, so the order of CategoryButtons() decides
			// which RankType each tab stands for.
			lastWeekRankPopup.CurrRankType = (RankType)i;
			prevButton = currButton;

			if(dataExists[i])
			{
				PopulateData();
			}
			else
			{
				NetworkSession.Instant.On_rq_rb_weekresult(i);
			}
		}

		UpdatePrizeInfo();
	}
	
	private void ReceiveData()
	{
		// Uses the category that is current when the reply arrives, which is also the slot the
		// model stored it under.
		dataExists[(int)lastWeekRankPopup.CurrRankType] = true;
		
		PopulateData();
	}

	private void PopulateData()
	{
		lastWeekRankings = lastWeekRankPopup.LastWeekRankings[(int)lastWeekRankPopup.CurrRankType];
		
		VP.MyLastWeekRankCardVP.Set(lastWeekRankings);

		LastWeekResult[] lastweekResults = lastWeekRankings.LastWeekResults;

		// Up to three top cards are filled; a slot without a result is hidden.
		for(int i = 0; i < 3; ++i)
		{
			if(i < lastweekResults.Length)
			{
				VP.LastWeekRankCards()[i].Set(lastweekResults[i]);
			}
			else
			{
				VP.LastWeekRankCards()[i].gameObject.SetActive(false);
			}
		}

		if(lastweekResults.Length > 0)
		{
			VP.TopRankGO.SetActive(true);
		}
		else
		{
			if(lastWeekRankPopup.CurrRankType == RankType.FRIEND)
			{
				VP.NoFriendRecordLabel.SetActive(true);
			}
			else
			{
				VP.NoLastWeekRecordLabel.SetActive(true);
			}
		}

		VP.LoadingAnimation.SetActive(false);
	}

	private void UpdatePrizeInfo()
	{
		BS_RANKPRIZETABLE prizeTable = null;
		
		// LEAGUE looks up the prize table by the player's own grade; the other categories use
		// fixed table keys.
		switch(lastWeekRankPopup.CurrRankType)
		{
		case RankType.LEAGUE:
			VP.LeagueButtonLeagueSprite.spriteName = GeneralUtils.MyGradeSprite();
			VP.LeagueMenuLeagueSprite.spriteName = GeneralUtils.MyGradeSprite();
			prizeTable	= TableUtil.rankPrizeTable(NetData.Instant.AccountProfile.account.grade);
			break;
		case RankType.FRIEND:
			prizeTable	= TableUtil.rankPrizeTable(200);
			break;
		case RankType.AREA:
			prizeTable	= TableUtil.rankPrizeTable(300);
			break;
		case RankType.KAKAO:
			prizeTable	= TableUtil.rankPrizeTable(400);
			break;
		default:
			break;
		}
		
		VP.Prize1.text = prizeTable.rankPrize1.ToString();
		VP.Prize2.text = prizeTable.rankPrize2.ToString();
		VP.Prize3.text = prizeTable.rankPrize3.ToString();
		if(prizeTable.rankprize_Type == BS_DATA.ERANKPRIZE_TYPE.ERANKPRIZE_PRIZE_TYPE_GOLD)
		{
			VP.PrizeImage.spriteName = "UI_shop_gold";
		}
		else
		{
			VP.PrizeImage.spriteName = "UI_shop_rubi";
		}
	}
}
