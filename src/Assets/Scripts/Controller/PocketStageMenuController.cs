/*
 * Shows and hides the pocket stage view; it holds no data and subscribes to no events.
 */
using UnityEngine;

public class PocketStageMenuController : Controller {

	private PocketStageMenuVP VP;

	public PocketStageMenuController(PocketStageMenuVP vp) {
		VP = vp;
	}

	public override void ShowView() {
		VP.Show();
		base.ShowView();
	}

	public override void HideView() {
		base.HideView();
		VP.Hide();
	}

	public override void Unsubscribe() {
		
	}

	protected override void InitData() {
		
	}

	protected override void ResetData() {
		
	}
}
