/*
 * Ranking menu view that lazily builds and caches the rank cards under the wrap content, plus
 * matching button and tab arrays. While updateMyRankCard is set, Update pins the player's own card
 * to its shadow's position. It hides the card once that position is above the bottom slot;
 * otherwise it shows the card and snaps it back to the slot at (X, Y).
 */
using UnityEngine;

public class RankingMenuVP : WrapContentVP
{
    [Header("CategoryButtons")]
    public UIButtonX LeagueButton;
    public UIButtonX FriendButton;
    public UIButtonX AreaButton;
    public UIButtonX KakaoButton;

    [Header("ActiveTabs")]
    public GameObject LeagueTab;
    public GameObject FriendTab;
    public GameObject AreaTab;
    public GameObject KakaoTab;
    public GameObject MyRankCard;
    public Transform MyRankCardTransform;
    public RankCardVP MyRankCardVP;

    [Header("CategoryInfo")]
    public UILabel RankNameLabel;
    public UISprite RankImage;

    [Header("OtherButtons")]
    public UIButtonX RankRewardButton;
    public UIButtonX LastWeekButton;

    [Header("PrizeInfo")]
    public UILabel Prize1;
    public UILabel Prize2;
    public UILabel Prize3;
    public UISprite PrizeImage;

    [HideInInspector] public bool updateMyRankCard;
    [HideInInspector] public Transform myRankCardShadowTransform;

    UIButtonX[] CategoryButtonsArray = new UIButtonX[4];
    GameObject[] CategoryTabsArray = new GameObject[4];

    RankCardVP[] rankCards;
    const float X = -6f;
    const float Y = -270f;
    Vector2 defaultMyCardPos;

    public RankCardVP[] RankCards()
    {
        // Filled once from the children in sibling order, so children added later are never
        // included. A child without RankCardVP leaves a null entry.
        if (rankCards != null) return rankCards;

        int num = WrapContentTransform.childCount;
        rankCards = new RankCardVP[num];
        for (int i = 0; i < num; i++)
        {
            rankCards[i] = WrapContentTransform.GetChild(i).GetComponent<RankCardVP>();
        }
        return rankCards;
    }

    public UIButtonX[] CategoryButtons()
    {
        // The cache test checks index 0, which is Kakao. Buttons and tabs share the same order, so
        // index i of one array matches index i of the other.
        if (CategoryButtonsArray[0] != null) return CategoryButtonsArray;

        return CategoryButtonsArray = new UIButtonX[] { KakaoButton, LeagueButton, AreaButton, FriendButton };
    }
    public GameObject[] CategoryTabs()
    {
        if (CategoryTabsArray[0] != null) return CategoryTabsArray;

        return CategoryTabsArray = new GameObject[] { KakaoTab, LeagueTab, AreaTab, FriendTab };
    }

    public Vector2 DefaultMyCardPos()
    {
        // Vector2.zero marks the value as not yet set, and (X, Y) is never zero, so every call
        // after the first returns the cached value.
        if (!defaultMyCardPos.Equals(Vector2.zero))
        {
            return defaultMyCardPos;
        }
        return defaultMyCardPos = new Vector2(X, Y);
    }

    void Update()
    {
        if (!updateMyRankCard) return;

        if (myRankCardShadowTransform == null)
        {
            MyRankCardTransform.localPosition = DefaultMyCardPos(); 
            return;
        }

        MyRankCardTransform.position = myRankCardShadowTransform.position;
        // Local y is in the card's parent space after copying the shadow's world position. For
        // example, local y -100 (above -270) hides the card, while -400 shows it at (-6, -270).
        if (MyRankCardTransform.localPosition.y > Y)
        {
            MyRankCard.SetActive(false);
        }
        else
        {
            if(!MyRankCard.activeSelf)
                MyRankCard.SetActive(true);
            MyRankCardTransform.localPosition = DefaultMyCardPos();
        }
    }
}
