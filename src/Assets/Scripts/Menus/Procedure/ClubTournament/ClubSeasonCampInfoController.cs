/// <summary>
/// Popup controller for the club season info popup: the constructor subscribes ShowView to
/// ReferenceManager.OpenClubSeasonCampInfoPopup, and Unsubscribe removes it before the base cleanup
/// runs. The remaining overrides only call the base class.
/// </summary>
public class ClubSeasonCampInfoController : PopupController
{
    private ClubSeasonCampInfoVP VP;

    public ClubSeasonCampInfoController(ClubSeasonCampInfoVP popupVP) : base(popupVP)
    {
        VP = popupVP;
        ReferenceManager.OpenClubSeasonCampInfoPopup += ShowView;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubSeasonCampInfoPopup -= ShowView;
        base.Unsubscribe();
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
