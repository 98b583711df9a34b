/*
 * Shows the level-up popup from LevelupPopupModel. InitData draws the level digits as sprites,
 * shows the gold or ruby reward with its amount, toggles the title-change and new-item markers,
 * and plays the level-up sound. HideView advances the after-match queue.
 */
using UnityEngine;
using LordeTec;

public class LevelUpPopupController : PopupController
{
	private LevelUpPopupVP VP;
	private LevelupPopupModel levelupPopup;
	
	public LevelUpPopupController(PopupVP popupVP) : base(popupVP)
	{
		ReferenceManager.OpenLevelUpPopup += ShowView;
		
		VP = (LevelUpPopupVP)popupVP;
		levelupPopup = UIModelManager.LevelUpPopup;
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe();
		ReferenceManager.OpenLevelUpPopup -= ShowView;
		
		if(VP == null) return;
	}
	
	public override void ShowView()
	{
		base.ShowView();
	}
	
	protected override void InitData()
	{
		UpdateData();
	}
	
	private void UpdateData()
	{
		VP.Level1.spriteName = levelupPopup.NewLevel1.ToString();
		VP.Level2.spriteName = levelupPopup.NewLevel2.ToString();
		// Level3 is shown when NewLevel3 is 0 or more. The model starts it at -1 and sets it only
		// for levels of 100 and above.
		if(levelupPopup.NewLevel3 >= 0)
		{
			VP.Level3.spriteName = levelupPopup.NewLevel3.ToString();
			VP.Level3.gameObject.SetActive(true);
		}
		
		if(TableUtil.lvlTable(levelupPopup.NewLevel).lvl_LvLUpRewardType == LordeTec.BS_DATA.ELVL_LVLUP_REWARD_TYPE.ELVL_LVLUP_REWARD_TYPE_GOLD)
			VP.PrizeType.spriteName = "gold";
		else
			VP.PrizeType.spriteName = "rubi";
		
		// Shows the table's reward value; for example, 500 displays "X 500".
		VP.PrizeLabel.text = "X " + TableUtil.lvlTable(levelupPopup.NewLevel).lvl_LvLUpRewardValue;
		
		VP.TitleChange.SetActive(levelupPopup.GainNewTitle);
		VP.UserTitleLabel.text = levelupPopup.NewTitle;
		VP.NewItemsUnlocked.SetActive(levelupPopup.NewShopItems);
		
		JukeBox.Instant.Play(UIDefine.SFX_UserLvlUp, false);
	}
	
	public override void HideView()
	{
		base.HideView();
		
		QueueManager.IterateAfterMatchQueue();
	}
}
