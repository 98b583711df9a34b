/*
 * Shows one character card. Set stores the CharacterData, fills five sprites through
 * CharacterUtils.SetCharSprite slots 0 to 4, sets the stars, level and remaining skill uses, and
 * toggles the equip, selected and ready badges. ResizeParticleFX then scales the card's particle
 * effects once, shows them only for grade 8, and pins their render queue one above the background
 * and frame so the particles draw over both. The background keeps this up through a per-render
 * handler added in UnityAwake, while the frame uses a one-shot handler. ResizeParticleFX reads
 * CharData and the multiplier that Set stores, so Set must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterCardVP : ViewPresentation
{
	[Header("Sprite")]
	public UISprite CardBG;

	public UISprite CardFrame;

	public UISprite CharacterSprite;

	public UISprite TypeIcon;

	public UISprite CharName;

	[Header("Lable")]
	public UILabel CharLv;

	public UILabel SkillCount;

	[Header("Grade")]
	public Transform Stars;

	[Header("SubObject")]
	public GameObject isEquip;

	public GameObject isSelected;

	public GameObject ReadyToLvup_obj;

	public GameObject ReadyToEvol_obj;

	public GameObject ReadyToTranscend_obj;

	[Header("Button")]
	public UIButtonX Button;

	[Header("FX")]
	public Transform ParticleFX;

	public Transform ParticleCardBG;

	public Transform ParticleFrameBG;

	public CharacterData CharData;

	private int Grade;

	private float FXScreenRatioMulti;

	protected UIWidget thisWidget1;

	protected Transform particleTransform1;

	protected UIWidget thisWidget2;

	protected Transform particleTransform2;

	protected bool firstRun = true;

	/// <summary>
	/// int.MinValue matches no real queue, so the next background render after startup, or after
	/// ResizeParticleFX resets this field, always reapplies particle depth.
	/// </summary>
	private int saveCardBGRenderQue = int.MinValue;

	protected override void UnityAwake()
	{
		if (isSelected != null)
		{
			isSelected.SetActive(value: false);
		}
		if (ReadyToLvup_obj != null)
		{
			ReadyToLvup_obj.SetActive(value: false);
		}
		if (ReadyToEvol_obj != null)
		{
			ReadyToEvol_obj.SetActive(value: false);
		}
		if (ReadyToTranscend_obj != null)
		{
			ReadyToTranscend_obj.SetActive(value: false);
		}
		if (CardBG != null)
		{
			// Subscribed once here. The handler runs on every background render but only does work
			// when the queue changes.
			CardBG.mOnRender += UpdateDepth1_RealTime;
		}
		base.UnityAwake();
	}

	public virtual void SetCharacter(int index, int grade)
	{
		CharData = CharacterModel.CreateLibraryCharacterData(index, grade);
		Set(CharData);
	}

	public virtual void Set(CharacterData data)
	{
		CharData = data;
		CharacterUtils.SetCharGrade(Stars, CharData.charGrade);
		CharacterSprite.spriteName = CharacterUtils.SetCharSprite(CharData, 0);
		TypeIcon.spriteName = CharacterUtils.SetCharSprite(CharData, 1);
		CharName.spriteName = CharacterUtils.SetCharSprite(CharData, 2);
		CardBG.spriteName = CharacterUtils.SetCharSprite(CharData, 3);
		CardFrame.spriteName = CharacterUtils.SetCharSprite(CharData, 4);
		SetCharLevel(CharData.charLevel);
		SetCharSkillUseCount(CharData);
		// The evolution and transcendence checks run after EquipCard and may hide the equip badge
		// it just showed.
		if (isEquip != null)
		{
			EquipCard(data);
		}
		if (isSelected != null)
		{
			SelectCard(data);
		}
		if (ReadyToEvol_obj != null)
		{
			ReadyToEvol(data);
		}
		if (ReadyToTranscend_obj != null)
		{
			ReadyToTranscend(data);
		}
		FXScreenRatioMulti = UIDefine.FXScreenRatioMultiplier;
	}

	public void SetCharLevel(int level)
	{
		CharLv.text = level.ToString();
	}

	public void SetCharSkillUseCount(CharacterData data)
	{
		if (data == null)
		{
			return;
		}
		// The label shows remaining and maximum uses: a maximum of 5 with 2 used formats 3 and 5
		// into the localized text.
		int maxCharSkillCount = MonoSingleton<LordeTec.NetData>.Instant.GetMaxCharSkillCount(data);
		if (MonoSingleton<LordeTec.NetData>.Verify())
		{
			if (SkillCount != null)
			{
				SkillCount.gameObject.SetActive(value: true);
				SkillCount.text = string.Format(Localization.Get("22010077"), maxCharSkillCount - MonoSingleton<LordeTec.NetData>.Instant.GetCharSkillUseCount(data), maxCharSkillCount);
			}
		}
		else if (SkillCount != null)
		{
			SkillCount.gameObject.SetActive(value: false);
		}
	}

	public void EquipCard(CharacterData data)
	{
		if (data.isEquip)
		{
			isEquip.SetActive(value: true);
		}
		else
		{
			isEquip.SetActive(value: false);
		}
	}

	public void NewCard(CharacterData data)
	{
	}

	public void SelectCard(CharacterData data)
	{
		if (data.isMaterialStatus)
		{
			isSelected.SetActive(value: true);
		}
		else
		{
			isSelected.SetActive(value: false);
		}
	}

	public void ReadyToLvUp(CharacterData data)
	{
		if (data.charExp >= CharacterUtils.GetNextLvlExp(data))
		{
			ReadyToLvup_obj.SetActive(value: true);
		}
		else
		{
			ReadyToLvup_obj.SetActive(value: false);
		}
	}

	public void ReadyToEvol(CharacterData data)
	{
		// Grades below 6 at max level may evolve, so grade 5 at MaxLvl shows the badge unless the
		// card is picked as material. Grade 6 goes to transcendence instead, and higher grades get
		// neither badge.
		if (data.charGrade < 6 && data.charLevel == data.MaxLvl)
		{
			isEquip.SetActive(value: false);
			ReadyToEvol_obj.SetActive((!data.isMaterialStatus) ? true : false);
		}
		else
		{
			ReadyToEvol_obj.SetActive(value: false);
		}
	}

	public void ReadyToTranscend(CharacterData data)
	{
		// Transcendence needs a grade of exactly 6 at MaxLvl, and it hides the equip badge just as
		// evolution does.
		if (data.charGrade == 6 && data.charLevel == data.MaxLvl)
		{
			isEquip.SetActive(value: false);
			ReadyToTranscend_obj.SetActive((!data.isMaterialStatus) ? true : false);
		}
		else
		{
			ReadyToTranscend_obj.SetActive(value: false);
		}
	}

	/// <summary>
	/// Sets each badge that exists directly from the flags, bypassing the data-based checks;
	/// missing badge objects are skipped.
	/// </summary>
	public void CustomModifyMetaData(bool equip, bool materialSelect, bool newCard, bool levelup, bool evol, bool transcend = false)
	{
		if (isEquip != null)
		{
			isEquip.SetActive(equip);
		}
		if (isSelected != null)
		{
			isSelected.SetActive(materialSelect);
		}
		if (ReadyToLvup_obj != null)
		{
			ReadyToLvup_obj.SetActive(levelup);
		}
		if (ReadyToEvol_obj != null)
		{
			ReadyToEvol_obj.SetActive(evol);
		}
		if (ReadyToTranscend_obj != null)
		{
			ReadyToTranscend_obj.SetActive(transcend);
		}
	}

	protected void DisableMetaData()
	{
		if (isEquip != null)
		{
			isEquip.SetActive(value: false);
		}
		if (isSelected != null)
		{
			isSelected.SetActive(value: false);
		}
		if (ReadyToLvup_obj != null)
		{
			ReadyToLvup_obj.SetActive(value: false);
		}
		if (ReadyToEvol_obj != null)
		{
			ReadyToEvol_obj.SetActive(value: false);
		}
		if (ReadyToTranscend_obj != null)
		{
			ReadyToTranscend_obj.SetActive(value: false);
		}
	}

	/// <summary>
	/// Scales the current start size, and the start speed when it is nonzero, by resizeScale times
	/// 0.275, so repeated calls compound. ResizeParticleFX then scales once more on its first run:
	/// resizeScale 2 with multiplier 1 applies 0.55 twice, about 0.30 of the original.
	/// </summary>
	public void SetResizeParticleScale(float resizeScale)
	{
		ParticleSystem[] componentsInChildren = ParticleFX.transform.GetComponentsInChildren<ParticleSystem>(includeInactive: true);
		foreach (ParticleSystem particleSystem in componentsInChildren)
		{
			particleSystem.startSize = particleSystem.startSize * resizeScale * 0.275f;
			if (particleSystem.startSpeed != 0f)
			{
				particleSystem.startSpeed = particleSystem.startSpeed * resizeScale * 0.275f;
			}
		}
		ResizeParticleFX(resizeScale);
	}

	public virtual void ResizeParticleFX(float resizeScale)
	{
		// firstRun limits the size and speed scaling to one pass per card instance.
		if (firstRun)
		{
			ParticleSystem[] componentsInChildren = ParticleFX.transform.GetComponentsInChildren<ParticleSystem>(includeInactive: true);
			foreach (ParticleSystem particleSystem in componentsInChildren)
			{
				particleSystem.startSize = particleSystem.startSize * resizeScale * 0.275f * FXScreenRatioMulti;
				if (particleSystem.startSpeed != 0f)
				{
					particleSystem.startSpeed = particleSystem.startSpeed * resizeScale * 0.275f * FXScreenRatioMulti;
				}
			}
			firstRun = false;
		}
		ParticleFX.gameObject.SetActive(CharData.charGrade == 8);
		// Resetting the saved queue forces the real-time handler to reapply on the next background
		// render. Passing eventRegist false avoids a second background handler beside the one
		// added in UnityAwake.
		saveCardBGRenderQue = int.MinValue;
		SetParticleDepth1(CardBG, ParticleCardBG, eventRegist: false);
		SetParticleDepth2(CardFrame, ParticleFrameBG);
	}

	public void DisableParticleFX()
	{
		ParticleFX.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Set overwrites the multiplier, so this only takes effect when called after Set and before
	/// the first ResizeParticleFX.
	/// </summary>
	protected void DisableFXScreenRatioMulti()
	{
		FXScreenRatioMulti = 1f;
	}

	protected void SetParticleDepth1(UIWidget widget, Transform particlesTransform)
	{
		SetParticleDepth1(widget, particlesTransform, eventRegist: true);
	}

	protected void SetParticleDepth1(UIWidget widget, Transform particlesTransform, bool eventRegist)
	{
		thisWidget1 = widget;
		particleTransform1 = particlesTransform;
		if (eventRegist)
		{
			thisWidget1.onRender += UpdateDepth1;
		}
	}

	public void UpdateDepth1_RealTime(Material mat)
	{
		// Does nothing until SetParticleDepth1 has supplied a particle transform, and the saved
		// queue is only updated once it has one.
		if (saveCardBGRenderQue != mat.renderQueue && particleTransform1 != null)
		{
			saveCardBGRenderQue = mat.renderQueue;
			int renderQueue = mat.renderQueue + 1;
			List<Renderer> renderers = new List<Renderer>();
			GlobalUtility.FindAllRendererTransform(particleTransform1, renderers);
			foreach (Renderer renderer in renderers)
			{
				if (renderer.material != null)
				{
					renderer.material.renderQueue = renderQueue;
				}
			}
		}
	}

	protected void UpdateDepth1(Material mat)
	{
		// A widget drawn at queue 3000 puts every particle material at 3001. The handler removes
		// itself after one pass, so later queue changes are not followed.
		int renderQueue = mat.renderQueue + 1;
		List<Renderer> renderers = new List<Renderer>();
		GlobalUtility.FindAllRendererTransform(particleTransform1, renderers);
		foreach (Renderer renderer in renderers)
		{
			if (renderer.material != null)
			{
				renderer.material.renderQueue = renderQueue;
			}
		}
		thisWidget1.onRender -= UpdateDepth1;
	}

	protected void SetParticleDepth2(UIWidget widget, Transform particlesTransform)
	{
		thisWidget2 = widget;
		particleTransform2 = particlesTransform;
		thisWidget2.onRender += UpdateDepth2;
	}

	protected void UpdateDepth2(Material mat)
	{
		// The same one-pass update as UpdateDepth1, applied to the frame widget and its particles.
		int renderQueue = mat.renderQueue + 1;
		List<Renderer> renderers = new List<Renderer>();
		GlobalUtility.FindAllRendererTransform(particleTransform2, renderers);
		foreach (Renderer renderer in renderers)
		{
			if (renderer.material != null)
			{
				renderer.material.renderQueue = renderQueue;
			}
		}
		thisWidget2.onRender -= UpdateDepth2;
	}
}
