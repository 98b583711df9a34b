/*
 * Binds the single-mission screen's tab bar, its slide tween, and the two child stage views.
 */
using UnityEngine;

public class SingleMissionMenuVP : ComponentMenuVP {

	public GameObject TopCategory;
	public TweenPosition TopCategoryAnimation;

	[Header("View Presentations")]
	public CushionStageMenuVP CushionStageMenuVP;
	public PocketStageMenuVP PocketStageMenuVP;

	[Header("Top Categories")]
	public UIButtonX TopLeftButton;
	public UIButtonX TopRightButton;
	private UIButtonX[] missionCategories = new UIButtonX[2];

	/// <summary>
	/// The array is rebuilt on each call while its first entry is null, and then cached with the
	/// left tab at index 0.
	/// </summary>
	public UIButtonX[] MissionCategories() {
		if (missionCategories[0] != null) return missionCategories;
		return missionCategories = new UIButtonX[] { TopLeftButton, TopRightButton };
	}
}
