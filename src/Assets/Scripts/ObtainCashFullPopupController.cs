/*
 * Shows the full-screen reward popup in several variants, one for each opening event. Most
 * variants go through ShowViewTitleChangeEndCallback, which calls ShowView to reset the card to
 * its defaults and then records the caller's callback; the variant then overrides the sprite and
 * labels. InitData plays the earn sound and runs the scale-in tween, whose finish is wired to
 * StartRotation to start the looping animations. HideView closes the popup and then runs the
 * stored callback, if one was given.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class ObtainCashFullPopupController : FSPopupController
{
	private ObtainCashFullPopupVP VP;
	private ObtainCashFullPopupModel Data;

	/// <summary>
	/// ShowView clears postType and Callback on every opening, and only the callback variants set
	/// them again. A popup opened through ShowViewTitleChange therefore never runs a callback left
	/// from an earlier opening.
	/// </summary>
	private bool postType = false;
	private EventDelegate.Callback Callback;

	public ObtainCashFullPopupController(ObtainCashFullPopupVP vp) : base(vp)
	{
		VP = vp;
		// The rotation loops start only when the scale-in tween finishes.
		EventDelegate.Set(VP.ScaleAnimation.onFinished, StartRotation);

		ReferenceManager.OpenObtainCashFXPopup += ShowViewTitleChange;
		ReferenceManager.OpenObtainMultiCashFXPopup += ShowViewTitleChangeEndCallback;
		ReferenceManager.OpenObtainCrystalPopup += ShowViewCrystal;
		ReferenceManager.OpenObtainTranscendItemPopup += ShowViewTranscendItem;
		ReferenceManager.OpenObtainArenaShop += ShowViewArenaBoxGacha;
		ReferenceManager.OpenObtainCueCoupon += ShowViewCueCoupon;
		ReferenceManager.OpenObtainCueFreeCouponOnce += ShowViewCueFreeCouponOnce;
		ReferenceManager.OpenObtainRunes += ShowViewGetRunes;
		ReferenceManager.OpenObtainCash += ShowViewCash;

		Data = UIModelManager.ObtainCashFullPopup;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenObtainCashFXPopup -= ShowViewTitleChange;
		ReferenceManager.OpenObtainMultiCashFXPopup -= ShowViewTitleChangeEndCallback;
		ReferenceManager.OpenObtainCrystalPopup -= ShowViewCrystal;
		ReferenceManager.OpenObtainTranscendItemPopup -= ShowViewTranscendItem;
		ReferenceManager.OpenObtainArenaShop -= ShowViewArenaBoxGacha;
		ReferenceManager.OpenObtainCueCoupon -= ShowViewCueCoupon;
		ReferenceManager.OpenObtainCueFreeCouponOnce -= ShowViewCueFreeCouponOnce;
		ReferenceManager.OpenObtainRunes -= ShowViewGetRunes;
		ReferenceManager.OpenObtainCash -= ShowViewCash;
		base.Unsubscribe();
	}

	private void ShowViewTitleChange(string text)
	{
		// The title is set before ShowView, which leaves TitleLabel alone and clears postType, so
		// no callback runs on close.
		VP.TitleLabel.text = text;
		ShowView();
	}

	//callback
	private void ShowViewTitleChangeEndCallback(string text, EventDelegate.Callback callback)
	{
		// ShowView must come first because it clears postType and Callback; setting them
		// afterwards keeps them for HideView.
		ShowView();
		VP.TitleLabel.text = text;
		postType = true;
		Callback = callback;
	}

	//callback
	private void ShowViewCash(int obtainNum, EventDelegate.Callback callback)
	{
		ShowViewTitleChangeEndCallback(Localization.Get("22000379"), callback);
		VP.ObtainImage.spriteName = "Cash_2";
		// The second title is turned off here; ShowView only sets its text and does not turn it
		// back on.
		VP.SecondTitleLabel.gameObject.SetActive(false);
		VP.ObtainAmountLabel.text = string.Format(Localization.Get("22030526"), obtainNum);
	}

	private void ShowViewCrystal(string text, EventDelegate.Callback callback)
	{
		ShowViewTitleChangeEndCallback(text, callback);
		VP.ObtainImage.spriteName = "Crystal_multi";
		VP.SecondTitleLabel.text = Localization.Get("22000380");
	}

	private void ShowViewTranscendItem(string text, EventDelegate.Callback callback)
	{
		ShowViewTitleChangeEndCallback(text, callback);
		VP.ObtainImage.spriteName = "stone_many";
		VP.SecondTitleLabel.text = Localization.Get("22021006");
	}

	private void ShowViewArenaBoxGacha(int type, int idx, string title, int obtainNum, EventDelegate.Callback callback)
	{
		ShowViewTitleChangeEndCallback(title, callback);
		// Width, height and rotation are reset here because the 2300 branch below changes them.
		VP.ObtainImage.width = 288;
		VP.ObtainImage.height = 155;
		VP.ObtainImage.transform.localEulerAngles = new Vector3(0, 0, 0);

		// Types other than 0, 3, 5 and 7 keep the ShowView defaults, apart from the title.
		switch (type)
		{
			case 0:
				VP.ObtainImage.spriteName = "UI_shop_coin_2";
				VP.ObtainAmountLabel.text = string.Format(Localization.Get("22030526"), obtainNum);
				VP.SecondTitleLabel.text = Localization.Get("12100203");
				break;
			case 3:
				VP.ObtainImage.spriteName = "Crystal_multi";
				VP.ObtainAmountLabel.text = string.Format(Localization.Get("22030526"), obtainNum);
				VP.SecondTitleLabel.text = Localization.Get("22000380");
				break;
			case 5:
				VP.ObtainImage.spriteName = "silver_trophy";
				VP.ObtainAmountLabel.text = string.Format(Localization.Get("22030526"), obtainNum);
				VP.SecondTitleLabel.text = Localization.Get("22000292");
				break;
			case 7:
				var data = TableUtil.materialTable(idx);
				// Nothing changes when idx has no material entry or its Material_Type is 500, so
				// the card keeps its defaults.
				if (data != null)
				{
					if (data.Material_Type != 500)
					{
						if (idx == 2200)
						{
							VP.ObtainImage.spriteName = "stone_many";
							VP.SecondTitleLabel.text = Localization.Get("22021006");
						}
						// arena tiket
						else if (idx == 2300)
						{
							VP.ObtainImage.spriteName = "arena_ticket";
							VP.ObtainImage.width = 150;
							VP.ObtainImage.height = 150;
							VP.ObtainImage.transform.localEulerAngles = new Vector3(0, 0, -30);
							VP.SecondTitleLabel.text = Localization.Get("22030528");
						}
						else
						{
							// Any other material id clears the sprite and second title, leaving
							// only the amount.
							VP.ObtainImage.spriteName = string.Empty;
							VP.SecondTitleLabel.text = string.Empty;
						}

						VP.ObtainAmountLabel.text = string.Format(Localization.Get("22030526"), obtainNum);
					}
				}
				break;
			default:
				break;
		}
	}

	private void ShowViewGetRunes(string title, List<int> idx, List<int> obtainNum, EventDelegate.Callback callback)
	{
		ShowViewTitleChangeEndCallback(title, callback);
		VP.SecondTitleLabel.text = Localization.Get("22090026");

		VP.ObtainCard.gameObject.SetActive(false);
		VP.ObtainRunes.gameObject.SetActive(true);

		// Old rune icons are destroyed first, so repeated openings do not stack icons.
		NGUITools.DestroyChildren(VP.RuneGrid.transform);

		for (int i = 0; i < idx.Count; ++i)
		{
			// Unknown material ids are logged and skipped rather than shown.
			if (TableUtil.materialTable(idx[i]) == null)
			{
				LogFile.Write(string.Format("ShowViewGetRunes ERROR / idx = {0}", idx[i]));
				continue;
			}

			var data = TableUtil.materialTable(idx[i]);
			// Each icon is a copy of RuneTemplate, activated and parented to the grid at unit
			// scale. Its Grade child gets a border sprite chosen from the material's grade.
			var temp = MonoSingleton<NetData>.Instant.Instantiater(VP.RuneTemplate).transform;
			temp.gameObject.SetActive(true);
			temp.parent = VP.RuneGrid.transform;
			temp.localScale = Vector3.one;
			temp.GetComponent<UISprite>().spriteName = data.Icon_Name;
			temp.Find("Grade").GetComponent<UISprite>().spriteName = GeneralUtils.OptionItemBorderSetting(data.Grade);
		}

		// Repositions the grid so the icons added above are laid out.
		VP.RuneGrid.Reposition();
	}

	private void ShowViewCueCoupon(int couponMateIndex, string title, int obtainNum, EventDelegate.Callback callback)
	{
		ShowViewTitleChangeEndCallback(title, callback);

		// Index 2400 uses a fixed sprite; any other index takes its icon and name from the
		// material table.
		if (couponMateIndex == 2400)
		{
			VP.ObtainImage.spriteName = "cue_coupon";
			VP.SecondTitleLabel.text = Localization.Get("22042000");
		}
		else
		{
			var data = TableUtil.materialTable(couponMateIndex);
			VP.ObtainImage.spriteName = data.Icon_Name;
			VP.SecondTitleLabel.text = string.Format(Localization.Get("22042003"), Localization.Get(data.Material_Name.ToString()));
		}
		
		// MakePixelPerfect sizes the sprite to its native pixel size, replacing the 288 × 155
		// default.
		VP.ObtainImage.MakePixelPerfect();
		VP.ObtainAmountLabel.text = string.Format(Localization.Get("22030526"), obtainNum);
	}

	private void ShowViewCueFreeCouponOnce(string title, int obtainNum, EventDelegate.Callback callback)
	{
		ShowViewTitleChangeEndCallback(title, callback);

		VP.ObtainImage.spriteName = "cue_free_coupon_once";
		VP.ObtainImage.MakePixelPerfect();
		VP.ObtainAmountLabel.text = string.Format(Localization.Get("22030526"), obtainNum);
		VP.SecondTitleLabel.text = Localization.Get("22042002");
	}

	public override void ShowView()
	{
		base.ShowView();
		postType = false;
		Callback = null;

		VP.ObtainImage.transform.localEulerAngles = Vector3.zero;
		VP.ObtainImage.width = 288;
		VP.ObtainImage.height = 155;
		VP.ObtainImage.spriteName = "Cash_3";
		VP.SecondTitleLabel.text = Localization.Get("22000379");

		VP.ObtainCard.gameObject.SetActive(true);
		VP.ObtainRunes.gameObject.SetActive(false);
	}

	//callback
	public override void HideView()
	{
		base.HideView();

		// The callback runs after the base hide, and only when a callback variant opened the
		// popup.
		if (postType && Callback != null)
		{
			Callback();
		}
	}

    protected override void InitData()
    {
		MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_EarnCue, false);
		// The looping tweens are stopped here and restarted by StartRotation when the scale-in
		// ends.
		VP.RotationAnimationBig.enabled = false;
		VP.RotationAnimationSmall.enabled = false;
		VP.ScaleAnimationSmall.enabled = false;

		TweenUtils.Set(VP.ScaleAnimation, new Vector3(0.6f, 0.6f, 0.6f), Vector3.one, 0.12f, UITweener.Method.EaseIn);
		VP.ObtainAmountLabel.text = "x" + Data.CashAmount;
		base.InitData();
    }

	private void StartRotation()
	{
		// The tweens are rewound and given fixed start values (zero rotation, small scale 0.8)
		// before being enabled, so each opening plays from the same pose.
		VP.RotationAnimationBig.ResetToBeginning();
		VP.RotationAnimationSmall.ResetToBeginning();
		VP.ScaleAnimationSmall.ResetToBeginning();

		VP.RotationAnimationBig.value = Quaternion.Euler(Vector3.zero);
		VP.RotationAnimationSmall.value = Quaternion.Euler(Vector3.zero);
		VP.ScaleAnimationSmall.value = new Vector3(0.8f, 0.8f, 0.8f);
		VP.RotationAnimationBig.enabled = true;
		VP.RotationAnimationSmall.enabled = true;
		VP.ScaleAnimationSmall.enabled = true;
	}

    protected override void ResetData()
    {
        base.ResetData();
    }
}
