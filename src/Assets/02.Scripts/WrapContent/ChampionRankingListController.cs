/*
 * Drives the recycling champion ranking list from the shared model in UIModelManager. ShowView
 * asks for the first page and the player's row, and model events repopulate the list, show the
 * empty label or place the player's floating card. SetData binds each recycled row to rankData by
 * real index and tells the view which row carries the player's rank so the floating card can
 * follow it. addData asks for the next page, at most once per response.
 */
using UnityEngine;

public class ChampionRankingListController : WrapContentController2 {
    ChampionRankingListVP VP;
    ChampionRankPopupModel Data;
    private Ranking currData;

    public bool isStart = true;

    public ChampionRankingListController(ChampionRankingListVP wrapContentVP)
        : base(wrapContentVP) {
        VP = wrapContentVP;
        Data = UIModelManager.ChampionModel;
        // Each handler added here is removed in Unsubscribe.
        Data.ReceiveChampionListData += ReceivedChampionListData;
        Data.ReceiveChampionMyData += PopulateMyRankData;
        Data.NotReceiveChampionListData += ZeroData;
    }

    public override void Unsubscribe() {
        Data.ReceiveChampionListData -= ReceivedChampionListData;
        Data.ReceiveChampionMyData -= PopulateMyRankData;
        Data.NotReceiveChampionListData -= ZeroData;
        base.Unsubscribe();
    }

    public override void ShowView() {
        Data.RequestListData();
        Data.RequestMyData();
        VP.Show();
        base.ShowView();
    }

    public override void HideView() {
        base.HideView();
        VP.Hide();
    }

    private void ReceivedChampionListData() {
        // 받은 데이터 셋팅하기.
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
        // An empty list is left as it is, though the loading screen is still hidden.
        if (Data.rankData.Count == 0) {
            return;
        }
        PopulateData();

        // Only the first populated page scrolls to the top; later pages keep the scroll position.
        if(isStart) {
            ResetToTop();
            isStart = false;
        }
    }

    /// <summary>
    /// Shows the empty label and rebuilds the wrap content with the current row count, which is
    /// zero on this path.
    /// </summary>
    private void ZeroData() {
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
        VP.NoDataLable.gameObject.SetActive(true);
        dataCount = Data.rankData.Count;
        SetWrapcontent(dataCount, 5);
        base.PopulateData();
    }

    protected override void PopulateData() {
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
        VP.NoDataLable.gameObject.SetActive(false);
        dataCount = Data.rankData.Count;
        SetWrapcontent(dataCount, 5);
        base.PopulateData();
    }

    private void PopulateMyRankData() {
        if (Data.myRankData != null) {
            // Ranks above 5 get the floating card at the bottom slot; ranks 5 or lower hide it.
            if (Data.myRankData.rank > 5) {
                VP.myRankCard.gameObject.SetActive(true);
                VP.myRankCard.Set(Data.myRankData);
                VP.myRankCard.transform.localPosition = VP.defaultMyCardPos;
            } else {
                VP.myRankCard.gameObject.SetActive(false);
            }
        }
    }

    protected override void SetItemData(GameObject go, int wrapIndex, int realIndex) {
        base.SetItemData(go, wrapIndex, realIndex);
    }

    protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex) {
        // Wrap slots beyond the loaded rows are left unchanged.
        if (dataCount <= realIndex) return;

        VP.WrapContent.TopLeniency = 0;
        VP.WrapContent.BotLeniency = 0;

        currData = Data.rankData[realIndex];
        if (currData == null) return;

        if (Data.myRankData != null) {
            // The view starts following this row's transform so the floating card stays aligned
            // with it.
            if (currData.rank == Data.myRankData.rank && currData.rank > 5) {
                VP.updateMyRankCard = true;
                VP.myRankCardShadowTransform = scrollItemTransform;
            }

            // Runs before this card is rebound. If the card's ID equals the player's rank and the
            // new row has a different rank, the view stops following it.
            if (VP.rankCards[wrapIndex].ID == Data.myRankData.rank && currData.rank != Data.myRankData.rank) {
                VP.myRankCardShadowTransform = null;
                VP.updateMyRankCard = false;
            }
        }

        VP.rankCards[wrapIndex].Set(currData);
        VP.rankCards[wrapIndex].isHideUpgrade = true;
        // Highlights the row that belongs to the local account.
        VP.rankCards[wrapIndex].MyRankBG.SetActive(currData.userSerial == Data.myAccount.serialID);
        base.SetData(scrollItemTransform, wrapIndex, realIndex);
    }

    public void UpDateData() {
        // Binds the first cards to the first rows in order, regardless of scroll position.
        for (int i = 0; i < VP.rankCards.Length && i < Data.rankData.Count; i++) {
            VP.rankCards[i].Set(Data.rankData[i]);
        }
    }

    public override void ResetToTop() {
        base.ResetToTop();
    }

    protected override void addData() {
        // Setting the flag before the request blocks more requests until the model's parse sets it
        // from the response.
        if (Data.isEndData) return;
        Data.isEndData = true;
        Data.RequestListData();
    }
    /// <summary>
    /// 스크롤시 나의 랭킹에 따른 세션 카드 비활성화 / 활성화
    /// </summary>
    public void SetPlayerCard(int rank) {
        // Rank 0 shows the card at the bottom with a label. If the card is hidden, it appears at
        // the top when the scrolled rank is more than 6 past the player's rank and above 12
        // (player 20, scroll 30). It appears at the bottom when the player's rank is above 5 and
        // more than 6 ahead (player 20, scroll 10). If the card is showing, it hides when the
        // scrolled rank is within 4 of the player's rank, e.g. 17 to 23 for player 20.
        int itemscale = 4;//ITEM_SCALE - 1;
        if (Data.myRankData == null) return;
        if (Data.myRankData.rank == 0) {
            SetPlayerCardDown();
            VP.myRankCard.PlayerRankingLabel.gameObject.SetActive(true);
            VP.myRankCard.PlayerRankingLabel.text = Localization.Get("22000628");
            return;
        }

        // 아이템 카드 비활성화 되어있을때
        if (!VP.myRankCard.gameObject.activeInHierarchy) {
            if (Data.myRankData.rank + 6 < rank && rank > 6 + 6) {
                SetPlayerCardUp();
            }
            if (Data.myRankData.rank > 5 && Data.myRankData.rank - 6 > rank) {
                SetPlayerCardDown();
            }
        }
        // 아이템 카드 활성화 되어있을때
        else {
            if (Data.myRankData.rank <= 5) {
                int aRank = Data.myRankData.rank - itemscale;
                if (aRank <= 0) {
                    aRank = Data.myRankData.rank;
                    if (aRank > rank) {
                        VP.myRankCard.gameObject.SetActive(false);
                    }
                }
            } else if (Data.myRankData.rank - itemscale < rank && Data.myRankData.rank + itemscale > rank) {
                VP.myRankCard.gameObject.SetActive(false);
            }
        }
    }

    public void SetPlayerCardUp() {
        VP.myRankCard.gameObject.SetActive(true);
        VP.myRankCard.MyRankBG.SetActive(true);
        VP.myRankCard.isHideUpgrade = true;
        VP.myRankCard.Set(Data.myRankData);
        // Top slot position, used when the player's row has scrolled off above.
        VP.myRankCard.transform.localPosition = new Vector3(-30, 12);
    }

    public void SetPlayerCardDown() {
        VP.myRankCard.gameObject.SetActive(true);
        VP.myRankCard.MyRankBG.SetActive(true);
        VP.myRankCard.isHideUpgrade = true;
        VP.myRankCard.Set(Data.myRankData);
        // Bottom slot, the same point as the list view's defaultMyCardPos.
        VP.myRankCard.transform.localPosition = new Vector3(-30, -335);
    }
}
