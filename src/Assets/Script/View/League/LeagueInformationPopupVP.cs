/*
 * Holds the inspector references for the league information popup and builds cached arrays from
 * them on demand. The benefit getters read every child of LeagueBenefitsButtonTransform once. The
 * category getters pair each tab button with its content object by position, so index i of
 * CategoryButtons() matches index i of CategoryContents().
 */
using UnityEngine;

public class LeagueInformationPopupVP : PopupVP
{
	#region Custom UI references
	[Header("Buttons")]
	public UIButtonX SummaryButton;
	public UIButtonX InformationButton;
	public UIButtonX RulesButton;
	public UIButtonX ResultButton;

	[Header("Content")]
	public GameObject Summary;
	public GameObject Information;
	public GameObject Rules;
	public GameObject Result;

	[Header("Labels")]
	public UILabel LeagueTitle;//Language change
	public UILabel BenefitTitle; //Language change
	public UILabel VIPBenefit1; //Language change
	public UILabel VIPBenefit2; //Language change
	public UILabel VIPBenefit3; //Language change
	public UILabel VIPBenefit4; //Language change
	public UISprite LeagueImage;
	public UILabel LeagueNumber;
	public Transform LeagueBenefitsButtonTransform;

	#endregion

	#region Variables
	//--Button colleciton--//
	private UIButtonX[] leagueBenefitButtons;
	private UILabel[] leagueBenefitButtonTitleLabels;
	private UILabel[] leagueBenefitButtonRewardLabels;

	//--Category colleciton--//
	private UIButtonX[] buttons;
	private GameObject[] contents;
	#endregion
	#region Get functions
	public UIButtonX[] LeagueBenefitButtons() //Locations of buttons in league benefit list
	{
		// The first call builds and caches the array; children added or removed later are not
		// reflected.
		if(leagueBenefitButtons != null)
			return leagueBenefitButtons;

		leagueBenefitButtons = new UIButtonX[LeagueBenefitsButtonTransform.childCount];
		for(int i = 0; i < LeagueBenefitsButtonTransform.childCount; i++)
		{
			// A child without a UIButtonX leaves a null entry in the array.
			leagueBenefitButtons[i] = LeagueBenefitsButtonTransform.GetChild(i).GetComponent<UIButtonX>();
		}
		return leagueBenefitButtons;
	}

	public UILabel[] LeagueBenefitButtonTitleLabels() //Get all of the league benefits title labels
	{
		if(leagueBenefitButtonTitleLabels != null)
			return leagueBenefitButtonTitleLabels;

		leagueBenefitButtonTitleLabels = new UILabel[LeagueBenefitsButtonTransform.childCount];
		for(int i = 0; i < LeagueBenefitsButtonTransform.childCount; i++)
		{
			// Each benefit child must have a child named LeagueName, or the GetComponent call is
			// made on null and fails.
			leagueBenefitButtonTitleLabels[i] = LeagueBenefitsButtonTransform.GetChild(i).FindChild("LeagueName").GetComponent<UILabel>();
		}
		return leagueBenefitButtonTitleLabels;
	}

	public UILabel[] LeagueBenefitButtonRewardLabels() //Get all of the league benefits reward labels
	{
		if(leagueBenefitButtonRewardLabels != null)
			return leagueBenefitButtonRewardLabels;

		leagueBenefitButtonRewardLabels = new UILabel[LeagueBenefitsButtonTransform.childCount];
		for(int i = 0; i < LeagueBenefitsButtonTransform.childCount; i++)
		{
			// Same lookup as the title labels, using the child name RewardLabel; entries line up
			// with LeagueBenefitButtons() by child index.
			leagueBenefitButtonRewardLabels[i] = LeagueBenefitsButtonTransform.GetChild(i).FindChild("RewardLabel").GetComponent<UILabel>();
		}
		return leagueBenefitButtonRewardLabels;
	}

	public UIButtonX[] CategoryButtons()
	{
		if(buttons != null)
			return buttons;
		// This order defines the tab index and must match CategoryContents(); a field still
		// unassigned at the first call is cached as null.
		buttons = new UIButtonX[]{SummaryButton, InformationButton, RulesButton, ResultButton};
		return buttons;
	}

	public GameObject[] CategoryContents()
	{
		if(contents != null)
			return contents;
		contents = new GameObject[]{Summary, Information, Rules, Result};
		return contents;
	}	

	#endregion
}
