/*
 * Shows the player's game friends in a recycled scroll list. Showing the view requests friend
 * data, and each GameFriendDataReady event then rebuilds the list. A successful delete removes
 * that friend from the stored lists and rebuilds again. The edit button toggles delete mode on the
 * cards, and hiding the view switches it off.
 */
using UnityEngine;
using LordeTec;
using System.Linq;

public class GameFriendMenuController : WrapContentController
{
    GameFriendMenuVP VP;

    public GameFriendMenuController(GameFriendMenuVP wrapContentVP) : base(wrapContentVP)
    {
        // Rebuilds whenever friend data arrives; PopulateData ignores the event while the view is
        // inactive.
        ReferenceManager.GameFriendDataReady += PopulateData;
        ReferenceManager.DeleteFriendData += OnDeleteFriendSuccess;

        VP = wrapContentVP;
        VP.FriendRegisterButton.Clicked += OnClickRegisterFriend;
        VP.FriendEditButton.Clicked += OnClickEditFriend;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.GameFriendDataReady -= PopulateData;
        ReferenceManager.DeleteFriendData -= OnDeleteFriendSuccess;
    }
    public override void ShowView() // This is called from ViewPresentation
    {
        base.InitData();
        VP.Show();
        FriendMenuModel.RequestGameFriendData();
    }

    public override void HideView()
    {
        // Delete mode is switched off on every card so it is not still on when the view is shown
        // again.
        foreach (GameFriendCardVP card in VP.FriendCards())
        {
            card.DisableDeleteMode();
        }

        VP.Hide();
    }

    public override void InitData()
    {

    }

	public void InFocus()
    {

    }

	public void ResetData()
    {

    }

    protected override void PopulateData()
    {
        if (!VP.IsActive) return;

        VP.ScrollView.ResetPosition(); // Scroll To Top
        // The count comes from the nickname list of the stored game friends; a count of zero shows
        // the empty label.
        dataCount = NetData.Instant.GameFriends.nickName.Count;
        VP.NoFriendLabel.SetActive(dataCount == 0);
        base.PopulateData();
    }

    protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
    {
        // go = UI clone of prefab
        // wrapIndex = index of go among all the clones
        // realIndex = index of the friend to display for this clone.

        base.SetItemData(go, wrapIndex, realIndex);
        if (!VP.WrapContent.enabled) return;
    }

    protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        base.SetData(scrollItemTransform, wrapIndex, realIndex);

        // Cards are addressed by wrapIndex, the recycled clone, and given realIndex, the friend's
        // position in the stored lists.
        VP.FriendCards()[wrapIndex].Set(realIndex);
    }

    void OnClickRegisterFriend()
    {
        ReferenceManager.ShowFriendRegisterPopup();
    }

    void OnClickEditFriend()
    {
        foreach (GameFriendCardVP card in VP.FriendCards())
        {
            // Each card toggles on its own state, so all cards flip the same way only while they
            // share the same mode.
            if (!card.IsDeleteModeOn)
            {
                card.EnableDeleteMode();
            }
            else
            {
                card.DisableDeleteMode();
            }
        }
    }

    public void OnDeleteFriendSuccess(rs_remove_friend Protocol)
    {
        PopupManager.Instant.HideLoadingScreen();

        // The removed friend is found by serial, and the entry at that index is removed from each
        // of the lists below before the list is rebuilt.
        int delcount = NetData.Instant.GameFriends.userSerial.IndexOf(Protocol.userSerial);

        NetData.Instant.GameFriends.userSerial.RemoveAt(delcount);
        NetData.Instant.GameFriends.nickName.RemoveAt(delcount);
        NetData.Instant.GameFriends.profileImageUrl.RemoveAt(delcount);
        NetData.Instant.GameFriends.location.RemoveAt(delcount);
        NetData.Instant.GameFriends.grade.RemoveAt(delcount);
        NetData.Instant.GameFriends.lvl.RemoveAt(delcount);
        NetData.Instant.GameFriends.score.RemoveAt(delcount);
        NetData.Instant.GameFriends.lastBattleTime.RemoveAt(delcount);

        PopulateData();

    }
}
