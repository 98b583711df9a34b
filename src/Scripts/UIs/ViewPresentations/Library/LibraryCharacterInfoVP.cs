/*
 * Holds the widget references that LibraryCharacterInfoController writes when a library character
 * is shown, including the holder the mascot animation is parented to.
 */
using UnityEngine;

public class LibraryCharacterInfoVP : ViewPresentation
{
	[Header("CharacterAnimation")]
	public Transform AnimationHolder;

	[Header("Character Info")]
	public UISprite CharacterTypeSprite;

	public UILabel CharacterType;

	public UILabel CharacterName;

	public UILabel CharacterOwned;

	public UILabel SetInfo;

	public UILabel CharacterAbility;

	public UILabel CharacterIntro;

	[Header("Character Skill")]
	public UILabel ActiveSkillName;

	public UILabel ActiveSkillRate;

	public UISlider ActiveSkillSlider;

	public UILabel PassiveSkillName;

	public UILabel PassiveSkillRate;

	public UISlider PassiveSkillSlider;

	[Header("Gharacter GetType")]
	public Transform CharGetTypeBack;

	public UILabel CharGetTypeLabel;

	[Header("Skill Group Tween")]
	public TweenPosition Tap_Set;

	public TweenPosition Tap_Skill;
}
