/*
 * Runs the ranking popup and hands its data work to a RankingMenuController it creates.
 * OpenRankingMenu opens the popup, which records an analytics event. Once the entry animation
 * finishes, the data controller is put in focus so it can draw; after the exit animation its
 * stored state is reset.
 */
using UnityEngine;

public class RankingMenuAniController : MenuController
{
    public static RankingMenuController DataController;
    static RankingMenuAniVP VP;

    public RankingMenuAniController(RankingMenuAniVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenRankingMenu += ShowView;

        VP = popupVP;
        // Static, so the most recently created instance is the one other code reaches.
        DataController = new RankingMenuController(VP.RankingMenuVP);
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenRankingMenu -= ShowView;
        DataController.Unsubscribe();
    }

    protected override void InitData()
    {
        DataController.InitData();
    }
	public override void ShowView() // This is called from ViewPresentation
	{
		base.ShowView();

		FlurryEvent.SendFlurryEvent(  LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank.ToString(), "Click");
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.WeekRanking.EventName, LOBBY.WeekRanking.Name.Rank.ToString(), "Click");
	}

	protected override void AfterMoveIn()
    {
        base.AfterMoveIn();
        // The inner list waits for this call before drawing received data.
        DataController.InFocus();
    }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();
        DataController.ResetData();
    }
}
