/*
 * Opens the cue option item popup for a chosen cue and slot. A ReferenceManager open event is
 * wired to the view. While the network session verifies, slot-set responses are also passed to the
 * view.
 */
using UnityEngine;

public class CueOptionItemPopupController : PopupController
{
    private CueOptionItemPopupVP VP;

    public CueOptionItemPopupController(CueOptionItemPopupVP popupVP) : base(popupVP)
    {
        VP = popupVP;

        ReferenceManager.OpenCueOptionItemPopup += ShowPopup;
        if (LordeTec.NetworkSession.Verify())
        {
            LordeTec.NetworkSession.Instant.Event.rs_cue_slot_set_event += VP.NET_RS_CUE_SLOT_SET;
        }
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();
        ReferenceManager.OpenCueOptionItemPopup -= ShowPopup;
        // Removing a handler that was never added does nothing in C#, so a session that failed
        // Verify at construction is harmless here.
        if (LordeTec.NetworkSession.Verify())
        {
            LordeTec.NetworkSession.Instant.Event.rs_cue_slot_set_event -= VP.NET_RS_CUE_SLOT_SET;
        }
    }

    private void ShowPopup(int serial, int socketNum)
    {
        // The cue serial and slot are stored on the view before ShowView, so the list it builds
        // targets the requested slot.
        VP.TargetCueSerial = serial;
        VP.TargetSlotNum = socketNum;
        this.ShowView();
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
