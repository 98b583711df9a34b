/*
 * On NewLevelData, splits the level into digit values for the popup sprites and checks for a title
 * change against the previous level's table row. It then queues the level-up popup.
 */
using UnityEngine;
using LordeTec;

public class LevelupPopupModel 
{
	public int NewLevel;
	
	public int NewLevel1;
	public int NewLevel2;
	public int NewLevel3;
	
	public bool NewShopItems;
	
	public bool GainNewTitle;
	public string NewTitle;
	
	public LevelupPopupModel() 
	{
		NewLevel = 0;
		
		NewLevel1 = 0;
		NewLevel2 = 0;
		NewLevel3 = -1;
		
		NewShopItems = false;
		
		GainNewTitle = false;
		NewTitle = string.Empty;
		
		ReferenceManager.NewLevelData += GainNewLevel;
	}
	
	private void GainNewLevel(int newLevel)
	{
		NewLevel = newLevel;
		
		// Examples: 7 gives 0 and 7; 42 gives 4 and 2; 135 gives 1, (135 - 100) / 10 = 3, and 5.
		if(NewLevel < 10)
		{
			NewLevel1 = 0;
			NewLevel2 = NewLevel;
		}
		else if(NewLevel < 100)
		{
			NewLevel1 = NewLevel / 10;	
			NewLevel2 = NewLevel - (NewLevel1 * 10);
		}
		else
		{
			NewLevel1 = NewLevel / 100;	
			NewLevel2 = (NewLevel - (NewLevel1 * 100)) / 10;
			NewLevel3 = NewLevel % 10;
		}
		
		// Compares with the row for level minus one, so level 1 is compared with the row for level
		// 0.
		if(TableUtil.lvlTable(NewLevel).lvl_Title != TableUtil.lvlTable(NewLevel - 1).lvl_Title)
		{
			GainNewTitle = true;
			NewTitle = TableUtil.lvlTable(NewLevel).lvl_Title;
		}
		else
		{
			GainNewTitle = false;
		}
		
		NewShopItems = false;
		
		QueueManager.QueueLevelUp();
	}
}
