/*
 * Runs the league information popup, whose tabs switch by activating the content at the same index
 * as the pressed category button. Two ReferenceManager events open the popup on different tabs by
 * setting defaultButton before ShowView. The first InitData fills the summary, information and
 * rules texts and the benefit panel, which starts on the player's own grade. Clicking a benefit
 * button redraws that panel for the league named by the button.
 */
using UnityEngine;
using LordeTec;

public class LeagueInformationPopupController : PopupController 
{
	private static LeagueInformationPopupVP VP;
	private static LeagueInformationPopupModel leagueInformationPopup;

	private UIButtonX defaultButton;
	/// <summary>
	/// Guards the one-time filling in InitData, including the benefit button subscriptions, so
	/// reopening the popup doesn't add those handlers again.
	/// </summary>
	private bool firstLoad = true;

	public LeagueInformationPopupController(PopupVP popupVP) : base(popupVP)
	{
		VP = (LeagueInformationPopupVP)popupVP;

		foreach(var button in VP.CategoryButtons())
		{
			button.Clicked += OnClickButton;
		}

		ReferenceManager.OpenLeagueInformationPopup += SummaryDefault;
		ReferenceManager.OpenLeagueRewardPopup += RewardDefault;
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe();

		ReferenceManager.OpenLeagueInformationPopup -= SummaryDefault;
		ReferenceManager.OpenLeagueRewardPopup -= RewardDefault;

		if(VP == null)
		{
			return;
		}
	
		foreach(var button in VP.CategoryButtons())
		{
			button.Clicked -= OnClickButton;
		}
	}

	private void SummaryDefault()
	{
		defaultButton = VP.SummaryButton;
		ShowView();
	}
	
	private void RewardDefault()
	{
		defaultButton = VP.ResultButton;
		ShowView();
	}
	
	protected override void InitData()
	{
		if(firstLoad)
		{
			PopulateData();
			PopulateLeagueBenefit();
			firstLoad = false;
		}

		for(int i = 0; i < VP.CategoryButtons().Length; ++i)
		{
			if(VP.CategoryButtons()[i] == defaultButton)
			{
				VP.CategoryContents()[i].SetActive(true);
			}
			else
			{
				VP.CategoryContents()[i].SetActive(false);
			}
		}
	}

	private void OnClickButton()
	{
		UIButtonX currButton = (UIButtonX)UIButton.current;

		for(int i = 0; i < VP.CategoryButtons().Length; ++i)
		{
			if(VP.CategoryButtons()[i] == currButton)
			{
				VP.CategoryContents()[i].SetActive(true);
			}
			else
			{
				VP.CategoryContents()[i].SetActive(false);
			}
		}
	}

	private void PopulateData()
	{
		Transform info = VP.Summary.transform.FindChild("LeagueInfo");
		for(int i = 0; i < info.childCount; ++i)
		{
			// Inactive rows are skipped but still use up an index, so row i always maps to league
			// id i + 101; for example, child 2 gets 103.
			if(!info.GetChild(i).gameObject.activeSelf)
			{
				continue;
			}

			info.GetChild(i).FindChild("LeagueImage").GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite((i + 1) + 100);
			info.GetChild(i).FindChild("L_LeagueTitle").GetComponent<UILabel>().text = GeneralUtils.LeagueName((i + 1) + 100);
			info.GetChild(i).FindChild("L_LeagueInfo").GetComponent<UILabel>().text = string.Format(Localization.Get("22000259"), i + 1);
		}

		int counter = 0;
		// Labels, inactive ones included, get consecutive localization keys in hierarchy order:
		// the first gets 11200130 and the third 11200132. The rules labels below start at
		// 11200134.
		foreach (UILabel label in VP.Information.GetComponentsInChildren<UILabel>(true))
		{
			label.text = Localization.Get((11200130 + counter).ToString());
			++counter;
		}

		counter = 0;
		foreach (UILabel label in VP.Rules.GetComponentsInChildren<UILabel>(true))
		{
			label.text = Localization.Get((11200134 + counter).ToString());
			++counter;
		}
	}

	private void PopulateLeagueBenefit()
	{
		PopulateLeagueBenefitData(NetData.Instant.AccountProfile.account.grade);

		VP.BenefitTitle.text = "[i]" + Localization.Get("11200004");

		for(int i = 0; i < VP.LeagueBenefitButtons().Length; ++i)
		{
			VP.LeagueBenefitButtons()[i].Clicked += OnClickLeagueBenefitButton;

			VP.LeagueBenefitButtonTitleLabels()[i].text = GeneralUtils.LeagueNameNoSuffix((i + 1) + 100);
			VP.LeagueBenefitButtonRewardLabels()[i].text = string.Format(Localization.Get("22000215"), Localization.Get("11200004"), i + 1);
		}
	}

	private void OnClickLeagueBenefitButton()
	{
		UIButtonX currButton = (UIButtonX)UIButton.current;
		
		// The button's GameObject name must be a number, which is offset by 100 into a league id,
		// so a button named 3 shows league 103. A non-numeric name makes int.Parse throw.
		PopulateLeagueBenefitData(int.Parse(currButton.name) + 100);
	}

	private void PopulateLeagueBenefitData(int league)
	{
		VP.LeagueImage.spriteName = GeneralUtils.GradeSprite(league);
		VP.LeagueTitle.text = GeneralUtils.LeagueName(league);
		// Shows the league id without its 100 offset, so 103 shows 3.
		VP.LeagueNumber.text = (league - 100).ToString();

		// Only the first benefit line is shown, with the VIP bonus percentage from the league VIP
		// table; the other three lines are hidden.
		VP.VIPBenefit1.text = Localization.Get("11100016") + " [FFCD00FF]" + LordeTec.TableUtil.leagueVIPTable(league).vipBonus + "%[-]";
		VP.VIPBenefit2.gameObject.SetActive(false);
		VP.VIPBenefit3.gameObject.SetActive(false);
		VP.VIPBenefit4.gameObject.SetActive(false);
	}
}
