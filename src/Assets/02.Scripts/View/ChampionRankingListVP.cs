/*
 * Keeps a floating card for the player's own rank tied to the scrolling list. While
 * updateMyRankCard is set, Update moves the card to the matching row and pins it to the bottom
 * slot (X, Y) = (-30, -335) while that row sits at or below the slot. When the row scrolls above
 * the slot, the card hides. With no row to follow, the card rests at the bottom slot.
 */
using UnityEngine;

public class ChampionRankingListVP : WrapContentVP {
    private const float X = -30;
    private const float Y = -335;

    public UILabel NoDataLable;
    public RankCardVP myRankCard;
    
    private RankCardVP[] _rankCards;
    public RankCardVP[] rankCards {
        get {
            if (_rankCards != null)
                return _rankCards;

            // Built once, in child order, so a wrap index selects the card on the matching child.
            int count = WrapContentTransform.childCount;
            _rankCards = new RankCardVP[count];
            for (int i = 0; i < count; i++) {
                _rankCards[i] = WrapContentTransform.GetChild(i).GetComponent<RankCardVP>();
            }
            return _rankCards;
        }
        set { _rankCards = value; }
    }

    [HideInInspector]
    public bool updateMyRankCard;
    [HideInInspector]
    public Transform myRankCardShadowTransform;

    private Vector2 _defaultMyCardPos;
    public Vector2 defaultMyCardPos {
        get {
            // The cached value is used whenever it isn't zero, and (-30, -335) never is.
            if (!_defaultMyCardPos.Equals(Vector2.zero))
                return _defaultMyCardPos;
            return _defaultMyCardPos = new Vector2(X, Y);
        }
    }

    void Update() {
        if (LoadingAnimation.activeInHierarchy) {
            LoadingAnimation.SetActive(false);
        }
        if (!updateMyRankCard)
            return;

        if (myRankCardShadowTransform == null) {
            myRankCard.transform.localPosition = defaultMyCardPos;
            return;
        }

        myRankCard.transform.position = myRankCardShadowTransform.position;
        // The row is above the bottom slot and visible in the list, so the floating card is
        // hidden.
        if (myRankCard.transform.localPosition.y > Y) {
            myRankCard.gameObject.SetActive(false);
            return;
        }
        if (!myRankCard.gameObject.activeInHierarchy) {
            myRankCard.gameObject.SetActive(true);
        }
        myRankCard.transform.localPosition = defaultMyCardPos;
    }
}
