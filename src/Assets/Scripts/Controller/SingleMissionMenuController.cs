/*
 * Hosts the single-mission screen. It owns a sliding top tab bar and two child stage menus,
 * cushion and pocket, and only one child is shown at a time. Opening the screen slides the tab bar
 * in and simulates a click on the first tab. Tab clicks swap which child controller is visible and
 * which tab sprite is active.
 */
using UnityEngine;

public class SingleMissionMenuController : ComponentMenuController {

	private SingleMissionMenuVP VP;

	private Controller defaultMenu;
	private Controller[] categoryControllers;
	private CushionStageMenuController cushionController;
	private PocketStageMenuController pocketController;

	private readonly Vector3 topCategoryStartPos;
	private UIButtonX currButton;
	private UIButtonX activeButton;
	private bool topCategoryActive;

	public SingleMissionMenuController(SingleMissionMenuVP vp) : base(vp) {
		// The screen can be opened from anywhere through this global event; Unsubscribe removes
		// the subscription.
		ReferenceManager.OpenSingleMissionMenu += ShowView;

		VP = vp;
		VP.TopCategory.SetActive(false);
		// The tween's configured start is kept as the off-screen position for both the show and
		// hide slides.
		topCategoryStartPos = VP.TopCategoryAnimation.from;

		cushionController = new CushionStageMenuController(VP.CushionStageMenuVP);
		pocketController = new PocketStageMenuController(VP.PocketStageMenuVP);
		// Order must match MissionCategories(): index 0 is the cushion tab and index 1 is the
		// pocket tab.
		categoryControllers = new Controller[] { cushionController, pocketController };

		for (int i = 0; i < VP.MissionCategories().Length; i++) {
			VP.MissionCategories()[i].Clicked += OnClickTopCategoryButton;
		}
	}

	public override void Unsubscribe() {
		base.Unsubscribe();

		ReferenceManager.OpenSingleMissionMenu -= ShowView;

		for (int i = 0; i < categoryControllers.Length; i++) {
			if (categoryControllers[i] != null)
				categoryControllers[i].Unsubscribe();
		}
	}

	public override void ShowView() {
		base.ShowView();
		ShowTopCategory();

		// Sets the static current button so the click handler sees the first tab, then clears it
		// so no later handler reads it.
		UIButton.current = VP.MissionCategories()[0];
		OnClickTopCategoryButton();
		UIButton.current = null;
	}

	public override void HideView() {
		// Calls made during the slide-in or while inactive are ignored.
		if (MovingIn || !IsActive) return;

		HideTopCategory();
		base.HideView();
	}

	protected override void InitData() {
		VP.TitleLabel.text = UIDefine.SingleMission;

		for (int i = 0; i < categoryControllers.Length; i++) {
			categoryControllers[i].HideView();
		}

		// Clearing activeButton keeps the simulated click in ShowView from being discarded by the
		// same-tab guard.
		defaultMenu = null;
		activeButton = null;

		base.InitData();
	}

	private void OnClickTopCategoryButton() {
		currButton = (UIButtonX)UIButton.current;
		// The second tab only shows a toast; its controller is never shown through this handler.
		if(currButton == VP.MissionCategories()[1]) {
			PopupManager.Instant.AddToastMsg(null, Localization.Get("11500008"));
			return;
		}

		if (activeButton == currButton) return;

		// Both tabs are reset to inactive sprites first, then only the clicked one is turned
		// active and its controller shown.
		for (int i = 0; i < 2; i++) {
			VP.MissionCategories()[i].normalSprite = UIDefine.TopTwoTabInactive[i];
			if (currButton == VP.MissionCategories()[i]) {
				activeButton = VP.MissionCategories()[i];
				activeButton.normalSprite = UIDefine.TopTwoTabActive[i];
				if (defaultMenu != null)
					defaultMenu.HideView();

				defaultMenu = categoryControllers[i];
				defaultMenu.ShowView();
			}
		}
	}

	protected override void AfterMoveOut() {
		base.AfterMoveOut();
		VP.Hide();
	}

	private void ShowTopCategory() {
		topCategoryActive = true;
		VP.TopCategory.SetActive(true);
		TweenUtils.Set(VP.TopCategoryAnimation, topCategoryStartPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseIn);
		// Swaps out any TurnOffTopCategory callback left by an earlier hide, so a pending hide
		// cannot deactivate the bar after it slides back in.
		VP.TopCategoryAnimation.SetOnFinished(()=> { });
	}

	private void HideTopCategory() {
		topCategoryActive = false;
		// Hiding uses a fixed 0.1 s slide, and the bar is deactivated only when the tween ends.
		TweenUtils.Set(VP.TopCategoryAnimation, Vector3.zero, topCategoryStartPos, 0.1f, UITweener.Method.EaseOut);
		VP.TopCategoryAnimation.SetOnFinished(TurnOffTopCategory);
	}

	private void TurnOffTopCategory() {
		VP.TopCategory.SetActive(false);
	}
}
