/*
 * Fills the other-league information popup with localized text chosen by the shared model's
 * StartIndex, and opens on the OpenOtherLeagueInformationPopup event.
 */
using UnityEngine;

public class OtherLeagueInformationPopupController : PopupController {

	private static OtherLeagueInformationPopupVP VP;
	private static OtherLeagueInformationPopupModel otherLeagueInformationPopup;
	
	public OtherLeagueInformationPopupController(PopupVP popupVP) : base(popupVP)
	{
		VP = (OtherLeagueInformationPopupVP)popupVP;
		otherLeagueInformationPopup = UIModelManager.OtherLeagueInformationPopup;
		ReferenceManager.OpenOtherLeagueInformationPopup += ShowView;
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe();
		ReferenceManager.OpenOtherLeagueInformationPopup -= ShowView;
	}
	
	protected override void InitData()
	{
		UILabel[] labels = VP.Labels.GetComponentsInChildren<UILabel>(true);
		
		for(int i = 0; i < labels.Length; i++)
		{
			// Keys run consecutively from StartIndex in child order, inactive labels included:
			// with FRIEND, label 2 gets key 11200202.
			labels[i].text = Localization.Get((otherLeagueInformationPopup.StartIndex + i).ToString());
		}
	}
}
