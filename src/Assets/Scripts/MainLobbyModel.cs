/*
 * Holds lobby-wide state that outlives individual views. It covers a review-popup schedule and a
 * one-time seven-day conversion report, both kept in PlayerPrefsX, plus race-event data merged
 * from two server responses and a lazily built content-lock array. RaceModeEventData and
 * RaceModeEventRewardData each set their own received flag and call ReceivedData. That notifies
 * ReferenceManager only when both flags are set, then clears them, so the two responses may arrive
 * in either order. OpenReviewPopup asks CheckDateReviewPopup whether a popup is due, and each
 * popup button writes the next due date back.
 */
using System;
using LordeTec;

public class MainLobbyModel
{
	public LobbyState CurrLobbyState;
	private bool[] contentLockStatus;
	public RaceModeData RaceModeData = new RaceModeData();
	public bool CheckShopAlarmSwitch;
	public bool WaitSaleData;
	private bool isRaceModeEventActive = false;
	public bool RaceAnnouncementQueued = false;
	private bool receivedEventData = false;
	private bool receivedEventRewardData = false;

	/// <summary>
	/// Stores midnight of today plus nextDay days as ticks, so the time of day is dropped. For
	/// example, a call at 23:50 with nextDay 7 makes the popup due at 00:00 seven days later.
	/// </summary>
	private void SaveReviewDate(int nextDay)
	{
		var queueDate = DateTime.Now.Date;
		queueDate = queueDate.AddDays(nextDay);
		PlayerPrefsX.SetLong("SavedReviewPopupDate", queueDate.Ticks);
	}

	/// <summary>
	/// The first call only schedules a due date and returns false. Later calls return true only
	/// while fewer than two accepts have been counted and the stored date has passed. The status
	/// line is written to the log on every call.
	/// </summary>
	private bool CheckDateReviewPopup()
	{
		var firstOpen = PlayerPrefsX.GetBool("SavedReviewPopupFirst", true);
		var currentCount = PlayerPrefsX.GetInt("SavedReviewPopupCount", 0);
		var dueData = new DateTime(PlayerPrefsX.GetLong("SavedReviewPopupDate", 0));
		var result = false;

		if (firstOpen)
		{
			PlayerPrefsX.SetBool("SavedReviewPopupFirst", false);
			var waitDay = PAM.Instant.GetReviewRefreshDay();
			SaveReviewDate(waitDay);
		}
		else
		{
			// The count grows only when the player presses the accept button, so after two accepts
			// this branch never yields true again.
			if (currentCount < 2)
			{
				if (dueData.Ticks < DateTime.Now.Ticks)
				{
					result = true;
				}
			}
		}

		LogFile.Write(string.Format("CheckReview Status : {0}, {1}, {2}, {3}", firstOpen, currentCount, dueData, result));

		return result;
	}

	public void OpenReviewPopup()
	{
		var reviewStatus = PAM.Instant.GetContentsStatus(ConfigContents.ReviewPopup);

		// The date check is the left operand, so it runs even when the content status is not
		// Available. On the very first call it therefore still schedules the first due date.
		if (CheckDateReviewPopup() &&
			reviewStatus == ConfigContentsStatus.Available)
		{
			string marketUrl = ScriptSingleton<PlayerSetting>.Instant.GetMarketUrl();
			// Accept adds one to the count, pushes the next check a fixed 7 days out and opens the
			// store URL. Cancel pushes it by the server-configured refresh day count instead.
			var popupMsgGeneric = MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(() =>
			{
				int count = PlayerPrefsX.GetInt("SavedReviewPopupCount", 0);
				count++;
				PlayerPrefsX.SetInt("SavedReviewPopupCount", count);
				SaveReviewDate(7);
				UnityEngine.Application.OpenURL(marketUrl);
			},
			() =>
			{
				var waitDay = PAM.Instant.GetReviewRefreshDay();
				SaveReviewDate(waitDay);
			}, "게임이 즐거우셨나요?\n\n게임에 만족하시면 리뷰 남겨 주시면 정말 큰 힘이 되요.",
			"좋아요!",
			"다음에 할게요");

			popupMsgGeneric.PopupText.width = 580;

            // Scans every loaded UIAtlas for the one with this name. If none is loaded, atlas
            // stays null and the stars are given a null atlas.
            UIAtlas atlas = null;
            var atlases = UnityEngine.Resources.FindObjectsOfTypeAll(typeof(UIAtlas));
            foreach (var uiatlas in atlases)
            {
                if (uiatlas.name.Equals("UI_Common2"))
                {
                    atlas = (UIAtlas)uiatlas;
                    break;
                }
            }

			//Star Icon Five
			for (int i = 0; i < 5; i++)
			{
				// The x offset 40*(i-2) gives -80, -40, 0, 40 and 80, centring five stars at y
				// 110. Each star uses the text's parent and layer so it draws with the popup.
				var starIcon = new UnityEngine.GameObject("StarSprite_" + i);
				starIcon.transform.parent = popupMsgGeneric.PopupText.transform.parent;
				starIcon.transform.localPosition = new UnityEngine.Vector3(40.0f * (i - 2.0f), 110f);
				starIcon.transform.localScale = UnityEngine.Vector3.one;
				starIcon.layer = popupMsgGeneric.PopupText.gameObject.layer;
				starIcon.AddComponent<UISprite>();
				starIcon.GetComponent<UISprite>().atlas = atlas;
				starIcon.GetComponent<UISprite>().spriteName = "cue_grade_on";
				starIcon.GetComponent<UISprite>().depth = 4;
				starIcon.GetComponent<UISprite>().width = 30;
				starIcon.GetComponent<UISprite>().height = 30;
			}
		}
	}

    /// <summary>
    /// On the first call, when no ticks are stored, this records midnight seven days ahead. Each
    /// later call checks whether that moment has passed; the first time it has, the Checked flag is
    /// set and the conversion report and log event (both with id 4) are sent. Once Checked is true,
    /// neither branch runs again.
    /// </summary>
    public void CheckAdwords7Days()
    {
        if (!PlayerPrefsX.GetBool("CheckAdwords7Days_Checked", false)
            && PlayerPrefsX.GetLong("CheckAdwords7Days_Ticks", 0) == 0)
        {
            var queueDate = DateTime.Now.Date;
            queueDate = queueDate.AddDays(7);
            PlayerPrefsX.SetLong("CheckAdwords7Days_Ticks", queueDate.Ticks);
        }
        else if (!PlayerPrefsX.GetBool("CheckAdwords7Days_Checked", false))
        {
            var dueData = new DateTime(PlayerPrefsX.GetLong("CheckAdwords7Days_Ticks", 0));
            if (DateTime.Now >= dueData)
            {
                PlayerPrefsX.SetBool("CheckAdwords7Days_Checked", true);
                ScriptSingleton<FirebaseManager>.Instant.Get().AdWordsConversionReporter(4);
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(4, "0");
            }
        }
    }

    #region Race Mode
    public bool IsRaceModeEventActive
	{
		get { return isRaceModeEventActive; }
		set { isRaceModeEventActive = value; }
	}
	/// <summary>
	/// The announcement fires only on a change from inactive to active. It is shown at once if the
	/// lobby scene is current, and otherwise RaceAnnouncementQueued is left set for later. Active
	/// is then recomputed from stageIndex, and index 0 of eventIndex, beginTime and endTime is
	/// read, so those lists must be non-empty whenever stageIndex is.
	/// </summary>
	public void RaceModeEventData(rs_stage_event_data Data)
	{
		if (!isRaceModeEventActive && Data.stageIndex.Count > 0)
		{
			if (GeneralUtils.CurrSceneLobby())
			{
				MonoSingleton<PopupManager>.Instant.AddRaceAnnouncementMsg();
				RaceAnnouncementQueued = false;
			}
			else
			{
				RaceAnnouncementQueued = true;
			}
		}
        isRaceModeEventActive = Data.stageIndex.Count > 0;
		if (IsRaceModeEventActive)
		{
			RaceModeData.OriginialStageIndex = Data.stageIndex[0];
			RaceModeData.TargetStageIndex = Data.eventIndex[0];
			RaceModeData.StartTime = Data.beginTime[0];
			RaceModeData.EndTime = Data.endTime[0];
		}

        receivedEventData = true;
        ReceivedData();
	}

	/// <summary>
	/// Only the first entry is used. If the lists are empty the previous reward values remain, but
	/// the received flag is still set so ReceivedData can complete.
	/// </summary>
	public void RaceModeEventRewardData(rs_stage_event_group_data Data)
	{
		if (Data.count.Count > 0)
		{
			RaceModeData.EventCount = string.Format(Localization.Get("22000390"), Data.count[0], Data.maxCount[0]);
			RaceModeData.RewardCurrCount = Data.count[0];
			RaceModeData.RewardMaxCount = Data.maxCount[0];
		}

        receivedEventRewardData = true;
        ReceivedData();
	}
    #endregion
    #region Content Lock
    /// <summary>
    /// Allocated on first call with one slot per ConfigContents name, all false. The same array is
    /// returned afterwards, so every caller shares and mutates one instance.
    /// </summary>
    public bool[] ContentLockStatus()
    {
		if (contentLockStatus != null)
			return contentLockStatus;

        contentLockStatus = new bool[Enum.GetNames(typeof(ConfigContents)).Length];
		return contentLockStatus;
    }
    #endregion

    private void ReceivedData()
    {
        // Waits until both the event and the reward responses have arrived. Clearing both flags
        // afterwards means the next notification needs a fresh pair.
        if (!receivedEventData || !receivedEventRewardData)
        {
            return;
        }

        ReferenceManager.ReceivedRaceEventData();
        receivedEventData = false;
        receivedEventRewardData = false;
    }
}

/// <summary>
/// TargetStageIndex is the event stage that the room-selection screen maps back to
/// OriginialStageIndex for scrolling and player counts.
/// </summary>
public class RaceModeData
{
    public int OriginialStageIndex;
    public int TargetStageIndex;
    public long StartTime;
    public long EndTime;
    public string EventCount;
    public int RewardCurrCount;
    public int RewardMaxCount;
}
