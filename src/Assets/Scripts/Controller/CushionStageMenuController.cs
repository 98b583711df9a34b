/*
 * Drives the carom mission stage picker: a paged grid of eight stage cards, a detail panel for the
 * selected stage, and quick-start buttons for plain single-player games. Selection always goes
 * through SelectStage, which clamps the stage number, finds its page and row, and highlights it.
 * It then calls SelectMissionStage, which loads the stage table row and mission file into
 * CurrentStageInfo and CurrentStageData and fills the title, description and reward cards.
 * StartSelectedGame reads those two fields, so a stage must have loaded before a game can start.
 * Page state and reward lists live in the shared CushionStageMenuModel.
 */
using UnityEngine;
using LordeTec;

public class CushionStageMenuController : Controller {

	private CushionStageMenuVP VP;
	private CushionStageMenuModel Data;

	/// <summary>
	/// Lock flags for the quick-start buttons, indexed by the same buttonIndex that
	/// OnClickSinglePlayer uses; InitData mirrors them onto the lock overlays.
	/// </summary>
	private bool[] singlePlayerLocked = new bool[4];

	private LordeTec.BS_MISSIONSTAGE CurrentStageInfo;
	private MissionStageData CurrentStageData;

	public CushionStageMenuController(CushionStageMenuVP vp) {

		// Both global events are detached again in Unsubscribe; the button handlers below stay
		// attached to the view.
		ReferenceManager.MissionStageData += OnRefreshStageList;
		ReferenceManager.TutorialEnterSingleMission += ForceEnterSingleMission;

		VP = vp;
		for(int i = 0; i < VP.StageVPs().Length; i++) {
			VP.StageVPs()[i].StageButton.Clicked += OnClickMissionStage;
		}

		VP._3CushionButton.Clicked += OnClickSinglePlayer;
		VP._3CushionButton_Table_Large.Clicked += OnClickSinglePlayer;
		VP._4BallButton.Clicked += OnClickSinglePlayer;
		VP._8BallButton.Clicked += OnClickSinglePlayer;
		VP.StartMissionButton.Clicked += OnClickStartMissionStage;
		VP.LeftPageButton.Clicked += OnClickMoveLeft;
		VP.RightPageButton.Clicked += OnClickMoveRight;

		Data = UIModelManager.CushionStageMenu;

	}

	public override void Unsubscribe() {

		ReferenceManager.MissionStageData -= OnRefreshStageList;
		ReferenceManager.TutorialEnterSingleMission -= ForceEnterSingleMission;

	}

	public override void ShowView() {
		VP.Show();
		base.ShowView();

		UpdateMissionStages();
		// Selects the sum of the group's last mission stage and last-clear values; SelectStage
		// clamps the result into 1..TotalMissionCount.
		SelectStage(NetData.Instant.GetLastMissionStage(Data.SelectedGroup) + NetData.Instant.GetLastMissionStageClear(Data.SelectedGroup));
	}

	protected override void InitData() {
		Data.SelectedPage = 0;

		for(int i = 0; i < 4; i++) {
			VP.ButtonLocks()[i].SetActive(singlePlayerLocked[i]);
		}
	}

	protected override void ResetData() {

	}

	public override void HideView() {
		base.HideView();
		VP.Hide();
	}

	/// <summary>
	/// Stage numbers are 1-based and pages hold eight stages. For example, stage 11 gives page
	/// (11-1)/8 = 1 and row (11-1)%8 = 2.
	/// </summary>
	private void SelectStage(int stageIndex) {
		if(stageIndex < 1)
			stageIndex = 1;

		if(stageIndex > Data.TotalMissionCount)
			stageIndex = Data.TotalMissionCount;

		int rowStage = (stageIndex - 1) % 8;
		// The highlight is hidden first, so a locked stage leaves nothing highlighted and the
		// detail panel keeps its previous stage.
		VP.SelectedBG.gameObject.SetActive(false);

		if(GeneralUtils.IsSingleMissionLocked(stageIndex))
			return;

		int page = (stageIndex - 1) / 8;
		// The grid is only redrawn when the stage sits on another page; otherwise the current
		// cards are reused.
		if(page != Data.SelectedPage) {
			Data.SelectedPage = page;
			UpdateMissionStages();
		}
		VP.SelectedBG.gameObject.SetActive(true);
		VP.SelectedBG.position = VP.StageVPs()[rowStage].StageButton.transform.position;

		SelectMissionStage(stageIndex);
	}

	/// <summary>
	/// Ignored while the view is hidden. A reset to page 0 and a jump to the stage after the last
	/// one only happen while LastPlayedStage is still -1, which means no stage has been started
	/// since the model was built.
	/// </summary>
	private void OnRefreshStageList(rs_load_mission_stages Protocol) {
		if(!IsActive)
			return;

		UpdateMissionStages();
		if(Data.LastPlayedStage == -1) {
			InitData();
			SelectStage(NetData.Instant.GetLastMissionStage(Data.SelectedGroup) + 1);
		}
	}

	public void UpdateMissionStages() {
		VP.LeftPageButton.gameObject.SetActive(Data.SelectedPage >= 1);
		VP.RightPageButton.gameObject.SetActive(Data.SelectedPage < Data.TotalStageCount);

		// Number of visible cards on the current page. With 20 missions on page 2, 24 > 20 gives
		// 20 - 16 = 4 cards; full pages show 8.
		int activateCount = (Data.SelectedPage + 1) * 8;
		if(activateCount > Data.TotalMissionCount) {
			activateCount = Data.TotalMissionCount - Data.SelectedPage * 8;
		} else {
			activateCount = 8;
		}
		for(int i = 0; i < 8; i++) {
			VP.StageObjects()[i].SetActive(i < activateCount);
			if(VP.StageObjects()[i].activeSelf) {
				// Cards get their row index 0..7, not the stage number.
				VP.StageVPs()[i].Set(i);
			}
		}
	}

	/// <summary>
	/// The lookup always uses the CAROM group, whatever SelectedGroup holds. If the table row or
	/// mission file is missing, the failure is logged and the previous selection stays in place.
	/// </summary>
	private void SelectMissionStage(int stageID) {
		var stageInfo = TableUtil.missionStageTable(CushionStageMenuModel.CAROM, stageID);
		if(stageInfo == null) {
			LogFile.Write(string.Format("UpdateMissionStageInfo: stage {0}:{1} not found", CushionStageMenuModel.CAROM, stageID));
			return;
		}

		MissionStageData stageData = MissionStageData.Create(string.Format("Missions/{0}", stageInfo.missionPath));
		if(stageData == null){
			LogFile.Write(string.Format("UpdateMissionStageInfo: stage file {0} not found", stageInfo.missionPath));
			return;
		}
		stageData._stageid = stageID;

		CurrentStageInfo = stageInfo;
		CurrentStageData = stageData;
		Data.SelectedStage = stageID;

		// Uses the localized title when a localization key is present, and falls back to the raw
		// stage note otherwise.
		VP.MissionTitleLabel.text = stageInfo.stageTitle_Loc.Length > 0 ? Localization.Get(stageInfo.stageTitle_Loc) : stageInfo.stageNote;
		VP.MissionDescLabel.text = stageData._desc;

		// RewardItems
		SetRewardItemCards(stageID);
		for(int i = 0; i < VP.MissionRewardItemCards().Length; i++) {
			VP.MissionRewardItemCards()[i].gameObject.SetActive(i < stageInfo.rewardCount);
		}

		// With five rewards the reward row moves up 83 units; every other count keeps the row at
		// its origin.
		if(stageInfo.rewardCount == 5) {
			VP.MissionRewardTransform.localPosition = new Vector3(0f, 83f, 0f);
		} else {
			VP.MissionRewardTransform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Flattens the stage's four reward lists into consecutive card slots in the order Material,
	/// CuePiece, Money, Cue. Card j is sent to a category by comparing j with the running totals of
	/// the earlier lists, and each entry supplies [0] an index and [1] a parameter. For example,
	/// with 2 materials, 1 piece, 1 money and 1 cue, cards 0-1 are materials, card 2 is piece 0,
	/// card 3 is money 0 and card 4 is cue 0.
	/// </summary>
	private void SetRewardItemCards(int stageID) {
		int j = 0;

		for(int i = 0 ; i < CurrentStageInfo.rewardCount ; i++) {
			if( j >= Data.SingleMissionRewardItems[stageID][0].Count + Data.SingleMissionRewardItems[stageID][1].Count + Data.SingleMissionRewardItems[stageID][2].Count ) {
				int elementIndex = j-(Data.SingleMissionRewardItems[stageID][0].Count + Data.SingleMissionRewardItems[stageID][1].Count+ Data.SingleMissionRewardItems[stageID][2].Count);
				VP.MissionRewardItemCards()[j].SetCue(Data.SingleMissionRewardItems[stageID][3][elementIndex][0], Data.SingleMissionRewardItems[stageID][3][elementIndex][1]);
				j++;
			} else if( j >= Data.SingleMissionRewardItems[stageID][0].Count + Data.SingleMissionRewardItems[stageID][1].Count ) {
				int elementIndex = j - (Data.SingleMissionRewardItems[stageID][0].Count + Data.SingleMissionRewardItems[stageID][1].Count);
				VP.MissionRewardItemCards()[j].SetMoney(Data.SingleMissionRewardItems[stageID][2][elementIndex][0], Data.SingleMissionRewardItems[stageID][2][elementIndex][1]);
				j++;
			} else if( j >= Data.SingleMissionRewardItems[stageID][0].Count ) {
				int elementIndex = j-Data.SingleMissionRewardItems[stageID][0].Count;
				VP.MissionRewardItemCards()[j].SetCuePiece(Data.SingleMissionRewardItems[stageID][1][elementIndex][0], Data.SingleMissionRewardItems[stageID][1][elementIndex][1]);
				j++;
			} else if( j < Data.SingleMissionRewardItems[stageID][0].Count ) {
				int elementIndex =j;
				VP.MissionRewardItemCards()[j].SetMaterial(Data.SingleMissionRewardItems[stageID][0][elementIndex][0], Data.SingleMissionRewardItems[stageID][0][elementIndex][1]);
				j++;
			}
		}
	}

	private void StartSelectedGame() {
		// Does nothing until SelectMissionStage has loaded a stage.
		if (CurrentStageInfo != null && CurrentStageData != null) {
			PopupManager.Instant.AddLoadingScreen(false);

			// Setting LastPlayedStage away from -1 stops OnRefreshStageList from resetting the
			// selection after later refreshes.
			Data.LastPlayedStage = Data.SelectedStage;

			GlobalGameData.Instant.CurrentRoomIndex = 2301;
			GlobalGameData.Instant.matchType = MatchType.MissionStage;
			GlobalGameData.Instant.gameMode = CurrentStageData._gamemode;
			GlobalGameData.Instant.missionStageInfo = CurrentStageInfo;

			// Stage ids are padded to two digits, so stage 7 is reported as "Stage_07".
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), string.Format("Stage_{0}",CurrentStageData._stageid.ToString("D2")));
			FirebaseManager.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), string.Format("Stage_{0}",CurrentStageData._stageid.ToString("D2")));

			GeneralUtils.GameStart(false, false);
		}
	}

	/// <summary>
	/// Skips SelectStage, so there is no lock check, no page change and no highlight; the given
	/// stage loads and starts straight away.
	/// </summary>
	private void ForceEnterSingleMission(int stageIndex) {
		UpdateMissionStages();
		SelectMissionStage(stageIndex);
		StartSelectedGame();
	}

	private void OnClickMissionStage() {
		// The clicked card's button ID is taken as the stage number.
		int stageIndex = (int)UIButtonX.current.ID;
		if(GeneralUtils.IsSingleMissionLocked(stageIndex))
			return;

		SelectStage(stageIndex);
	}

	private void OnClickStartMissionStage() {
		StartSelectedGame();
	}

	private void OnClickSinglePlayer() {
		int buttonIndex;
		// Game indexes by buttonIndex: 0 three-cushion, 1 four-ball, 2 eight-ball, 3 large-table
		// three-cushion.
		int[] gameIndex = {2301, 2302, 1301, 2303};

		if (UIButton.current == VP._3CushionButton) {
			buttonIndex = 0;
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_3ball");
			FirebaseManager.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_3ball");
		}
		else if (UIButton.current == VP._3CushionButton_Table_Large) {
			buttonIndex = 3;
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_3ball_Table_Large");
			FirebaseManager.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_3ball");
		}
		else if (UIButton.current == VP._4BallButton) {
			buttonIndex = 1;
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_4ball");
			FirebaseManager.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_4ball");
		}
		else {
			buttonIndex = 2;
			FlurryEvent.SendFlurryEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_8ball");
			FirebaseManager.Instant.Get().SendLogEvent(PLAY.EventName, PLAY.Name.Singlemode_Start.ToString(), "Single_8ball");
		}

		if (singlePlayerLocked[buttonIndex]) {
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000230"));
			return;
		}

		RoomUtils.SetGameInfo(gameIndex[buttonIndex]);
		GeneralUtils.GameStart(false, false);
	}

	/// <summary>
	/// Does no bounds check of its own; UpdateMissionStages hides this button on page 0. The
	/// highlight comes back only if the selected stage is on the new page.
	/// </summary>
	private void OnClickMoveLeft() {
		VP.SelectedBG.gameObject.SetActive(false);
		Data.SelectedPage--;
		UpdateMissionStages();
		if((Data.SelectedStage - 1) / 8 == Data.SelectedPage) {
			SelectStage(Data.SelectedStage);
		}
	}

	/// <summary>
	/// Relies on UpdateMissionStages hiding this button on the last page, which is page
	/// TotalStageCount.
	/// </summary>
	private void OnClickMoveRight() {
		VP.SelectedBG.gameObject.SetActive(false);
		Data.SelectedPage++;
		UpdateMissionStages();
		if((Data.SelectedStage - 1) / 8 == Data.SelectedPage) {
			SelectStage(Data.SelectedStage);
		}
	}
}
