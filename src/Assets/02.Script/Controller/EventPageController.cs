/*
 * Wires the event-page popup to its view presenter. The constructor subscribes the popup's
 * ShowView to the ReferenceManager open request, and subscribes the presenter's download and
 * network-reply handlers. Each of those is subscribed only when its singleton verifies.
 * Unsubscribe removes the same handlers under the same checks. ShowView also resets the
 * back-button attendance menu state each time the page opens.
 */
using UnityEngine;
using LordeTec;

public class EventPageController : PopupController {
    private EventPageVP VP;

    public EventPageController(EventPageVP popupVP) : base(popupVP) {
        VP = popupVP;

        // Any ReferenceManager.OpenEventPagePopup raise opens this popup until Unsubscribe removes
        // the handler.
        ReferenceManager.OpenEventPagePopup += this.ShowView;

        if(MonoSingleton<NetData>.Verify()) {
            NetData.FinishedDownload += VP.FinishedDownload;
        }

        // The seven reply events route attendance, mission, roulette and event-list replies
        // straight to the presenter, so the controller never sees the reply data.
        if(MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_register_attendance_event += VP.NET_RS_REGISTER_ATTENDANCE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_check_attendance_event += VP.NET_RS_CHECK_ATTENDANCE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_mission_list_event += VP.NET_RS_MISSION_LIST;
            MonoSingleton<NetworkSession>.Instant.Event.rs_mission_reward_event += VP.NET_RS_MISSION_REWARD;
            MonoSingleton<NetworkSession>.Instant.Event.rs_roulette_list_event += VP.NET_RS_ROULETTE_LIST;
            MonoSingleton<NetworkSession>.Instant.Event.rs_roulette_event += VP.NET_RS_ROULETTE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_event_list_event += VP.NET_RS_EVENT_LIST;
        }
    }

    /// <summary>
    /// Mirrors the constructor's subscriptions one for one. Removing a handler that was never added
    /// is a no-op for C# events, so a singleton that appeared after construction causes no error
    /// here.
    /// </summary>
    public override void Unsubscribe() {
        base.Unsubscribe();

        ReferenceManager.OpenEventPagePopup -= this.ShowView;

        if(MonoSingleton<NetData>.Verify()) {
            NetData.FinishedDownload -= VP.FinishedDownload;
        }

        if(MonoSingleton<NetworkSession>.Verify()) {
            MonoSingleton<NetworkSession>.Instant.Event.rs_register_attendance_event -= VP.NET_RS_REGISTER_ATTENDANCE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_check_attendance_event -= VP.NET_RS_CHECK_ATTENDANCE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_mission_list_event -= VP.NET_RS_MISSION_LIST;
            MonoSingleton<NetworkSession>.Instant.Event.rs_mission_reward_event -= VP.NET_RS_MISSION_REWARD;
            MonoSingleton<NetworkSession>.Instant.Event.rs_roulette_list_event -= VP.NET_RS_ROULETTE_LIST;
            MonoSingleton<NetworkSession>.Instant.Event.rs_roulette_event -= VP.NET_RS_ROULETTE;
            MonoSingleton<NetworkSession>.Instant.Event.rs_event_list_event -= VP.NET_RS_EVENT_LIST;
        }
    }

    public override void ShowView() {
        base.ShowView();

        // Runs after base.ShowView. The attendance sub-menu state is cleared each time the page
        // opens, so the back button starts from NONE.
        BackButtonManager.Instant.AttendanceMenuSwitch = BackButtonManager.AttendanceMenu.NONE;
    }

    public override void HideView() {
        base.HideView();
    }

    protected override void InitData() {
        base.InitData();
    }
}
