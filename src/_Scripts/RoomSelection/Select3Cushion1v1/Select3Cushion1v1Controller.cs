/*
 * Sets up the 3-cushion scroll menu with its game table list and room index range, and keeps the
 * race event banner in step. The constructor subscribes UpdateRaceEvent to
 * ReferenceManager.RaceEventData, and Unsubscribe removes it before the base cleanup.
 */
using UnityEngine;
using LordeTec;

public sealed class Select3Cushion1v1Controller : RSScrollMenuController
{
	#region MODEL-VIEW
	public Select3Cushion1v1VP VP;
    private MainLobbyModel mainLobbyData;
    #endregion

    #region STARTUP
    public Select3Cushion1v1Controller(Select3Cushion1v1VP vp) : base(vp)
    {
        ReferenceManager.RaceEventData += UpdateRaceEvent;

        mainLobbyData = UIModelManager.MainLobbyModel;

        VP = vp;

        Init();
    }

    public override void Unsubscribe()
    {
        ReferenceManager.RaceEventData -= UpdateRaceEvent;

        base.Unsubscribe();
    }
	#endregion



    public override void ShowView()
    {
        VP.RaceModeNotification.SetActive(UIModelManager.MainLobbyModel.IsRaceModeEventActive);
        base.ShowView();
    }

    protected override void Init()
    {
        // The table list and both bounds are assigned before base.Init runs.
        GameTableList = TableUtil.GameTable3Cushions;
        TopIndex = UIDefine._3CushionRoomLast;
        LowIndex = UIDefine._3CushionRoomFirst;

        base.Init();
    }

    private void UpdateRaceEvent()
    {
        // Updates arriving while hidden are skipped; ShowView sets the notification again on the
        // next show.
        if (!IsActive)
            return;

        VP.RaceModeNotification.SetActive(UIModelManager.MainLobbyModel.IsRaceModeEventActive);

        if (!mainLobbyData.IsRaceModeEventActive)
            return;

        // The leading [i] is NGUI italic markup. The labels are only filled when the event is
        // active.
        VP.RaceLocationLabel.text = "[i]" + TableUtil.gameTable(mainLobbyData.RaceModeData.OriginialStageIndex).game_RoomName;
        VP.RaceTimeLabel.text = RoomUtils.RaceEventTime(mainLobbyData.RaceModeData);
        VP.EventLabel.text = mainLobbyData.RaceModeData.EventCount;
    }
}
