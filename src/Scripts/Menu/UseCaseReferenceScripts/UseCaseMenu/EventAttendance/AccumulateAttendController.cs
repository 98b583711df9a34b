/*
 * Controller for the accumulated attendance popup. It opens on the reference event and, when
 * Verify passes, routes the register and check attendance responses to the view's handlers;
 * Unsubscribe removes them the same way. After the popup moves out, an unreceived normal reward
 * sets the back-button attendance mode to NORMAL; otherwise the after-login queue advances. In
 * NORMAL mode the event page opens on its attendance tab and the mode goes back to NONE.
 */
using UnityEngine;
using LordeTec;
using static AttendanceModel;

public class AccumulateAttendController : PopupController {
    private AccumulateAttendVP VP;

    public AccumulateAttendController(AccumulateAttendVP popupVP) : base(popupVP) {
        this.VP = popupVP;

        ReferenceManager.OpenAccumulateAttendPopup += ShowView;
        if (MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_register_attendance_event += VP.NET_ON_RS_REGISTER_ATTENDANCE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_check_attendance_event += VP.NET_ON_RS_CHECK_ATTENDANCE;
        }
    }

    public override void Unsubscribe() {
        base.Unsubscribe();

        ReferenceManager.OpenAccumulateAttendPopup -= ShowView;

        if (MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_register_attendance_event -= VP.NET_ON_RS_REGISTER_ATTENDANCE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_check_attendance_event -= VP.NET_ON_RS_CHECK_ATTENDANCE;
        }
    }

    public override void ShowView() {
        base.ShowView();
    }

    public override void HideView() {
        base.HideView();
    }

    protected override void InitData() {
        base.InitData();
    }

    protected override void AfterMoveOut() {
        base.AfterMoveOut();

        if (!UIModelManager.AttendanceDataModel.isReciveNormalReward()) {
            MonoSingleton<BackButtonManager>.Instant.AttendanceMenuSwitch = BackButtonManager.AttendanceMenu.NORMAL;
        } else {
            QueueManager.IterateAfterLoginQueue();
        }


        // This also acts on a NORMAL value set elsewhere before the popup closed, not only on the
        // one set just above.
        switch (MonoSingleton<BackButtonManager>.Instant.AttendanceMenuSwitch) {
            case BackButtonManager.AttendanceMenu.NORMAL:
                ReferenceManager.ShowEventPagePopup();
                UIControllerManager.Instant.EventPageVP.Setting_MainPage(EventPageVP.CurrentMainPage.AttendancePage, 0);
                MonoSingleton<BackButtonManager>.Instant.AttendanceMenuSwitch = BackButtonManager.AttendanceMenu.NONE;
                break;
            default:
                break;
        }
    }
}
