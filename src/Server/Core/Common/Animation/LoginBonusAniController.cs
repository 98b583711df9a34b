/*
 * Popup-level controller for the attendance reward popup. It builds the inner LoginBonusController
 * from the given views and forwards show requests to it. An external open-attendance event
 * triggers a forced show. Hiding runs in stages: close the detail view if it is open; otherwise
 * request attendance registration if this entry is unclaimed; otherwise reshow, or close and
 * resume the after-login queue.
 */
using LordeTec;

public class LoginBonusAniController : MenuController {

  LoginBonusController mainController;
  LoginBonusDetailVP detailVP;

  ShopMenuAniVP aniVP;

  public LoginBonusAniController( PopupVP popupVP, LoginBonusMenuVP bonusMenuVP, LoginBonusDetailVP detailVP ) : base( popupVP ) {
    // The explicit cast throws if the given popup view is not a ShopMenuAniVP.
    aniVP = (ShopMenuAniVP)popupVP;
    
    this.detailVP = detailVP;

    mainController = new LoginBonusController( bonusMenuVP, detailVP );

    // Detached again in Unsubscribe.
    ReferenceManager.OpenAttendancePopup += ShowViewForced;
  }

  public override void Unsubscribe() {
    base.Unsubscribe();
    mainController.Unsubscribe();

    ReferenceManager.OpenAttendancePopup -= ShowViewForced;
  }

  public void ShowViewForced() {
    base.ShowView();
    mainController.ShowViewForced();
  }

  public override void ShowView() {
    base.ShowView();
    mainController.ShowView();
  }

  public override void HideView() {
    if ( detailVP != null && detailVP.IsActive ) {
      detailVP.Hide();
    } else if ( mainController != null ) {
      // The loading screen stays up until the registration reply handler in LoginBonusController
      // hides it.
      if ( !MonoSingleton<NetData>.Instant.LoginBonusData.IsReceived( mainController.loginDataModel.Index ) ) {
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen( true );
        MonoSingleton<NetworkSession>.Instant.On_rq_register_attendance( (int)mainController.loginDataModel.CurrentType );
      } else if ( MonoSingleton<NetData>.Instant.LoginBonusData.Verify ) {
        ShowView();
      } else {
        base.HideView();
        QueueManager.IterateAfterLoginQueue();
      }
    }
  }

}
