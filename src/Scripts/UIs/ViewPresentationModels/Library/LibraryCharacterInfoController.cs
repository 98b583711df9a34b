/*
 * Fills the library's character detail panel from a CharacterData and the character tables: names,
 * skills, how the character is obtained, and an optional set-effect text. It keeps one mascot
 * animation object under AnimationHolder and loads a new one only when the shown character
 * changes. It also slides the set and skill tabs between their two tween positions, depending on
 * whether the character has a set effect.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LordeTec;

public class LibraryCharacterInfoController : Controller
{
	public LibraryCharacterInfoController(LibraryCharacterInfoVP vp)
	{
		this.VP = vp;
	}

	public override void Unsubscribe()
	{
	}

	public void UpdateCharacterInfo(CharacterData data)
	{
		this.ChangeCharacterAnimation(data);
		this.VP.CharacterTypeSprite.spriteName = CharacterUtils.CharacterTypeSprite(data);
		this.VP.CharacterType.text = CharacterUtils.CharacterTypeString(data);
		this.VP.CharacterName.text = data.Name;
		this.VP.CharacterOwned.text = GeneralUtils.ItemOwned(CharacterModel.IsOwnedCharacter(data));
		this.VP.CharacterAbility.text = data.ActiveSkill.Name;
		this.VP.CharacterIntro.text = data.Introduction;
		this.VP.ActiveSkillName.text = data.ActiveSkill.Name;
		this.VP.ActiveSkillRate.text = data.ActiveSkill.Info;
		this.VP.ActiveSkillSlider.value = data.ActiveSkill.GaugeValue;
		this.VP.PassiveSkillName.text = data.PassiveSkill.Name;
		this.VP.PassiveSkillRate.text = data.PassiveSkill.Info;
		this.VP.PassiveSkillSlider.value = data.PassiveSkill.GaugeValue;
		int get_Type = TableUtil.CharTable(data.charIndex).Get_Type;
		// Get_Type values above 0 show the acquisition banner. Only 1 to 3 have label text, so
		// other positive values keep the previous text.
		if (get_Type > 0)
		{
			this.VP.CharGetTypeBack.gameObject.SetActive(true);
		}
		else
		{
			this.VP.CharGetTypeBack.gameObject.SetActive(false);
		}
		switch (get_Type)
		{
			case 1:
			{
				this.VP.CharGetTypeLabel.text = Localization.Get("22043000");
				break;
			}
			case 2:
			{
				this.VP.CharGetTypeLabel.text = Localization.Get("22043001");
				break;
			}
			case 3:
			{
				this.VP.CharGetTypeLabel.text = Localization.Get("22043002");
				break;
			}
		}
		BS_CHAR bs_CHAR = TableUtil.CharTable(data.charIndex);
		if (bs_CHAR.Use_Set_Effect)
		{
			BS_SETEFFECT set_EFFECT = TableUtil.SetEffect(bs_CHAR.Set_Effect_Index);
			string text = string.Empty;
			string text2 = set_EFFECT.desc_Num.ToString();
			string arg = TableUtil.cueTable(bs_CHAR.Set_Effect_Cue).cue_Name.ToString();
			switch (set_EFFECT.Effect_type)
			{
				case 1:
				default:
				{
					text = Localization.Get("22010050");
					break;
				}
				case 2:
				{
					text = Localization.Get("22010051");
					break;
				}
			}
			// desc_Num names the localized format string. It is filled with the localized cue
			// name, the effect-type text and Param1 scaled by 100/1000; Param1 250 gives 25.
			this.VP.SetInfo.text = string.Format(Localization.Get(text2), Localization.Get(arg), text, 100 * set_EFFECT.Param1 / 1000);
			// Tweens start only when not already at their end position, so showing another
			// character of the same kind does not replay the slide.
			if (this.VP.Tap_Set.transform.localPosition != this.VP.Tap_Set.to)
			{
				this.VP.Tap_Set.PlayForward();
				this.VP.Tap_Skill.PlayForward();
			}
		}
		else
		{
			this.VP.SetInfo.text = Localization.Get("4400000");
			if (this.VP.Tap_Set.transform.localPosition != this.VP.Tap_Set.from)
			{
				this.VP.Tap_Set.PlayReverse();
				this.VP.Tap_Skill.PlayReverse();
			}
		}
	}

	private void ChangeCharacterAnimation(CharacterData data)
	{
		// Only one mascot is kept. The same character returns at once; any other character first
		// destroys the previous object.
		if (this.cachedCharAnimations.ContainsKey(data.charIndex))
		{
			return;
		}
		this.cachedCharAnimators.Clear();
		foreach (KeyValuePair<int, GameObject> keyValuePair in this.cachedCharAnimations)
		{
			if (keyValuePair.Value != null)
			{
				UnityEngine.Object.Destroy(keyValuePair.Value);
			}
		}
		this.cachedCharAnimations.Clear();
		this.cachedCharAnimations.Add(data.charIndex, AssetObject.CreateGameObject("GUI/UI_MascotAnim/" + TableUtil.CharEvolutionTable(data).Char_Anim + ".prefab"));
		this.cachedCharAnimators.Add(data.charIndex, this.cachedCharAnimations[data.charIndex].transform.GetChild(0).GetComponent<Animator>());
		// Assigning transform.parent keeps world position, so the prefab's own local scale and
		// position are saved here and reapplied after reparenting.
		this.tempScale = this.cachedCharAnimations[data.charIndex].transform.localScale;
		this.tempPos = this.cachedCharAnimations[data.charIndex].transform.localPosition;
		this.cachedCharAnimations[data.charIndex].AddComponent<UIPanel>().depth = 1;
		this.cachedCharAnimations[data.charIndex].transform.parent = this.VP.AnimationHolder;
		// This charIndex alone uses a fixed 0.9 scale and a 70-unit upward offset instead of the
		// prefab's values.
		if (data.charIndex == 3114)
		{
			this.cachedCharAnimations[data.charIndex].transform.localScale = Vector3.one * 0.9f;
			this.cachedCharAnimations[data.charIndex].transform.localPosition = new Vector3(0f, 70f, 0f);
		}
		else
		{
			this.cachedCharAnimations[data.charIndex].transform.localScale = this.tempScale;
			this.cachedCharAnimations[data.charIndex].transform.localPosition = this.tempPos;
		}
		if (this.cachedCharAnimators.ContainsKey(data.charIndex))
		{
			Animator animator = this.cachedCharAnimators[data.charIndex];
			if (animator != null)
			{
				// Turning the Animator off and on again restarts its state on the new object.
				animator.enabled = false;
				animator.enabled = true;
			}
		}
	}

	protected override void InitData()
	{
	}

	protected override void ResetData()
	{
	}

	private LibraryCharacterInfoVP VP;

	private Vector3 tempScale;

	private Vector3 tempPos;

	private Dictionary<int, GameObject> cachedCharAnimations = new Dictionary<int, GameObject>();

	private Dictionary<int, Animator> cachedCharAnimators = new Dictionary<int, Animator>();
}
