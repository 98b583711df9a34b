/*
 * Shows one reward card (material, cue piece, character, cue or currency) and plays a short pop-in
 * animation, raising AnimationComplete when the scale tween ends. Each Set method first switches
 * to the item layout, then chooses which of the icon sprite, count label and texture are visible
 * and fills the name and background from game tables. It then either calls PlayAnimation directly
 * or passes it as a callback to a ReferenceManager or popup call, so the card only animates when
 * that callback runs. Callers subscribe to AnimationComplete to learn the card has finished its
 * pop-in.
 */
using LordeTec;
using UnityEngine;

/// <summary>
///  - FEATURE : 로비 > 미션 > 모든 와장창 모션
/// </summary>
public class ItemCardAnimation : MonoBehaviour
{
    [Header("Animation")]
    public GameObject Item;
    public GameObject Character;
    public CharacterCardGachaVP CharacterCardVP;

    [Header("Animation")]

	public TweenScale ScaleAnimation;
    
    public GameObject LineFX;
    public Animation LineFXAnimation;

    [Header("Content")]
    public UISprite BGSprite;
    public UISprite PartSprite;
    public UILabel CountLabel;
    public UILabel NameLabel;
    public UITexture CueTexture;


    public delegate void _AnimationComplete();
    /// <summary>
    /// Raised from OnFinish; with no subscribers nothing happens.
    /// </summary>
    public event _AnimationComplete AnimationComplete;

    public void SetMaterial(int index, int amount)
    {
		SetItemType();

        PartSprite.gameObject.SetActive(true);
        CountLabel.gameObject.SetActive(true);
        CueTexture.gameObject.SetActive(false);

   
        // The row is looked up by index; its icon, grade background and localized Material_Name
        // fill the card, and amount 5 gives the count text "x5".
        BS_MATERIAL Data = TableUtil.materialTable(index);

        PartSprite.spriteName = Data.Icon_Name;
        CountLabel.text = "x" + amount;
      
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(Data.Grade);
        NameLabel.text = Localization.Get(Data.Material_Name.ToString()); 

        PlayAnimation();
    }

    public void SetCuePiece(int index, int amount)
    {
		SetItemType();

        PartSprite.gameObject.SetActive(false);
        CountLabel.gameObject.SetActive(true);
        CueTexture.gameObject.SetActive(true);

		// The cue piece comes from the player's own pieces keyed by index, and its image goes into
		// the texture rather than the sprite.
		CuePieceData Data = CueModel.MyCuePiecesIndex[index];

		CountLabel.text = "x" + amount;

      

		BGSprite.spriteName = GeneralUtils.ItemGradeSprite(Data.Grade);
		NameLabel.text = Data.Name;

		CueTexture.mainTexture = Data.Image;

        PlayAnimation();
    }

    public void SetCharacter(int index, int grade)
    {
        SetItemType();
      
        CueTexture.gameObject.SetActive(true);
        PartSprite.gameObject.SetActive(false);
        CountLabel.gameObject.SetActive(false);

        // 캐릭터
        CharacterData Data = CharacterModel.CreateLibraryCharacterData(index, grade);
        BS_CHAR Base = TableUtil.CharTable(index);
        BS_CHAR_EVOLUTION Evolve = TableUtil.CharEvolutionTable(Data);

        // The portrait path is built from the evolution row, so a Portrait_Image of P loads
        // GUI/UI_Table/UI_Char/P.png.
        string name = "GUI/UI_Table/UI_Char/" + Evolve.Portrait_Image + ".png";
        CueTexture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(name) as Texture2D;

        // The localized template receives the grade as its first argument and the localized
        // character name as its second.
        NameLabel.text = string.Format(Localization.Get("12300015"), grade, Localization.Get(Base.Char_Name.ToString()));


		// The animation does not start here; it is handed to ReceivedGachaCharacter as a callback.
		ReferenceManager.ReceivedGachaCharacter(Data, PlayAnimation);
	}

    public void SetCue(int index, int grade)
    {
		SetItemType();
		

		PartSprite.gameObject.SetActive(false);
        CountLabel.gameObject.SetActive(false);
        CueTexture.gameObject.SetActive(true);

        // 큐 텍스쳐

        CueData Data = CueModel.CreateShopCueData(index, grade);

		// The callback is registered before the background, name and texture below are filled.
		ReferenceManager.ReceivedGachaCue(Data, PlayAnimation);
		

        // 큐는 합체기가 없고 아이템 등급에 따라 BG 바꿔 주어야 합니다 
        BGSprite.spriteName = GeneralUtils.ItemGradeSpriteForCues(grade);  //  등급
        NameLabel.text = Data.Name;

        // The profile texture path uses the cue's Index.
        string name = "GUI/UI_Table/UI_CueProfile/" + Data.Index + ".png";
        CueTexture.mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(name) as Texture2D;
    }

    public void SetMoney(int index, int amount)
    {
        SetItemType();
       
        PartSprite.gameObject.SetActive(true);
        CountLabel.gameObject.SetActive(true);
        CueTexture.gameObject.SetActive(false);

        // 머니 타입
        PartSprite.spriteName = GeneralUtils.SingleMissionMoneySprite(index);
        CountLabel.text = "x" + amount;
      
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(3);

        NameLabel.text = GeneralUtils.SingleMissionMoneyName(index);

        // For cash, the amount is stored on the popup model and the cash popup is shown with a
        // message formatted with the last mission stage, and the card animates via that popup's
        // callback; other money types animate at once.
        if (index == 2) // Cash
        {
            UIModelManager.ObtainCashFullPopup.CashAmount = amount;
            ReferenceManager.ShowObtainCashFXPopup(string.Format(Localization.Get("22000348"), MonoSingleton<NetData>.Instant.GetLastMissionStage(1)), PlayAnimation); 
        }
        else
            PlayAnimation();
    }

    public void SetMoneyForGacha(int index, int amount)
    {
        SetItemType();
       
        PartSprite.gameObject.SetActive(true);
        CountLabel.gameObject.SetActive(true);
        CueTexture.gameObject.SetActive(false);

       // 머니타입 번호  1 Gold  2 Cash

        PartSprite.spriteName = GeneralUtils.SingleMissionMoneySprite(index);  // 보상 아이콘
        CountLabel.text = "x" + amount;
        
        BGSprite.spriteName = GeneralUtils.ItemGradeSprite(3); //보상 배경
        NameLabel.text = GeneralUtils.SingleMissionMoneyName(index);  // 보상 이름

        // For index 2 only a debug popup appears and PlayAnimation is not called, so
        // AnimationComplete is not raised for this card.
        if (index == 2) // Diamond
            GeneralUtils.DebugPopup("상점 가챠는 다이아를 안주기로 기획되있습니다");
        else
            PlayAnimation();
    }
    
    private void PlayAnimation()
    {
        MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_RewardItem, false);
        
        gameObject.SetActive(true);
   
        LineFX.SetActive(true);
       

        // Stopping before playing starts the line effect clip from its beginning even when the
        // card is reused.
        LineFXAnimation.Stop();
        LineFXAnimation.Play();

        // Pops the card from 0.6 to full scale in 0.12 seconds, then OnFinish raises
        // AnimationComplete.
        TweenUtils.Set(ScaleAnimation, new Vector3(0.6f, 0.6f, 0.6f), Vector3.one, 0.12f, UITweener.Method.EaseIn);
        ScaleAnimation.SetOnFinished(OnFinish);
    }

    private void OnFinish()
    {
        if (AnimationComplete != null)
            AnimationComplete();
    }

    private void SetCharacterType()
    {
        Character.SetActive(true);
        Item.SetActive(false);
        BGSprite.enabled = false;
    }

    /// <summary>
    /// Every Set method calls this first to show the item layout and its background.
    /// </summary>
    private void SetItemType()
    {
        Item.SetActive(true);
        Character.SetActive(false);
        BGSprite.enabled = true;
    }
}
