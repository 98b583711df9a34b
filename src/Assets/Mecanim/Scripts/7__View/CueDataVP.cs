/*
 * Fills a cue card's shared widgets from an ICueDataType: name, image, rareness and grade sprites,
 * grade marks, four speciality icons, transcend colouring and an attached cue effect. Subclasses
 * fill their own labels and set the protected flags before calling Set, because Set reads those
 * flags and they keep their value on later calls. The effect object is created once, then reused,
 * re-layered or rebuilt as the shown cue changes.
 */
using UnityEngine;
using LordeTec;

public class CueDataVP : MonoBehaviour
{
	[Header("BaseInfo")]
	public UIButtonX  CardButton;
	public UILabel    NameLabel;
	public UISprite   GradeNameSprite;
	public UISprite   GradeBG;
	public UITexture  Image;
	public Transform  Grade;
	public Transform  SpecialitySpritesTransform;

	/// <summary>
	/// Switches read by Set: AddEffect allows the effect, and the other two choose the
	/// upgrade-style background and effect variants.
	/// </summary>
	protected bool AddEffect  			  = true;
	protected bool ShowUpgradeGradeSprite = false;
	protected bool ShowUpgradeCueFX  	  = false;

	private UISprite[]     specialitySprites;
	private GameObject     cueFX;
	/// <summary>
	/// Evolution row the current effect was built from; Set compares against it to decide whether
	/// the effect must be rebuilt.
	/// </summary>
	private BS_CUE_EVOLUTION previousCueTable = null;
	private CueEffectMananger cueEffectMananger  = null;

	/// <summary>
	/// Looks up the first four children of SpecialitySpritesTransform once and caches them, so that
	/// transform needs at least four children holding a UISprite.
	/// </summary>
	private UISprite[] SpecialitySprites()
	{
		if (specialitySprites != null)
			return specialitySprites;

		specialitySprites = new UISprite[4];
		for (int i = 0; i < 4; ++i)
		{
			specialitySprites[i] = SpecialitySpritesTransform.GetChild(i).GetComponent<UISprite>();
		}

		return specialitySprites;
	}

	public virtual void Set(ICueDataType cue)
	{
		NameLabel.text      = cue.Name;
		Image.mainTexture   = cue.Image;

		GradeNameSprite.spriteName = CueUtils.CueRarenessSprite(cue.Rareness);

		// GradeBG is optional; the other widgets used here are not null-checked.
		if (GradeBG != null)
		{
            if (ShowUpgradeGradeSprite)
                GradeBG.spriteName = CueUtils.UpgradeGradeSprite(cue.Grade);
            else
                GradeBG.spriteName = CueUtils.CueGradeSprite(cue.Grade);
		}

        CueUtils.SetCueGrade(Grade, cue.Grade);
		for (int i = 0; i < 4; ++i)
		{
			// A slot whose stat is UNDEFINED is hidden but still gets a sprite name.
			SpecialitySprites()[i].gameObject.SetActive(cue.CueSpecialityType[i] != CueStat.UNDEFINED);
			SpecialitySprites()[i].spriteName = CueUtils.CueSpecialitySprite(cue.CueSpecialityType[i]);
		}

		// Transcend rank overrides the name colour, background and every grade mark set above:
		// rank 1 gives purple and cue_grade_on2, rank 2 or more gives dark red and cue_grade_on3.
		if (cue.TranscendRank > 0)
		{
			if (cue.TranscendRank == 1)
			{
				NameLabel.text = UIDefine.Purple + cue.Name;

				if (GradeBG != null)
				{
					if (ShowUpgradeGradeSprite)
						GradeBG.spriteName = "upgrade_grade_5";
					else
						GradeBG.spriteName = "cue_grade_5";
				}

				for (int i = 0; i < Grade.childCount; ++i)
				{
					Grade.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_on2";
				}
			}
			else if (cue.TranscendRank >= 2)
			{
				NameLabel.text = UIDefine.DarkRed + cue.Name;

				if (GradeBG != null)
				{
					if (ShowUpgradeGradeSprite)
						GradeBG.spriteName = "upgrade_grade_5";
					else
						GradeBG.spriteName = "cue_grade_5";
				}

				for (int i = 0; i < Grade.childCount; ++i)
				{
					Grade.GetChild(i).GetComponent<UISprite>().spriteName = "cue_grade_on3";
				}
			}
		}

		// A zero CueIndex means no effect; otherwise the effect is built on the first call and
		// reused afterwards.
		if (AddEffect && cue.CueIndex != 0)
		{
			if (cueFX == null)
			{
				previousCueTable = TableUtil.EvolutionTable(cue.CueIndex, cue.Grade);

                if (ShowUpgradeCueFX)
                    cueFX = CueUtils.AddCueEffectUpgrade(Image.transform, previousCueTable);
                else
                    cueFX = CueUtils.AddCueEffect(Image.transform, previousCueTable);

				cueEffectMananger = Image.transform.transform.GetComponent<CueEffectMananger>();
			}
			else
			{
				cueFX.SetActive(true);

				// If the evolution row is the same as before, the effect is kept and only its
				// depth refreshed; a different row destroys and rebuilds it.
				if (previousCueTable == TableUtil.EvolutionTable(cue.CueIndex, cue.Grade))
				{
					if (cueEffectMananger == null)
						cueEffectMananger = Image.transform.transform.GetComponent<CueEffectMananger>();
					
					if (cueEffectMananger != null)
						cueEffectMananger.UpdateDepth();
				}
				else
				{
					DestroyImmediate(cueFX);
					previousCueTable = TableUtil.EvolutionTable(cue.CueIndex, cue.Grade);

                    if (ShowUpgradeCueFX)
                        cueFX = CueUtils.AddCueEffectUpgrade(Image.transform, previousCueTable);
                    else
                        cueFX = CueUtils.AddCueEffect(Image.transform, previousCueTable);

					cueEffectMananger = Image.transform.transform.GetComponent<CueEffectMananger>();
				}
			}
		}
		else if (cueFX != null && cue.CueIndex == 0)
		{
			cueFX.SetActive(false);
		}

	}

	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset; it fills only
	/// unassigned references by child name, with Grade found under Lv and CardButton under BG.
	/// </summary>
	void Reset()
	{
		if (!NameLabel)
		{
			NameLabel = this.transform.FindChild("NameLabel").GetComponent<UILabel>();
		}
		if (!GradeNameSprite)
		{
			GradeNameSprite = this.transform.FindChild("GradeNameSprite").GetComponent<UISprite>();
		}
		if (!GradeBG)
		{
			GradeBG = this.transform.FindChild("GradeBG").GetComponent<UISprite>();
		}
		if (!Image)
		{
			Image = this.transform.FindChild("Image").GetComponent<UITexture>();
		}
		if (!Grade)
		{
			Grade = this.transform.FindChild("Lv");
		}
		if (!CardButton)
		{
			CardButton = this.transform.FindChild("BG").GetComponent<UIButtonX>();
		}
		if (!SpecialitySpritesTransform)
			SpecialitySpritesTransform = this.transform.FindChild("SpecialitySprites");
	}
}
