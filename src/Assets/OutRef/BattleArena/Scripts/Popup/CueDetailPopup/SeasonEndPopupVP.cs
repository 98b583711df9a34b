using UnityEngine;

/// <summary>
/// Season-end view. Buttons and their active markers are kept in the same order, so one index picks
/// both.
/// </summary>
public class SeasonEndPopupVP : PopupVP {
	// Buttons
	[Header("Popup")]
	public UIButtonX LeagueButton;
	public UIButtonX FriendButton;
	public UIButtonX AreaButton;
	public UIButtonX KakaoButton;

	public GameObject ActiveLeague;
	public GameObject ActiveFriend;
	public GameObject ActiveArea;
	public GameObject ActiveKakao;

	public GameObject GradeLeague;
	public GameObject OtherLeague;
	public UISprite OtherLeagueIcon;
	public UILabel OtherLeagueNameLabel;
	public GameObject OtherLeagueLastWeekRank;
	public GameObject OtherLeagueLastWeekRankPrize;



	public GameObject NoRecordLabel;   // rankMax=100, 순위기록1~100이 모두 0일때.
		
	public UISprite CurrentLeagueSprite; // 현재 리그 아이콘
	public UILabel CurrentLeagueLabel; // 현재 리그 이름

	public GameObject LastWeekRank; // 기존 리그에서 순위
	public GameObject LastWeekRankPrize; // 순위에 따른 기존 리그의 보상

	public UISprite NewLeagueSprite; // 새로운 리그 아이콘
	public UILabel NewLeaguePrizeLabel; // 보상받았다는 문장
	public UILabel NewLeagueNameLabel; // 새로운 리그 이름
	public UILabel NewLeagueInfoLabel; // XX 시즌으로 새로 시작합니다.
	public GameObject FirstNewLeaguePrize; // 새 리그에서의 순위보상... 보상 숨기기 무료, 공개 서버일 경우 1등에게 XXX 코인, 잭팟 서버로 선택 시
	public GameObject SecondNewLeaguePrize; // 등급포인트 X XXXX 지급 또는 VIP 혜택(해당 시즌에서만 적용)

	private BetterList<UIButtonX> categoryButtons = new BetterList<UIButtonX>();
	private BetterList<GameObject> categoryGameObjects = new BetterList<GameObject>();

	/// <summary>
	/// Filled on the first call and cached from then on. Fields assigned later are not picked up.
	/// The order must match CategoryGO.
	/// </summary>
	public BetterList<UIButtonX> CategoryButtons() {
		if(categoryButtons.size >= 1) {
			return categoryButtons;
		}
		categoryButtons.Add(LeagueButton);
		categoryButtons.Add(FriendButton);
		categoryButtons.Add(AreaButton);
		categoryButtons.Add(KakaoButton);
		return categoryButtons;
	}
	/// <summary>
	/// Same cache rule and the same order as CategoryButtons.
	/// </summary>
	public BetterList<GameObject> CategoryGO() {
		if(categoryGameObjects.size >= 1) {
			return categoryGameObjects;
		}
		categoryGameObjects.Add(ActiveLeague);
		categoryGameObjects.Add(ActiveFriend);
		categoryGameObjects.Add(ActiveArea);
		categoryGameObjects.Add(ActiveKakao);
		return categoryGameObjects;
	}
}
