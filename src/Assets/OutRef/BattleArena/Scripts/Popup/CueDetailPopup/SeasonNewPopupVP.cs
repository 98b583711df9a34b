using UnityEngine;

/// <summary>
/// Prize labels 1-4 show rankPrize1-4 of the grade's rank prize table. Each TypeN sprite shows that
/// prize's currency.
/// </summary>
public class SeasonNewPopupVP : PopupVP {

	[Header("Popup")]
	public UILabel NewLeagueTitleLabel;	
	public UISprite NewLeagueSprite; // 새로운 리그 아이콘
	public UILabel NewLeagueName; // 새로운 리그 이름

	[Header("Ranking Prize")]
	public UILabel RankingPrize1; // 순위보상... 보상 숨기기 무료, 공개 서버일 경우 1등에게 XXX 코인, 잭팟 서버로 선택 시
	public UISprite RankingPrize1Type;
	public UILabel RankingPrize2;
	public UISprite RankingPrize2Type;
	public UILabel RankingPrize3;
	public UISprite RankingPrize3Type;
	public UILabel RankingPrize4;
	public UISprite RankingPrize4Type;

	[Header("VIP Benefits")]
	public UILabel VIPBenefit1; // 등급포인트 X XXXX 지급 또는 VIP 혜택(해당 시즌에서만 적용)
	public UILabel VIPBenefit2;
	public UILabel VIPBenefit3;
	public UILabel VIPBenefit4;

}
