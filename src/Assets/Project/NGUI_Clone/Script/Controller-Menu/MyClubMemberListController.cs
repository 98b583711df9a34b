/*
 * Feeds club members into a recycled wrap-content list the same way as the history list, reading
 * from MyClubMembers. Each pooled member card's attendance button sends a guild donate request,
 * temporarily disables the clicked button and logs a click event to Flurry and Firebase.
 */
using UnityEngine;
using LordeTec;

public class MyClubMemberListController : WrapContentController
{
    private MyClubMemberListVP VP;
    private MyClubMenuModel Data;

    public MyClubMemberListController(MyClubMemberListVP wrapContentVP) : base(wrapContentVP)
    {
        Data = UIModelManager.MyClub;
        VP = wrapContentVP;

        // Subscribed once per pooled card; the handler takes no member argument and the request
        // carries none.
        for (int i = 0; i < VP.ClubMemberCards().Length; i++)
        {
            VP.ClubMemberCards()[i].AttendanceButton.Clicked += OnClickAttendance;
        }
    }

    public override void PopulateListData()
    {
        VP.WrapContent.SortAlphabetically();

        dataCount = Data.MyClubMembers.Length;

        base.PopulateListData();
    }

    protected override void SetItemData(UnityEngine.GameObject go, int wrapIndex, int realIndex)
    {
        base.SetItemData(go, wrapIndex, realIndex);
    }

    protected override void SetData(UnityEngine.Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        base.SetData(scrollItemTransform, wrapIndex, realIndex);

        ClubMemberData Data = this.Data.MyClubMembers[realIndex];

        VP.ClubMemberCards()[wrapIndex].Set(Data);
    }

    private void OnClickAttendance()
    {
        MonoSingleton<NetworkSession>.Instant.On_rq_donate_guild();
        // UIButtonX.current is the button that fired this click, so only that button is disabled.
        UIButtonX.current.TempDisable();

        //Flurry & Firebase
        FlurryEvent.SendFlurryEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club_Attention.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club_Attention.ToString(), "Click");
    }

    public override void ResetToTop()
    {
        VP.ScrollView.ResetPosition();
    }
}
