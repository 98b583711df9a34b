/*
 * Shows the new-season popup when ReferenceManager.OpenSeasonNewPopup fires. InitData fills it
 * from the player's account grade: league name and sprite, four rank prizes with a shared currency
 * sprite, and two VIP benefit lines. Closing it hands control back to the after-login queue.
 */
using UnityEngine;
using LordeTec;

public class SeasonNewPopupController : PopupController {
	/// <summary>
	/// Static, so every instance writes to the view of the last constructed controller.
	/// </summary>
	private static SeasonNewPopupVP VP;
	private static SeasonNewPopupModel seasonNewPopup;

	public SeasonNewPopupController(PopupVP popupVP) : base(popupVP) {
		VP = (SeasonNewPopupVP)popupVP;

		VP.ExitButton.Clicked += HideView;

		ReferenceManager.OpenSeasonNewPopup += ShowView;

		seasonNewPopup = UIModelManager.SeasonNewPopup;

	}

	public override void Unsubscribe () {
		base.Unsubscribe();

		ReferenceManager.OpenSeasonNewPopup -= ShowView;

		if(VP != null) {
			VP.ExitButton.Clicked -= HideView;
		}
	}

	public override void HideView () {
		base.HideView();
		// Advances the after-login queue after the popup closes, whether through the exit button
		// or any other HideView call.
		QueueManager.IterateAfterLoginQueue();
	}

	protected override void InitData() {
		NewLeagueInfo();
	}


	private void NewLeagueInfo() {
		// The grade selects the row in both the rank prize table and the league VIP table.
		int tempGrade = MonoSingleton<NetData>.Instant.AccountProfile.account.grade;

		//Reward 정보
		VP.NewLeagueTitleLabel.text = GeneralUtils.MyLeagueName() + Localization.Get("11100036");

		//기본정보
		VP.NewLeagueSprite.spriteName = GeneralUtils.MyGradeSprite();
		VP.NewLeagueName.text = GeneralUtils.MyLeagueName();

		BS_RANKPRIZETABLE rankPrizeTable = TableUtil.rankPrizeTable(tempGrade);
		VP.RankingPrize1.text = rankPrizeTable.rankPrize1.ToString();
		VP.RankingPrize2.text = rankPrizeTable.rankPrize2.ToString();
		VP.RankingPrize3.text = rankPrizeTable.rankPrize3.ToString();
		VP.RankingPrize4.text = rankPrizeTable.rankPrize4.ToString();

		// Stays empty for any prize type other than cash or gold, which leaves all four type
		// sprites with an empty name.
		var prizeType = string.Empty;

		switch(rankPrizeTable.rankprize_Type) {
			case BS_DATA.ERANKPRIZE_TYPE.ERANKPRIZE_PRIZE_TYPE_CASH : 
				prizeType = "rubi"; break;
			case BS_DATA.ERANKPRIZE_TYPE.ERANKPRIZE_PRIZE_TYPE_GOLD :
				prizeType = "gold"; break;
		}

		VP.RankingPrize1Type.spriteName = prizeType;
		VP.RankingPrize2Type.spriteName = prizeType;
		VP.RankingPrize3Type.spriteName = prizeType;
		VP.RankingPrize4Type.spriteName = prizeType;

		// The [FFCD00FF]...[-] pair is NGUI colour markup around the value.
		VP.VIPBenefit1.text = Localization.Get("11100014") + " [FFCD00FF]" + TableUtil.leagueVIPTable(tempGrade).vipFreecoin + "[-] " + Localization.Get("11100020");
		VP.VIPBenefit2.text = Localization.Get("11100016") + " [FFCD00FF]" + TableUtil.leagueVIPTable(tempGrade).vipBonus + "%[-]";
	}
}
