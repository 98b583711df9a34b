/*
 * Exposes the obtain-items popup's scene references for character cards, upgrade cards,
 * disassembled parts, other rewards and single-mission rewards. Each array accessor collects
 * components from the children of one container transform, by child index, on its first call and
 * then caches the array, so later changes to the hierarchy are not picked up. Each container must
 * have at least as many children as its array size, or GetChild fails.
 */
using UnityEngine;

public class ObtainItemsFullPopupVP : ViewPresentation 
{
	/// <summary>
	/// Slot count for the disassembled part arrays, also used for the other-reward cards.
	/// </summary>
	private const int DisassembledPartsMaxCount = 16;
	/// <summary>
	/// Slot count for the character and upgrade card arrays.
	/// </summary>
	private const int MaxGachaCount = 10;
	public UILabel TitleLabel;
	public UILabel TitleLabel2;

	[Header("Background")]
	public GameObject ItemBG;
	public GameObject CharacterBG;

	[Header("Character Card")]
	public GameObject CharacterCardx1;
	public GameObject CharacterCardx10;
	public GameObject CharacterFree;
	public GameObject CharacterPayed;
	public UIButtonX CharacterFreeAcceptButton;
	public UIButtonX CharacterPayedAcceptButton;
	public UIButtonX CharacterPayedRepurchaseButton;

	[Header("Character Card x1")]
	public Transform CharacterGradeTransform;
	public UIGrid CharacterGradeGrid;

	[Header("Character Card Parts")]
	public CharacterCardGachaVP CharacterX1Animation;
	public Transform CharacterCardPartTransform;
	private CharacterCardGachaVP[] characterAnimations;

	[Header("Upgrade Card")]
	public GameObject UpgradeCardx1;
	public GameObject UpgradeCardx10;
	public GameObject Free;
	public GameObject Payed;
	public UIButtonX FreeAcceptButton;
	public UIButtonX PayedAcceptButton;
	public UIButtonX PayedRepurchaseButton;

	[Header("Upgrade Card Parts")]
	public ItemCardAnimation X1Animation;
	public Transform UpgradeCardPartTransform;	
	private ItemCardAnimation[] partAnimations;

	[Header("Disassemble")]
	public GameObject Disassemble;
	public UIButtonX DisassembleAcceptButton;
	public Transform PartItems;
	private UISprite[] disassembledPartsBGSprites;
	private UISprite[] disassembledPartsSprites;
	private UILabel[] disassembledPartsCountLabels;	
	private UILabel[] disassembledPartsNameLabels;	

	[Header("OtherReward")]
	public GameObject OtherReward;
	public UIButtonX OtherRewardAcceptButton;
	public Transform OtherRewardItemCardsTransform;
	private ItemCardAnimation[] otherRewardPartAnimations;

	[Header("SingleMissionReward")]
	public GameObject SingleMissionReward;
	public UIButtonX SingleMissionRewardAcceptButton;
	public Transform SingleMissionRewardItemCardsTransform;
	private ItemCardAnimation[] singleMissionRewardPartAnimations;

	public CharacterCardGachaVP[] CharacterAnimations()
	{
		if(characterAnimations != null)
		{
			return characterAnimations;
		}
	
		characterAnimations = new CharacterCardGachaVP[MaxGachaCount];
		for(int i = 0; i < MaxGachaCount; ++i)
		{					
			// Child i of CharacterCardPartTransform must carry a CharacterCardGachaVP; otherwise
			// GetComponent returns null and that slot stays null.
			characterAnimations[i] = CharacterCardPartTransform.GetChild(i).GetComponent<CharacterCardGachaVP>();
		}	
		
		return characterAnimations;
	}

	public ItemCardAnimation[] PartAnimations()
	{
		if(partAnimations != null)
		{
			return partAnimations;
		}
	
		partAnimations = new ItemCardAnimation[MaxGachaCount];
		for(int i = 0; i < MaxGachaCount; ++i)
		{					
			// Same layout rule for the upgrade cards: ten children, each holding an
			// ItemCardAnimation.
			partAnimations[i] = UpgradeCardPartTransform.GetChild(i).GetComponent<ItemCardAnimation>();
		}	
		
		return partAnimations;
	}

	public UISprite[] DisassembledPartsBGSprites()
	{
		if(disassembledPartsBGSprites != null)
		{
			return disassembledPartsBGSprites;
		}
	
		disassembledPartsBGSprites = new UISprite[DisassembledPartsMaxCount];
		for(int i = 0; i < DisassembledPartsMaxCount; ++i)
		{					
			// The background sprite is the UISprite on the slot itself, unlike the three accessors
			// below, which read named children of the same slot.
			disassembledPartsBGSprites[i] = PartItems.GetChild(i).GetComponent<UISprite>();
		}	
		
		return disassembledPartsBGSprites;
	}

	public UISprite[] DisassembledPartsSprites()
	{
		if(disassembledPartsSprites != null)
		{
			return disassembledPartsSprites;
		}
	
		disassembledPartsSprites = new UISprite[DisassembledPartsMaxCount];
		for(int i = 0; i < DisassembledPartsMaxCount; ++i)
		{					
			// Each of the 16 PartItems slots needs a child named PartBG; otherwise FindChild
			// returns null and GetComponent on it throws.
			disassembledPartsSprites[i] = PartItems.GetChild(i).FindChild("PartBG").GetComponent<UISprite>();
		}	
		
		return disassembledPartsSprites;
	}

	public UILabel[] DisassembledPartsCountLabels()
	{
		if(disassembledPartsCountLabels != null)
		{
			return disassembledPartsCountLabels;
		}
	
		disassembledPartsCountLabels = new UILabel[DisassembledPartsMaxCount];
		for(int i = 0; i < DisassembledPartsMaxCount; ++i)
		{					
			// Index i here matches index i of the background, sprite and name arrays, since all
			// four read child i of PartItems.
			disassembledPartsCountLabels[i] = PartItems.GetChild(i).FindChild("PartCountLabel").GetComponent<UILabel>();
		}	
		
		return disassembledPartsCountLabels;
	}

	public UILabel[] DisassembledPartsNameLabels()
	{
		if(disassembledPartsNameLabels != null)
		{
			return disassembledPartsNameLabels;
		}
	
		disassembledPartsNameLabels = new UILabel[DisassembledPartsMaxCount];
		for(int i = 0; i < DisassembledPartsMaxCount; ++i)
		{					
			// Same slot rule: each child needs a PartNameLabel child.
			disassembledPartsNameLabels[i] = PartItems.GetChild(i).FindChild("PartNameLabel").GetComponent<UILabel>();
		}	
		
		return disassembledPartsNameLabels;
	}
	
	public ItemCardAnimation[] OtherRewardPartAnimations()
	{
		if(otherRewardPartAnimations != null)
		{
			return otherRewardPartAnimations;
		}
	
		// Sized by the disassembled parts count, so OtherRewardItemCardsTransform needs 16
		// children.
		otherRewardPartAnimations = new ItemCardAnimation[DisassembledPartsMaxCount];
		for(int i = 0; i < DisassembledPartsMaxCount; ++i)
		{					
			otherRewardPartAnimations[i] = OtherRewardItemCardsTransform.GetChild(i).GetComponent<ItemCardAnimation>();
		}	
		
		return otherRewardPartAnimations;
	}

	public ItemCardAnimation[] SingleMissionRewardPartAnimations()
	{
		// Only the first five children of the single-mission reward container are read.
		const int maxItems = 5;

		if(singleMissionRewardPartAnimations != null)
		{
			return singleMissionRewardPartAnimations;
		}

		singleMissionRewardPartAnimations = new ItemCardAnimation[maxItems];
		for(int i = 0; i < maxItems; ++i)
		{					
			singleMissionRewardPartAnimations[i] = SingleMissionRewardItemCardsTransform.GetChild(i).GetComponent<ItemCardAnimation>();
		}	
		
		return singleMissionRewardPartAnimations;
	}
}
