/*
 * Binds the carom stage menu's scene objects. Its accessors fill cached arrays from the children
 * of fixed transforms on first call: five reward cards, eight stage slots and four quick-start
 * lock overlays. Children added or reordered after the first call are not picked up.
 */
using UnityEngine;

public class CushionStageMenuVP : ViewPresentation {

	public Transform SelectedBG;

	[Header("Labels")]
	public UILabel MissionTitleLabel;
	public UILabel MissionDescLabel;

	[Header("Buttons")]
	public UIButtonX StartMissionButton;
	public UIButtonX _3CushionButton;
	public UIButtonX _3CushionButton_Table_Large;
	public UIButtonX _4BallButton;
	public UIButtonX _8BallButton;
	public UIButtonX LeftPageButton;
	public UIButtonX RightPageButton;

	[Header("Rewards")]
	public Transform MissionRewardTransform;
	/// <summary>
	/// Filled lazily by MissionRewardItemCards from the first five children of
	/// MissionRewardTransform.
	/// </summary>
	private SingleMissionItemCardVP[] missionRewardItemCards;

	[Header("Stages")]
	public Transform MissionStageTransform;
	/// <summary>
	/// Stage slots come from the first eight children of MissionStageTransform, in child order; row
	/// i in the controller means child i.
	/// </summary>
	private GameObject[] stageObjects;
	private MissionStageCardVP[] stageCardVPs;

	[Header("SinglePlayerLocks")]
	public Transform SinglePlayerButtonsTransform;
	private GameObject[] buttonLocks;

	public SingleMissionItemCardVP[] MissionRewardItemCards() {
		if(missionRewardItemCards != null)
			return missionRewardItemCards;

		missionRewardItemCards = new SingleMissionItemCardVP[5];
		for(int i = 0; i < 5; i++) {
			missionRewardItemCards[i] = MissionRewardTransform.GetChild(i).GetComponent<SingleMissionItemCardVP>();
		}
		return missionRewardItemCards;
	}

	public GameObject[] StageObjects() {
		if(stageObjects != null)
			return stageObjects;

		stageObjects = new GameObject[8];
		for(int i = 0; i < 8; i++) {
			stageObjects[i] = MissionStageTransform.GetChild(i).gameObject;
		}
		return stageObjects;
	}

	public MissionStageCardVP[] StageVPs() {
		if(stageCardVPs != null)
			return stageCardVPs;

		stageCardVPs = new MissionStageCardVP[8];
		for(int i = 0; i < 8; i++) {
			stageCardVPs[i] = MissionStageTransform.GetChild(i).GetComponent<MissionStageCardVP>();
		}
		return stageCardVPs;
	}

	/// <summary>
	/// Each of the first four children of SinglePlayerButtonsTransform must have a direct child
	/// named "Lock".
	/// </summary>
	public GameObject[] ButtonLocks() {
		if(buttonLocks != null)
			return buttonLocks;

		buttonLocks = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			buttonLocks[i] = SinglePlayerButtonsTransform.GetChild(i).FindChild("Lock").gameObject;
		}

		return buttonLocks;
	}
}
