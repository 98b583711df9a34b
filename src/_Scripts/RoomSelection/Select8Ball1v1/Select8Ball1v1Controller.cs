/*
 * Sets up the 8-ball scroll menu with its game table list and room index range, and hides the race
 * notification on every show.
 */
using UnityEngine;
using LordeTec;

public sealed class Select8Ball1v1Controller : RSScrollMenuController
{
	#region MODEL-VIEW
	public Select8Ball1v1VP VP;
	#endregion
	
    #region STARTUP
    public Select8Ball1v1Controller(Select8Ball1v1VP vp) : base(vp)
    {
        VP = vp;

        Init();
    }
	#endregion

    protected override void Init()
    {
        GameTableList = TableUtil.GameTable8Ball;
        TopIndex = UIDefine._8BallRoomLast;
        LowIndex = UIDefine._8BallRoomFirst;

        base.Init();
    }

    public override void ShowView()
    {
        base.ShowView();
        VP.RaceModeNotification.SetActive(false);
    }
}
