/*
 * Builds the reward popup for a character's skill. SetCharPrefab stores the prefab name, index,
 * grade and level, and Reset uses them to replay the tweens, attach the mascot prefab under a new
 * root and set the grade stars. Reset also works out whether a set-effect bonus applies and fills
 * the reward icon and count. OnEventEffect must come after Reset because it reads the set-effect
 * state Reset leaves, and CharacterDestroy removes the mascot root Reset created.
 */
using UnityEngine;

using LordeTec;

public class InGameLuckyEffect : MonoBehaviour 
{	
	
	[SerializeField]
	public GameObject objReward1 = null;
	[SerializeField]
	public GameObject objGrade1 = null;
	[SerializeField]
	public GameObject[] objArrayGrade1 = null;
	[SerializeField]
	public GameObject objChar = null;
	
	[SerializeField]
	public UISprite spriteIcon = null;
	[SerializeField]
	public UILabel labelCount = null;

    public TweenScale SetInfo;
    public UILabel SetNameLabel;
    public UILabel SetEffectLabel;

	/// <summary>
	/// Stored by SetCharPrefab, then used by Reset to find the character and level-up table rows
	/// and the number of grade stars.
	/// </summary>
	private int charIndex;
	private int charGrade;
	private int charLevel;
    /// <summary>
    /// Decided in Reset and read by OnEventEffect to show or hide the set-effect panel.
    /// </summary>
    private bool b_SetEffect = false;

    private string setName = string.Empty;
    private string setEffect = string.Empty;
	
	/// <summary>
	/// Prefab name used until SetCharPrefab gives another.
	/// </summary>
	private string charPrefabName = "BunnyChar";
	private GameObject objCharRoot;
	//↑ Character
	private Animator charAni;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    /// <summary>
    /// Without a set effect the panel is forced to zero scale, so it stays hidden even if a tween
    /// was pending.
    /// </summary>
    public void OnEventEffect()
    {
        MonoSingleton<JukeBox>.Instant.Play("POOL_CUE_REWARD");

        if (b_SetEffect)
        {
            SetNameLabel.text = setName;
            SetEffectLabel.text = setEffect;
            SetInfo.PlayForward();
        }
        else
        {
            SetInfo.enabled = false;
            SetInfo.transform.localScale = Vector3.zero;
        }
    }
	
	/// <summary>
	/// Only stores the values, which take effect at the next Reset.
	/// </summary>
	public void SetCharPrefab(string charPrefabName, int charIndex, int charGrade, int charLevel)
	{
		this.charPrefabName = charPrefabName;
		this.charIndex = charIndex;
		this.charGrade = charGrade;
		this.charLevel = charLevel;
	}

	/// <summary>
	/// If the prefab fails to load, Reset stops before the character, stars and count. If no
	/// level-up row exists, the stars are set but the icon and count labels keep their old values.
	/// </summary>
	public void Reset()
	{
		TweenAlpha[] tweenAlphRewardL1 = objReward1.GetComponents<TweenAlpha>();
		TweenPosition[] tweenPosRewardL1 = objReward1.GetComponents<TweenPosition>();
		TweenScale[] tweenScaleRewardL1 = objReward1.GetComponents<TweenScale>();
		
		foreach(TweenAlpha t in tweenAlphRewardL1)
		{
			t.enabled = true;
			t.ResetToBeginning();
		}
		
		foreach(TweenPosition t in tweenPosRewardL1)
		{
			t.enabled = true;
			t.ResetToBeginning();
		}
		
		foreach(TweenScale t in tweenScaleRewardL1)
		{
			t.enabled = true;
			t.ResetToBeginning();
		}

        // The set-effect panel starts hidden at zero scale, and OnEventEffect later plays its
        // tween forward.
        SetInfo.enabled = false;
        SetInfo.transform.localScale = Vector3.zero;

		
		tweenPosRewardL1 = objGrade1.GetComponents<TweenPosition>();
		tweenScaleRewardL1 = objGrade1.GetComponents<TweenScale>();
		
		foreach(TweenPosition t in tweenPosRewardL1)
		{
			t.enabled = true;
			t.ResetToBeginning();
		}



		string path = "GUI/UI_MascotAnim/" + charPrefabName + ".prefab";
		
		GameObject newGameObject = AssetObject.CreateGameObject(path);
		if (newGameObject == null){
			return;
		}
		
		// Each call makes a new empty root under objChar, and positioning that root sets the
		// character's offset. objCharRoot keeps only the latest root, which is the one
		// CharacterDestroy removes.
		objCharRoot = new GameObject();
		
		//offset control
		objCharRoot.transform.parent = objChar.transform;
		newGameObject.transform.parent = objCharRoot.transform;
		
		objCharRoot.transform.localPosition = Vector3.zero;
		objCharRoot.transform.localScale = Vector3.one;
		
		
		Transform newCharTr = newGameObject.transform;
		if(newCharTr != null)
		{
			// The Animator is looked up on the direct child named "player", and without it the
			// character shows with no reward trigger.
			Transform newCharPlayerTr = newCharTr.FindChild("player");
			
			if(newCharPlayerTr != null)
			{
				charAni = newCharPlayerTr.GetComponent<Animator>();
				
				charAni.Stop();
				charAni.SetTrigger("reward_trigger");
			}
		}

		CharacterUtils.CharGradeStarSetting(objGrade1.transform, charGrade);
        
		BS_CHAR_LVLUP bsCharLevelUpInfo = TableUtil.CharLevelUPTableByLevel(charIndex, charLevel);
		if (bsCharLevelUpInfo == null){
			return;
		}

        int width = 100;
        int height = 100;
		int count = 0;

        //skill info
        var skillData = TableUtil.CharSkillTable(bsCharLevelUpInfo.Skill_Index);

        BS_SETEFFECT setEffect = null;
        var currPlayer = MatchHelper.GetCurrTurnPlayer();
        CueInfo element = null;
        // The current turn player's cue is used: slot 0 reads Player1Cue when observing and MyCue
        // otherwise, and other slots read Player2Cue or OpponentCue.
        if (currPlayer.arrayIndex == 0)
        {
            element = MonoSingleton<NetData>.Instant.isMyObserver() ? CueModel.Player1Cue : CueModel.MyCue;
        }
        else
        {
            element = MonoSingleton<NetData>.Instant.isMyObserver() ? CueModel.Player2Cue : CueModel.OpponentCue;
        }
        var charTable = TableUtil.CharTable(charIndex);
        // The bonus comes from the character's own set effect when that cue is equipped. Replays
        // never show it. Otherwise a LEGEND or higher cue lends its set effect only when its
        // effect type matches the skill's reward type.
        b_SetEffect = charTable.Use_Set_Effect && element != null && charTable.Set_Effect_Cue == element.ThisCueData.Index;
        if (MatchHelper.isVideoOrGameReplay())
        {
            b_SetEffect = false;
        }
        else if (b_SetEffect)
        {
            setEffect = TableUtil.SetEffect(charTable.Set_Effect_Index);
        }
        else if (element != null && element.Rareness >= RARENESS.LEGEND)
        {
            setEffect = TableUtil.SetEffect(TableUtil.cueTable(element.ThisCueData.CueIndex).Set_Effect);
            // Skills missing from this switch, such as stroke, keep b_SetEffect false on this
            // path.
            switch (skillData.index)
            {
                case (int)CHAR_SKILL_TYPE.CHAR_SKILL_GOLD:
                    b_SetEffect = setEffect.Effect_type == (int)Set_Effect_Type.Effect_Type_Gold;
                    break;
                case (int)CHAR_SKILL_TYPE.CHAR_SKILL_SILVER_TROPHY:
                    b_SetEffect = setEffect.Effect_type == (int)Set_Effect_Type.Effect_Type_SilverTrophy;
                    break;
                case (int)CHAR_SKILL_TYPE.CHAR_SKILL_DIAMOND:
                    b_SetEffect = setEffect.Effect_type == (int)Set_Effect_Type.Effect_Type_Rubi;
                    break;
                case (int)CHAR_SKILL_TYPE.CHAR_SKILL_CRYSTAL:
                    b_SetEffect = setEffect.Effect_type == (int)Set_Effect_Type.Effect_Type_Crystal;
                    break;
                case (int)CHAR_SKILL_TYPE.CHAR_SKILL_CLUBPOINT:
                    b_SetEffect = setEffect.Effect_type == (int)Set_Effect_Type.Effect_Type_Clubpoint;
                    break;
            }
        }

        if (b_SetEffect && setEffect != null)
        {
            setName = Localization.Get(setEffect.set_Name.ToString());
            // The local setEffect hides the string field, so the field is written through this.
            // With Param1 200 the value passed is 200 * 100 / 1000 = 20.
            this.setEffect = string.Format(Localization.Get("4400100"), setEffect.Param1 * 100 / 1000);
        }
        else
        {
            SetInfo.enabled = false;
            SetInfo.transform.localScale = Vector3.zero;
        }

		switch (skillData.index)
		{
			case (int)CHAR_SKILL_TYPE.CHAR_SKILL_GOLD:
				spriteIcon.spriteName = "gold";
                spriteIcon.width = width;
                spriteIcon.height = height;
				// Gold scales the match entry fee by Active_Value per thousand and truncates: a
				// fee of 1000 with Active_Value 150 gives 150.
				count = (int)((float)MonoSingleton<NetData>.Instant.MatchEntryFee * (float)bsCharLevelUpInfo.Active_Value / 1000f);
                if (b_SetEffect && setEffect != null)
                {
                    // The bonus adds Param1 per thousand of the count: 500 with Param1 200 becomes
                    // 500 + 100000 / 1000 = 600.
                    count = count + count * setEffect.Param1 / 1000;
                }
                labelCount.text = count.ToString();
				break;
			case (int)CHAR_SKILL_TYPE.CHAR_SKILL_SILVER_TROPHY:
				spriteIcon.spriteName = "silverTrophy";
                spriteIcon.width = width;
                spriteIcon.height = height;
				count = bsCharLevelUpInfo.Active_Value;
                if (b_SetEffect && setEffect != null)
                {
                    count = count + count * setEffect.Param1 / 1000;
                }
                labelCount.text = count.ToString();
				break;
			case (int)CHAR_SKILL_TYPE.CHAR_SKILL_DIAMOND:
				spriteIcon.spriteName = "rubi";
                spriteIcon.width = width;
                spriteIcon.height = height;
				count = bsCharLevelUpInfo.Active_Value;
                if (b_SetEffect && setEffect != null)
                {
                    count = count + count * setEffect.Param1 / 1000;
                }
                labelCount.text = count.ToString();
				break;
			case (int)CHAR_SKILL_TYPE.CHAR_SKILL_CLUBPOINT:
				spriteIcon.spriteName = "clubpoint";
                spriteIcon.width = width;
                spriteIcon.height = height;
				count = bsCharLevelUpInfo.Active_Value;
                if (b_SetEffect && setEffect != null)
                {
                    count = count + count * setEffect.Param1 / 1000;
                }
                labelCount.text = count.ToString();
				break;
			case (int)CHAR_SKILL_TYPE.CHAR_SKILL_CRYSTAL:
				spriteIcon.spriteName = "crystal";
                spriteIcon.width = width;
                spriteIcon.height = height;
				count = bsCharLevelUpInfo.Active_Value;
                if (b_SetEffect && setEffect != null)
                {
                    count = count + count * setEffect.Param1 / 1000;
                }
                labelCount.text = count.ToString();
				break;
			// The stroke icon uses its own 150 by 60 size, and the count goes into a format string
			// instead of plain digits.
			case (int)CHAR_SKILL_TYPE.CHAR_SKILL_STROKE:
				spriteIcon.spriteName = "icon_stroke";
                spriteIcon.width = 150;
                spriteIcon.height = 60;
				count = bsCharLevelUpInfo.Active_Value;
                if (b_SetEffect && setEffect != null)
                {
                    count = count + count * setEffect.Param1 / 1000;
                }
                labelCount.text = string.Format(Localization.Get("22010081"), count);
				break;
		}
	}

	public void CharacterDestroy()
	{
		// Destroying the root also removes the mascot instance parented under it.
		Object.Destroy(objCharRoot);
		objCharRoot = null;
	}
}
