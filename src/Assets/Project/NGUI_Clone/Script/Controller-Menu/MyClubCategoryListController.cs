/*
 * Feeds the club's history entries into a recycled wrap-content list. PopulateListData sets the
 * item count from MyClubHistory, and SetData fills the pooled card at wrapIndex with the entry at
 * realIndex.
 */
using LordeTec;

public class MyClubHistoryListController : WrapContentController
{
    private MyClubHistoryListVP VP;
    private MyClubMenuModel Data;

    public MyClubHistoryListController(MyClubHistoryListVP wrapContentVP) : base(wrapContentVP)
    {
        Data = UIModelManager.MyClub;
        VP = wrapContentVP;
    }

    public override void PopulateListData()
    {
        VP.WrapContent.SortAlphabetically();

        // The count is read on each populate, so the list reflects MyClubHistory as it is at that
        // moment.
        dataCount = Data.MyClubHistory.Length;

        base.PopulateListData();
    }

    protected override void SetItemData(UnityEngine.GameObject go, int wrapIndex, int realIndex)
    {
        base.SetItemData(go, wrapIndex, realIndex);
    }

    protected override void SetData(UnityEngine.Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        base.SetData(scrollItemTransform, wrapIndex, realIndex);

        ClubHistoryData Data = this.Data.MyClubHistory[realIndex];

        VP.ClubHistoryCards()[wrapIndex].Set(Data);
    }

    /// <summary>
    /// Only the scroll position is reset here.
    /// </summary>
    public override void ResetToTop()
    {
        VP.ScrollView.ResetPosition();
    }
}
