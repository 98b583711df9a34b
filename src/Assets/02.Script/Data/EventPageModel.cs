/*
 * Keeps the event page's data and decides where its alarm indicators appear. The banner list is
 * built from rs_login_event_data, the event schedule from rs_event_list, and a mission list and
 * roulette cost are kept alongside. Three CheckEventPageAlarm overloads share the same tests: a
 * day-number comparison against PlayerPrefs for the event and package pages, unclaimed rewards in
 * the shared AttendanceModel, roulette affordability, and completed but untaken missions. The
 * first overload returns true if any page needs attention, the second answers for one page, and
 * the third sets a Transform's GameObject active or inactive for one page.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

/// <summary>
/// One banner entry built from a single row of rs_login_event_data. mainID and bannerID are derived
/// from the row's position and type in NET_RS_LOGIN_EVENT_DATA.
/// </summary>
public class EventPageData {
    public int mainID;
    public int bannerID;

    public int type;        // 1 : 이벤트, 2 : 패키지, 5 : 리다이렉션, 이벤트, 6 : 스타터 팩
    public string titles;
    public string url;
    public long param1 = 0;
    public long param2 = 0;

    public Textures mainTexture = new Textures();
    public Textures BannerTexture = new Textures();

    public Transform bannerTrans;
}

public sealed class EventPageModel {
    public List<EventPageData> ItemList = new List<EventPageData>();
    private enum ListType : int {
        EVENT = 1,      //!< 이벤트
        PACKAGE = 2,    //!< Package
        REDIRECT_EVENT = 5,
        STARTERPACKAGE = 6,    //!< StarterPackage
    }

    /// <summary>
    /// Starts at 0 until set elsewhere. The per-page roulette check treats 0 or less as no alarm.
    /// </summary>
    public int RouletteCost = 0;

    public rs_mission_list MissionList = new rs_mission_list();
    /// <summary>
    /// These are PlayerPrefs keys read as day numbers, where a day number is the days since the
    /// Unix epoch rounded to the nearest whole day. A stored 0, or a missing key, means the page
    /// shows an alarm.
    /// </summary>
    public const string EventPage_Event = "EventPage_Event";
    public const string EventPage_Package = "EventPage_Package";

    // Key - EventIndex
    private Dictionary<int, EventListData> EventList = new Dictionary<int, EventListData>();

    /// <summary>
    /// Returns the model's own dictionary, so callers that change it change the model's copy.
    /// </summary>
    public Dictionary<int, EventListData> Get_EventList() { return EventList; }

    /// <summary>
    /// Rebuilds the schedule from the reply's parallel eventIndex, beginDate and endDate lists.
    /// When an index repeats, the first occurrence is kept and later ones are only logged.
    /// </summary>
    public void Set_EventList(rs_event_list Data) {
        EventList.Clear();

        for(int i = 0; i < Data.eventIndex.Count; ++i) {
            if(EventList.ContainsKey(Data.eventIndex[i]) == true) {
                LogFile.Write("Set_EventList Alreay key = " + Data.eventIndex[i]);
            }
            else {
                EventListData tempData = new EventListData();
                tempData.beginDate = Data.beginDate[i];
                tempData.endDate = Data.endDate[i];

                EventList.Add(Data.eventIndex[i], tempData);
            }
        }
    }

    public void NET_RS_LOGIN_EVENT_DATA(rs_login_event_data Protocol) {
        // An empty reply leaves the previous ItemList untouched and skips the view refresh.
        if(Protocol.types.Count <= 0) {
            return;
        }

        ItemList.Clear();

        for(int i = 0; i < Protocol.types.Count; i++) {
            EventPageData info = new EventPageData();

            info.type = Protocol.types[i];
            info.titles = Protocol.titles[i];
            info.url = Protocol.msgs[i];
            info.param1 = Protocol.param1[i];
            info.param2 = Protocol.param2[i];

            // IDs come from the row position i. For example, an event at i = 2 gets 1002 for both
            // IDs, and a package or starter pack at i = 2 gets mainID 5002 and bannerID 50002.
            // Rows of other types are dropped, but i still advances, so IDs keep the reply
            // position.
            switch(Protocol.types[i]) {
                case (int)ListType.EVENT:              // Event
                case (int)ListType.REDIRECT_EVENT:     // Redirect Event
                    info.mainID = i + 1000;
                    info.bannerID = i + 1000;

                    ItemList.Add(info);
                    break;
                case (int)ListType.PACKAGE:
                    info.mainID = i + 5000;
                    info.bannerID = i + 50000;

                    ItemList.Add(info);
                    break;
                case (int)ListType.STARTERPACKAGE:
                    info.mainID = i + 5000;
                    info.bannerID = i + 50000;

                    ItemList.Add(info);
                    break;
                default:
                    break;
            }
        }

        // After the rebuild, the event page view redraws from ItemList, but only when the
        // controller manager instance exists.
        if(UIControllerManager.Instant != null) {
            UIControllerManager.Instant.EventPageVP.Setting_EventPage();
        }
    }

    public bool CheckEventPageAlarm() {
        AttendanceModel model = UIModelManager.AttendanceDataModel;

        // Unity's PlayerPrefs.GetInt returns 0 for a missing key, so a page never marked shows the
        // alarm.
        if(PlayerPrefs.GetInt(EventPage_Event) == 0) {
            return true;
        }
        else {
            // Here the key holds a nonzero value, so the default argument is not used. Gap is
            // today's day number minus the stored one; for example, stored 19500 and today 19501
            // give Gap 1 and an alarm. Because TotalDays is rounded, the day number advances
            // around local midday rather than at midnight.
            int temp1 = PlayerPrefs.GetInt(EventPage_Event, (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays));
            int temp2 = (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);

            int Gap = temp2 - temp1;

            if(Gap > 0) {
                return true;
            }
        }

        if(PlayerPrefs.GetInt(EventPage_Package) == 0) {
            return true;
        }
        else {
            int temp1 = PlayerPrefs.GetInt(EventPage_Package, (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays));
            int temp2 = (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);

            int Gap = temp2 - temp1;

            if(Gap > 0) {
                return true;
            }
        }

        // Under ATTEND_EVENT, only the entry typed 202 matters, so day index 0 is passed.
        if(model.currAttendEventType == AttendanceModel.AttedanceEventType.ATTEND_EVENT) {
            if(model.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_EVENT, 0) == false) {
                return true;
            }
        }
        else if(model.currAttendEventType == AttendanceModel.AttedanceEventType.ATTEND_DIVIDE_EVENT) {
            // The number of divide-event table rows bounds the day indices tried. The first index
            // whose reward is not marked received raises the alarm.
            for(int Count = 0; Count < model.AttendanceEventData[AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT].Count; ++Count) {
                if(model.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT, Count) == false) {
                    return true;
                }
            }
        }

        if(!UIModelManager.AttendanceDataModel.isReciveNormalReward()) {
            return true;
        }

        // Compares the profile's SilverTrophy balance with RouletteCost. This overload has no
        // guard for a cost of zero or less.
        if(MonoSingleton<NetData>.Instant.AccountProfile.money.SilverTrophy >= RouletteCost) {
            return true;
        }

        // A mission counts when its progress has reached the table's Mission_Amount and isTaken is
        // 0. Indices with no table entry are skipped.
        if(MissionList.index != null) {
            for(int i = 0; i < MissionList.index.Count; ++i) {
                BS_MISSIONINFO mission = TableUtil.MissionInfo(MissionList.index[i]);

                if(mission == null) {
                    continue;
                }

                if(MissionList.amount[i] >= mission.Mission_Amount && MissionList.isTaken[i] == 0) {
                    return true;
                }
            }
        }

        // Reached only when every test above found nothing to show.
        return false;
    }

    /// <summary>
    /// Answers for a single page using the same tests as the overload above. The attendance-event
    /// page returns false outright under NONE, and the roulette page returns false when
    /// RouletteCost is 0 or less.
    /// </summary>
    public bool CheckEventPageAlarm(EventPageVP.CurrentMainPage Type) {
        AttendanceModel model = UIModelManager.AttendanceDataModel;

        switch(Type) {
            case EventPageVP.CurrentMainPage.EventPage:
                if (PlayerPrefs.GetInt(EventPage_Event) == 0) {
                    return true;
                }
                else {
                    int temp1 = PlayerPrefs.GetInt(EventPage_Event, (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays));
                    int temp2 = (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);

                    int Gap = temp2 - temp1;

                    if (Gap > 0) {
                        return true;
                    }
                }
                return false;

            case EventPageVP.CurrentMainPage.PackagePage:
                if (PlayerPrefs.GetInt(EventPage_Package) == 0) {
                    return true;
                }
                else {
                    int temp1 = PlayerPrefs.GetInt(EventPage_Package, (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays));
                    int temp2 = (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);

                    int Gap = temp2 - temp1;

                    if (Gap > 0) {
                        return true;
                    }
                }
                return false;

            case EventPageVP.CurrentMainPage.AttendanceEventPage:
                if(model.currAttendEventType == AttendanceModel.AttedanceEventType.NONE) {
                    return false;
                }

                if (model.currAttendEventType == AttendanceModel.AttedanceEventType.ATTEND_EVENT) {
                    if (model.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_EVENT, 0) == false) {
                        return true;
                    }
                }
                else if (model.currAttendEventType == AttendanceModel.AttedanceEventType.ATTEND_DIVIDE_EVENT) {
                    for (int Count = 0; Count < model.AttendanceEventData[AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT].Count; ++Count) {
                        if (model.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT, Count) == false) {
                            return true;
                        }
                    }
                }
                return false;

            case EventPageVP.CurrentMainPage.AttendancePage:
                if (!UIModelManager.AttendanceDataModel.isReciveNormalReward()) {
                    return true;
                }
                return false;

            case EventPageVP.CurrentMainPage.RoulettePage:
                if(RouletteCost <= 0) {
                    return false;
                }
                if (MonoSingleton<NetData>.Instant.AccountProfile.money.SilverTrophy >= RouletteCost) {
                    return true;
                }
                return false;

            case EventPageVP.CurrentMainPage.MissionPage:
                // Unlike the all-pages overload, MissionList.index is used without a null check
                // here.
                for (int i = 0; i < MissionList.index.Count; ++i) {
                    BS_MISSIONINFO mission = TableUtil.MissionInfo(MissionList.index[i]);

                    if (mission != null && MissionList.amount[i] >= mission.Mission_Amount && MissionList.isTaken[i] == 0) {
                        return true;
                    }
                }
                return false;

            default:
                return false;
        }
    }

    /// <summary>
    /// Sets target active when the page needs attention and inactive otherwise. Pages in the
    /// default case leave target unchanged.
    /// </summary>
    public void CheckEventPageAlarm(EventPageVP.CurrentMainPage Type, Transform target) {
        AttendanceModel model = UIModelManager.AttendanceDataModel;

        switch (Type) {
            case EventPageVP.CurrentMainPage.EventPage:
                if (PlayerPrefs.GetInt(EventPage_Event) == 0) {
                    target.gameObject.SetActive(true);
                }
                else {
                    int temp1 = PlayerPrefs.GetInt(EventPage_Event, (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays));
                    int temp2 = (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);

                    int Gap = temp2 - temp1;

                    if (Gap > 0) {
                        target.gameObject.SetActive(true);
                    }
                    else {
                        target.gameObject.SetActive(false);
                    }
                }
                break;
            case EventPageVP.CurrentMainPage.PackagePage:
                if (PlayerPrefs.GetInt(EventPage_Package) == 0) {
                    target.gameObject.SetActive(true);
                }
                else {
                    int temp1 = PlayerPrefs.GetInt(EventPage_Package, (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays));
                    int temp2 = (int)System.Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);

                    int Gap = temp2 - temp1;

                    if (Gap > 0) {
                        target.gameObject.SetActive(true);
                    }
                    else {
                        target.gameObject.SetActive(false);
                    }
                }
                break;

            case EventPageVP.CurrentMainPage.AttendanceEventPage:
                // An unclaimed ATTEND_EVENT reward shows the marker and returns early. Otherwise
                // control falls through, isRecive stays false, and the marker is hidden.
                if (model.currAttendEventType == AttendanceModel.AttedanceEventType.ATTEND_EVENT) {
                    if (model.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_EVENT, 0) == false) {
                        target.gameObject.SetActive(true);
                        return;
                    }
                }

                int AttendDay = 0;
                bool isRecive = false;

                if (model.currAttendEventType == AttendanceModel.AttedanceEventType.ATTEND_DIVIDE_EVENT) {
                    // This scan uses the 300 to 399 type range. Entries with count 0 are checked
                    // at day index AttendDay, which is the number of nonzero-count entries seen
                    // before them. For example, counts [1, 1, 0] check day index 2. isRecive
                    // becomes true at the first such unclaimed day.
                    for (int Day = 0; Day < model.sProtocol.type.Count; ++Day) {

                        if (model.sProtocol.type[Day] >= 300 && model.sProtocol.type[Day] <= 399) {
                            if (model.sProtocol.count[Day] == 0) {
                                if (model.isReciveAttendEventReward(AttendanceModel.LoginBonusType.ATTEND_DIVIDE_EVENT, AttendDay) == false) {
                                    isRecive = true;
                                    break;
                                }
                            }
                            else {
                                AttendDay++;
                            }
                        }
                    }
                }

                // Covers NONE as well, which hides the marker.
                target.gameObject.SetActive(isRecive);
                break;

            case EventPageVP.CurrentMainPage.AttendancePage:
                if (!UIModelManager.AttendanceDataModel.isReciveNormalReward()) {
                    target.gameObject.SetActive(true);
                }
                else {
                    target.gameObject.SetActive(false);
                }
                break;

            case EventPageVP.CurrentMainPage.RoulettePage:
                // With RouletteCost at 0, any balance of zero or more shows the marker, because
                // this overload has no cost guard.
                if (MonoSingleton<NetData>.Instant.AccountProfile.money.SilverTrophy >= RouletteCost) {
                    target.gameObject.SetActive(true);
                }
                else {
                    target.gameObject.SetActive(false);
                }
                break;
            case EventPageVP.CurrentMainPage.MissionPage:
                for (int i = 0; i < MissionList.index.Count; ++i) {
                    BS_MISSIONINFO mission = TableUtil.MissionInfo(MissionList.index[i]);

                    if (mission != null && MissionList.amount[i] >= mission.Mission_Amount && MissionList.isTaken[i] == 0) {
                        target.gameObject.SetActive(true);
                        return;
                    }
                }
                // Hidden when no mission is both complete and untaken, including when the list is
                // empty.
                target.gameObject.SetActive(false);
                break;

            default:
                break;
        }
    }
}
