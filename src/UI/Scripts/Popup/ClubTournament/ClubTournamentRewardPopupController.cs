/*
 * Controller for the club tournament reward popup. It subscribes ShowView to
 * ReferenceManager.OpenClubTournamentReward, removes that subscription in Unsubscribe, and passes
 * its show, hide and init steps to the base popup controller.
 */
using UnityEngine;

public class ClubTournamentRewardPopupController : PopupController
{
    private ClubTournamentRewardPopupVP VP;

    public ClubTournamentRewardPopupController(ClubTournamentRewardPopupVP popupVP) : base(popupVP)
    {
        VP = popupVP;

        ReferenceManager.OpenClubTournamentReward += ShowView;
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenClubTournamentReward -= ShowView;
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void InitData()
    {
        base.InitData();
    }
}
