/*
 * Adds four stat bars to the cue card, each with a base part and an extra part. It shows either
 * current or maximum stats depending on showCurrStats, which subclasses set before calling Set.
 * Widget lookups under CueSpecTransform are cached on first use.
 */
using UnityEngine;
using LordeTec;

public class CueSpecDataVP : CueDataVP
{
	public Transform CueSpecTransform;

	/// <summary>
	/// False shows the Max stats; subclasses set it true to show current stats.
	/// </summary>
	protected bool showCurrStats = false;
	private   UISprite[] baseStatSprites;
	private   UISprite[] extraStatSprites;
	private   UILabel[]  baseStatLabels;
	private   UILabel[]  extraStatLabels;

	public void Set(CueData cue)
	{
		if (showCurrStats)
		{
			for (int i = 0; i < 4; i++)
			{
				// A stat of 400 fills a bar, since fillAmount is stat × 0.0025. The extra bar is
				// drawn from base plus extra, so with base 120 and extra 40 the base bar reaches
				// 0.3 and the extra bar 0.4, leaving the extra part visible past the base.
				BaseStatSprites()[i].fillAmount = cue.CurrBaseStats[i] * 0.0025f;
				ExtraStatSprites()[i].fillAmount = (cue.CurrBaseStats[i] + cue.CurrExtraStats[i]) * 0.0025f;

				BaseStatLabels()[i].text = cue.CurrBaseStats[i].ToString();
				ExtraStatLabels()[i].text = "+" + cue.CurrExtraStats[i];
			}
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				BaseStatSprites()[i].fillAmount = cue.MaxBaseStats[i] * 0.0025f;
				ExtraStatSprites()[i].fillAmount = (cue.MaxBaseStats[i] + cue.MaxExtraStats[i]) * 0.0025f;

				BaseStatLabels()[i].text = cue.MaxBaseStats[i].ToString();
				ExtraStatLabels()[i].text = "+" + cue.MaxExtraStats[i];
			}
		}

		base.Set(cue);
	}

	/// <summary>
	/// Each of the first four children of CueSpecTransform must have children named Rate,
	/// ExtraRate, RateLabel and ExtraRateLabel.
	/// </summary>
	public UISprite[] BaseStatSprites()
	{
		if (baseStatSprites != null)
			return baseStatSprites;

		baseStatSprites = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			baseStatSprites[i] = CueSpecTransform.GetChild(i).FindChild("Rate").GetComponent<UISprite>();
		}

		return baseStatSprites;
	}

	public UISprite[] ExtraStatSprites()
	{
		if (extraStatSprites != null)
			return extraStatSprites;

		extraStatSprites = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			extraStatSprites[i] = CueSpecTransform.GetChild(i).FindChild("ExtraRate").GetComponent<UISprite>();
		}

		return extraStatSprites;
	}

	public UILabel[] BaseStatLabels()
	{
		if (baseStatLabels != null)
			return baseStatLabels;

		baseStatLabels = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			baseStatLabels[i] = CueSpecTransform.GetChild(i).FindChild("RateLabel").GetComponent<UILabel>();
		}

		return baseStatLabels;
	}

	public UILabel[] ExtraStatLabels()
	{
		if (extraStatLabels != null)
			return extraStatLabels;

		extraStatLabels = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			extraStatLabels[i] = CueSpecTransform.GetChild(i).FindChild("ExtraRateLabel").GetComponent<UILabel>();
		}

		return extraStatLabels;
	}
}
