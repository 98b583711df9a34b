/*
 * Exposes the last-week ranking popup's scene references. On first request it builds index-aligned
 * arrays of the category buttons, their contents and the top rank cards, and caches them for later
 * calls.
 */
using UnityEngine;

public class LastWeekRankPopupVP : PopupVP 
{
	public GameObject LoadingAnimation;

	[Header("MyRankCard")]
	public MyLastWeekRankCardVP MyLastWeekRankCardVP;

	[Header("Buttons")]
	public UIButtonX LeagueButton;
	public UIButtonX FriendButton;
	public UIButtonX AreaButton;
	public UIButtonX KakaoButton;
	public UIButtonX DummyButton;

	[Header("Content")]
	public GameObject League;
	public GameObject Friend;
	public GameObject Area;
	public GameObject Kakao;
	public GameObject Dummy;

	public GameObject TopRankGO;
	public Transform TopRanksTransform;
	public UISprite PrizeImage;
	public UILabel Prize1;
	public UILabel Prize2;
	public UILabel Prize3;
	public GameObject NoFriendRecordLabel;
	public GameObject NoLastWeekRecordLabel;

	public UISprite LeagueButtonLeagueSprite;
	public UISprite LeagueMenuLeagueSprite;

	private UIButtonX[] buttons;
	private GameObject[] contents;
	private UIButtonX defaultButton;
	private LastWeekRankCardVP[] lastWeekRankCards;

	public UIButtonX[] CategoryButtons()
	{
		// The order Kakao, League, Area, Friend must match CategoryContent(), because the
		// controller pairs the two by index and casts that index to RankType.
		return (buttons != null) ? buttons : buttons = new[]
		{ 
			KakaoButton,
			LeagueButton,
			AreaButton,
			FriendButton
		};
	}
	
	public GameObject[] CategoryContent()
	{
		return (contents != null) ? contents : contents = new[]
		{
			Kakao,
			League,
			Area,
			Friend
		};
	}

	public LastWeekRankCardVP[] LastWeekRankCards()
	{
		if(lastWeekRankCards != null)
		{
			return lastWeekRankCards;
		}

		// Takes the first three children of TopRanksTransform, which must have at least three.
		lastWeekRankCards = new LastWeekRankCardVP[3];
		for(int i = 0; i < 3; ++i)
		{
			lastWeekRankCards[i] = TopRanksTransform.GetChild(i).GetComponent<LastWeekRankCardVP>();
		}

		return lastWeekRankCards;
	}
}
