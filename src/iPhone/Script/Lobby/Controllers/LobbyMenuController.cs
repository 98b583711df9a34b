/// <summary>
/// Slides a lobby menu in and out with its view's position tween. Showing calls the view's Show
/// before the base show. Moving in plays the tween forward and sets IsInside, and moving out plays
/// it in reverse. The view is hidden only in AfterMoveOut, when the reverse tween reports finished.
/// </summary>
public class LobbyMenuController : AnimatedController {
	protected LobbyMenuVP menuVP;
	public bool IsInside = false;
	protected float AnimationDuration = 0.2f;

	public LobbyMenuController(LobbyMenuVP lobbyMenuVP) {
		menuVP = lobbyMenuVP;
	} // Constructor


	public override void Unsubscribe() {

	} // Unsubscribe


	public override void ShowView() {
		menuVP.Show();

		base.ShowView();
	} // ShowView


	public override void HideView() {
		base.HideView();
	} // HideView


	protected override void InitData() { } // InitData
	protected override void ResetData() { } // ResetData


	protected override void MoveInAnimation() {
		base.MoveInAnimation();

		menuVP.MoveAnimation.PlayForward();
		IsInside = true;

		// Drops the other direction's pending finish handler, so a reversal midway runs only the
		// latest direction's callback; the handler added is one-shot.
		EventDelegate.Remove(menuVP.MoveAnimation.onFinished, AfterMoveOut);
		EventDelegate.Add(menuVP.MoveAnimation.onFinished, AfterMoveIn, true);
	} // MoveInAnimation

	protected override void MoveOutAnimation() {
		base.MoveOutAnimation();

		menuVP.MoveAnimation.PlayReverse();
		IsInside = false;

		EventDelegate.Remove(menuVP.MoveAnimation.onFinished, AfterMoveIn);
		EventDelegate.Add(menuVP.MoveAnimation.onFinished, AfterMoveOut, true);
	} // MoveOutAnimation

	protected virtual void AfterMoveIn() { }
	protected virtual void AfterMoveOut() {
		menuVP.Hide();
	} // AfterMoveOut
} // LobbyMenuController
