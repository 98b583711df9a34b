/*
 * Keeps the creation screen's club info panel in step with the shared CreationMenuModel. It fills
 * the panel from the default club data and applies club name changes that ReferenceManager
 * announces while the panel is active.
 */
using LordeTec;
using UnityEngine;

public class CreationInfoController : Controller {

	CreationInfoVP VP;
	CreationMenuModel Data;

	public CreationInfoController(CreationInfoVP vp)
	{
		ReferenceManager.ChangedClubName += ChangedClubName;
		Data = UIModelManager.CreationMenu;
		VP = vp;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.ChangedClubName -= ChangedClubName;
	}

	public override void ShowView()
	{
		VP.Show();
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
		VP.Hide();
	}

	protected override void InitData()
	{
		VP.Set(Data.DefaultClubData);
	}

	private void ChangedClubName(string newClubName)
	{
		if (IsActive == false) { return; }

		// The model is written first because UpdateClubName reads the name back from the ClubData
		// object the panel was given.
		Data.DefaultClubData.Name = newClubName;
		VP.UpdateClubName();
	}

	protected override void ResetData()
	{

	}
}
