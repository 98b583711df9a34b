/// <summary>
/// Controller for the card-mode info popup. Its constructor subscribes ShowView to
/// ReferenceManager.OpenCardmodeInfoPopup, and Unsubscribe removes that handler.
/// </summary>
public class CardModeInfoPopupController : PopupController {
	private CardModeInfoPopupVP VP;

	public CardModeInfoPopupController(CardModeInfoPopupVP popupVP) : base(popupVP) {
		VP = popupVP;
		ReferenceManager.OpenCardmodeInfoPopup += ShowView;
	} // constructor

	public override void Unsubscribe() {
		base.Unsubscribe();
		ReferenceManager.OpenCardmodeInfoPopup -= ShowView;
	} // unsubscribe


	public override void ShowView() { base.ShowView(); }
	public override void HideView() { base.HideView(); }

	protected override void InitData() {
		base.InitData();
	}
} // CardModeInfoPopupController
