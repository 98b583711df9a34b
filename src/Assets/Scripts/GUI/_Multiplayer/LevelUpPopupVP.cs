/*
 * Sprites for up to three level digits, plus the reward icon and amount, the title label, and two
 * marker objects.
 */
using UnityEngine;

public class LevelUpPopupVP : PopupVP
{
	#region UILabel/UISprite References
	
	public UISprite Level1;
	public UISprite Level2;
	public UISprite Level3;
	
	public UILabel UserTitleLabel;
	
	public UISprite PrizeType;
	public UILabel PrizeLabel;
	
	public GameObject TitleChange;
	public GameObject NewItemsUnlocked;
	
	#endregion
}
