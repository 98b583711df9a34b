/*
 * View for the event attendance popup. It fills a day grid and a final-reward panel from the
 * attendance model and handles claiming. Show blocks popup input, reads whether the event reward
 * was already received and draws the grid; Hide unblocks input. Claiming, by button or by Escape
 * while unclaimed, closes the popup for the plain event type. For the new-user and returning-user
 * types it sends a register request instead. The register response gathers that day's rewards,
 * requests a check and opens the obtain popup, and the check response redraws the grid and
 * unblocks input.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;
using static AttendanceModel;

public class AccumulateAttendVP : PopupVP {
    [Header("Attendance")]
    public UIGrid AttendanceGrid;
    public UITexture LastRewardTexture;
    public UIGrid LastRewardGrade;
    public UILabel LastRewardName;

    public Transform RewardReciveButton,
                AlreadyRecive;

    [Header("Notice")]
    public UILabel PopupTitle;
    public UILabel Notice_1;
    public UILabel Notice_2;
    public UILabel Notice_3;

    /// <summary>
    /// True when the reward is already claimed. It hides the claim button, shows the
    /// already-received marker and turns off the Escape shortcut.
    /// </summary>
    public bool isRecive = false;

    public AccumulateAttendVP() { }

    public override void Show() {
        base.Show();
        isRecive = UIModelManager.AttendanceDataModel.isReciveEventReward();
        Setting_Attendance();

        // Input stays blocked until Hide or a check-attendance response clears it.
        MonoSingleton<PopupManager>.Instant.InputBlocked = true;
    }

    public override void Hide() {
        base.Hide();

        MonoSingleton<PopupManager>.Instant.InputBlocked = false;
    }

    protected override void UnityUpdate() {
        base.UnityUpdate();

        // While unclaimed, Escape claims instead of being ignored; once claimed, Escape is not
        // handled here.
        if (!isRecive && Input.GetKeyDown(KeyCode.Escape)) {
            OnClick_RewardRecive();
        }
    }

    private void Setting_Attendance() {
        // If the user type matches none of the three cases, the list stays empty. The grid and
        // last-reward panel are then left as they were, and the notice gets an empty reward name.
        List<BS_ATTENDANCE> AttendanceList = new List<BS_ATTENDANCE>();
        var model = UIModelManager.AttendanceDataModel;
        //유저 타입에 따른 출석 데이터 타입 초기화
        string rewardName = string.Empty;

        switch (UIModelManager.AttendanceDataModel.currAttendUserType) {
            //이벤트
            case AttendanceUserType.EVENT:
                PopupTitle.text = Localization.Get("22050015");
                AttendanceList = model.AttendanceEventData[LoginBonusType.EVENT];
                break;
            //신규
            case AttendanceUserType.EVENT_NEW:
                PopupTitle.text = Localization.Get("22050013");
                AttendanceList = model.AttendanceEventData[LoginBonusType.EVENT_NEW];
                break;
            //복귀
            case AttendanceUserType.EVENT_RETURN:
                PopupTitle.text = Localization.Get("22050014");
                AttendanceList = model.AttendanceEventData[LoginBonusType.EVENT_RETURN];
                break;
        }

        for (int i = 0; i < AttendanceList.Count; i++) {
            //최종 상품일 경우
            if (AttendanceList[i].Attendance_Reward_Type == 2) {
                //최종 상품 설정
                var cueData = CueModel.CreateShopCueData((int)AttendanceList[i].Attendance_Reward_index, (int)AttendanceList[i].Attendance_Reward_Param1);
                // The texture is first sized to its native pixels with free aspect. It is then
                // locked to width-based aspect and set to width 350, so its height follows the
                // image's own ratio.
                LastRewardTexture.mainTexture = cueData.Image;
                LastRewardTexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                LastRewardTexture.MakePixelPerfect();
                LastRewardTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                LastRewardTexture.width = 350;
                LastRewardName.text = cueData.Name;

                rewardName = cueData.Name;

                // Shows the grade children up to the cue grade, so grade 3 shows children 0 to 2
                // and hides the rest. Reposition then lays out the visible ones again.
                for (int j = 0; j < LastRewardGrade.transform.childCount; j++) {
                    LastRewardGrade.transform.GetChild(j).gameObject.SetActive(j + 1 <= cueData.Grade);
                }
                LastRewardGrade.Reposition();
            }
            else {
                // Attendance_Day is 1-based, so day 1 fills grid child 0. The grid needs at least
                // as many children as the highest day in the list.
                int index = AttendanceList[i].Attendance_Day - 1;

                AttendanceGrid.GetChild(index).FindChild("RewardType").GetComponent<UISprite>().spriteName = AttendanceList[i].Icon_File;
                AttendanceGrid.GetChild(index).FindChild("RewardDay").GetComponent<UILabel>().text = AttendanceList[i].Attendance_Day.ToString();
                AttendanceGrid.GetChild(index).FindChild("RewardAmount").GetComponent<UILabel>().text = AttendanceList[i].Attendance_Reward_Param1.ToString();

                //신규 유저 체크
                if (UIModelManager.AttendanceDataModel.currAttendUserType == AttendanceUserType.EVENT_NEW) {
                    //현재까지 출석한 횟수
                    int count = UIModelManager.AttendanceDataModel.AttendanceCount(LoginBonusType.EVENT_NEW);
                    //출석한 횟수까지
                    AttendanceGrid.GetChild(index).FindChild("isGetReward").gameObject.SetActive(index + 1 <= count);
                } else if (UIModelManager.AttendanceDataModel.currAttendUserType == AttendanceUserType.EVENT_RETURN) {
                    //현재까지 출석한 횟수
                    int count = UIModelManager.AttendanceDataModel.AttendanceCount(LoginBonusType.EVENT_RETURN);
                    //출석한 횟수까지
                    AttendanceGrid.GetChild(index).FindChild("isGetReward").gameObject.SetActive(index + 1 <= count);
                }
            }
        }

        // The claim button and the already-received marker are always opposite to each other.
        RewardReciveButton.gameObject.SetActive(!isRecive);
        AlreadyRecive.gameObject.SetActive(isRecive);

        // rewardName comes from the last type-2 entry in the list, or stays empty if there is
        // none.
        Notice_1.text = string.Format(Localization.Get("22050017"), rewardName);

    }

    public void OnClick_RewardRecive() {
        // Ignored while the popup is inactive, and this covers the Escape path too.
        if (!IsActive)
            return;

        // The plain event type only closes the newest UI and sends no request.
        if (UIModelManager.AttendanceDataModel.currAttendUserType == AttendanceUserType.EVENT) {
            MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
            return;
        }

        if (UIModelManager.AttendanceDataModel.currAttendUserType == AttendanceUserType.EVENT_NEW) {
            // Type 3 is the new-user request and type 4 the returning-user one; the response
            // handler maps the same numbers back.
            MonoSingleton<NetworkSession>.Instant.On_rq_register_attendance(3);
        }

        if (UIModelManager.AttendanceDataModel.currAttendUserType == AttendanceUserType.EVENT_RETURN) {
            MonoSingleton<NetworkSession>.Instant.On_rq_register_attendance(4);
        }
    }

    #region Network
    public void NET_ON_RS_REGISTER_ATTENDANCE(rs_register_attendance Protocol) {
        // Responses that arrive while the popup is hidden are dropped.
        if (!IsActive)
            return;

        // Any non-zero result hides the popup through the controller and stops.
        switch (Protocol.result) {
            //결과
            case 0:
                break;
            default:
                UIControllerManager.Instant.AccumulateAttendController.HideView();
                return;
        }

        //지급 받게 될 보상 카운트
        int count = Protocol.count;

        List<BS_ATTENDANCE> attandanceData = new List<BS_ATTENDANCE>();
        AttendanceModel model = UIModelManager.AttendanceDataModel;
        // count is matched against Attendance_Day. With count 5, every day-5 entry in the matching
        // list is collected, and there may be more than one.
        switch (Protocol.type) {
            //신규 이벤트
            case 3:
                for (int i = 0; i < model.AttendanceEventData[LoginBonusType.EVENT_NEW].Count; i++) {
                    if (model.AttendanceEventData[LoginBonusType.EVENT_NEW][i].Attendance_Day == count) {
                        attandanceData.Add(model.AttendanceEventData[LoginBonusType.EVENT_NEW][i]);
                    }
                }
                break;
            //복귀 유저 이벤트
            case 4:
                for (int i = 0; i < model.AttendanceEventData[LoginBonusType.EVENT_RETURN].Count; i++) {
                    if (model.AttendanceEventData[LoginBonusType.EVENT_RETURN][i].Attendance_Day == count) {
                        attandanceData.Add(model.AttendanceEventData[LoginBonusType.EVENT_RETURN][i]);
                    }
                }
                break;
        }

        // No matching day, or a type other than 3 or 4, leaves the list empty and the popup
        // unchanged.
        if (attandanceData.Count == 0)
            return;

        //리프레시
        MonoSingleton<NetworkSession>.Instant.On_rq_check_attendance();

        // The obtain popup is opened first and then filled with the collected entries, using the
        // popup type that matches the request type.
        ReferenceManager.ShowEventObtainPopup();

        //획득 팝업 출력
        switch (Protocol.type) {
            //신규
            case 3:
                UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(attandanceData, EventObtainPopupVP.PopupType.EVENT_NEW);
                break;
            //복귀
            case 4:
                UIControllerManager.Instant.EventObtainVP.Setting_ObtainGrid(attandanceData, EventObtainPopupVP.PopupType.EVENT_RETURN);
                break;
            default:
                return;
        }

        // The claimed state is shown right away. isRecive itself is only refreshed when the check
        // response arrives.
        RewardReciveButton.gameObject.SetActive(false);
        AlreadyRecive.gameObject.SetActive(true);
    }

    public void NET_ON_RS_CHECK_ATTENDANCE(rs_check_attendance Protocol) {
        // Runs without the IsActive check. It refreshes isRecive from the model, redraws the grid
        // and lifts the input block set in Show.
        isRecive = UIModelManager.AttendanceDataModel.isReciveEventReward();
        Setting_Attendance();

        MonoSingleton<PopupManager>.Instant.InputBlocked = false;
    }
    #endregion Network
}
