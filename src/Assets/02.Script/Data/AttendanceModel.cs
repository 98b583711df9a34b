/*
 * Holds the attendance state from the latest rs_check_attendance reply, plus the reward-table rows
 * that match it. SetAttendanceDataModel stores the reply in sProtocol and rebuilds the day map,
 * bonus list, event map and sorted begin dates. It also sets the current attendance, user and
 * event kinds, and must run before the query methods give useful answers. Those queries scan
 * sProtocol's parallel type, count and received lists by the same index to report day counts and
 * claimed rewards. CountAddAttendance reads through the shared UIModelManager.AttendanceDataModel
 * rather than this instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

// 간단히 출석 보상 정보를 가져와서 저장해두는 클래스.
public sealed class AttendanceModel {
    /// <summary>
    /// These are the type codes carried in the reply's type list. EVEN, EVENT_NEW and EVENT_RETURN
    /// take 2, 3 and 4 by implicit numbering. The divide-event rows span ATTEND_DIVIDE_EVENT
    /// through ATTEND_DIVIDE_EVENT_END, that is 300 to 399.
    /// </summary>
    public enum LoginBonusType
    {
        NONE = -1,
        ODD = 1,
        EVEN,
        EVENT_NEW,
        EVENT_RETURN,
        EVENT = 100,
        ATTEND_EVENT = 200,
        ATTEND_DIVIDE_EVENT = 300,
        ATTEND_DIVIDE_EVENT_END = 399,
    }

    public enum AttendanceType
    {
        NONE = 0,
        ODD = 1,
        EVEN,
    }

    public enum AttendanceUserType
    {
        NONE = 0,
        EVENT_NEW = 1,
        EVENT_RETURN,
        EVENT = 100,
    }

    // BS_ATTENDANCE.Attendance_Reward_Type 값
    public enum AttendanceRewardType
    {
        CUE = 2,
    }

    public enum AttedanceEventType : int {
        NONE = 0,
        ATTEND_EVENT = 200,
        ATTEND_DIVIDE_EVENT = 300,
    }
    /// <summary>
    /// SetAttendanceDataModel only ever assigns these three fields and never resets them. A kind
    /// set by an earlier reply therefore stays when a later reply has no entry of that type.
    /// </summary>
    public AttendanceType currAttendType;
    public AttendanceUserType currAttendUserType;
    public AttedanceEventType currAttendEventType;

    /// <summary>
    /// Holds one begin date per ATTEND_EVENT or divide-event entry in the reply, sorted earliest
    /// first at the end of SetAttendanceDataModel.
    /// </summary>
    public List<DateTime> AttendEventBeginDate = new List<DateTime>();

    public const int EventMaxCount = 6;     //!< 대구 이후 e출석에 출몰하는 이벤트 리스트 쵀대 갯수

    /// <summary>
    /// sProtocol's count, type, received and beginDate lists are read at the same index. Loops are
    /// bounded by count.Count or type.Count, so all the lists are expected to have equal length.
    /// </summary>
    public rs_check_attendance sProtocol = new rs_check_attendance();

    /// <summary>
    /// Keyed by Attendance_Day. When two rows share a day, the first row read is kept.
    /// </summary>
    public Dictionary<int, BS_ATTENDANCE> AttendanceData = new Dictionary<int, BS_ATTENDANCE>();           //!< 홀수/짝수 출석
    public List<BS_ATTENDANCE> AttendanceBonus = new List<BS_ATTENDANCE>(); //!< 홀수/짝수 20일 보상

    // 이벤트 / 복귀자 보상
    public Dictionary<LoginBonusType, List<BS_ATTENDANCE>> AttendanceEventData = new Dictionary<LoginBonusType, List<BS_ATTENDANCE>>();    //!< 이벤트 / 복귀자 보상 데이터

    public string AttendEventURL = string.Empty;
    /// <summary>
    /// Returns the count of the first entry whose type equals the given code, and 0 when no entry
    /// matches. For example, types [2, 302] with counts [7, 1] give AttendanceCount(EVEN) = 7.
    /// </summary>
    public int AttendanceCount(LoginBonusType type)
    {
        for (int i = 0; i < sProtocol.count.Count; i++)
        {
            if (sProtocol.type[i] == (int)type)
            {
                return sProtocol.count[i];
            }
        }
        return 0;
    }

    // 일반 보상(홀수 / 짝수)을 이미 받았는지
    public bool isReciveNormalReward()
    {
        // Only the first ODD or EVEN entry decides the result: true if its received flag is
        // nonzero. A reply with neither type returns false.
        for (int i = 0; i < sProtocol.count.Count; i++)
        {
            switch ((LoginBonusType)sProtocol.type[i])
            {
                case LoginBonusType.ODD:
                case LoginBonusType.EVEN:
                    if (sProtocol.received[i] != 0)
                        return true;
                    else
                        return false;
            }
        }
        return false;
    }

    // 이벤트 보상(뉴비 / 복귀)을 이미 받았는지
    public bool isReciveEventReward()
    {
        // Decided by the first EVENT_NEW or EVENT_RETURN entry. A count above EventMaxCount (6)
        // counts as claimed even when received is 0. For example, count 7 returns true.
        for (int i = 0; i < sProtocol.count.Count; i++)
        {
            switch ((LoginBonusType)sProtocol.type[i])
            {
                case LoginBonusType.EVENT_NEW:
                case LoginBonusType.EVENT_RETURN:

                    if (sProtocol.count[i] > EventMaxCount)
                        return true;

                    if (sProtocol.received[i] != 0)
                        return true;
                    else
                        return false;
            }
        }
        return false;
    }

    // n주년 이벤트 보상을 이미 받았는지
    public bool isReciveAttendEventReward(LoginBonusType LoginType, int DayCount) {
        // For ATTEND_EVENT only the first entry with type 202 is checked, and DayCount is ignored.
        // For ATTEND_DIVIDE_EVENT, DayCount is a zero-based position among entries typed 302 to
        // 399, in reply order. For example, types [1, 302, 303] with DayCount 1 select the entry
        // at index 2. Any other LoginType returns false.
        int count = 0;

        switch(LoginType) {
            case LoginBonusType.ATTEND_EVENT:
                for(int i = 0; i < sProtocol.count.Count; i++) {
                    switch(sProtocol.type[i]) {
                        case 202:
                            if(sProtocol.received[i] != 0) {
                                return true;
                            }
                            else {
                                return false;
                            }
                    }
                }
                break;

            case LoginBonusType.ATTEND_DIVIDE_EVENT:
                bool result = false;
                for(int i = 0; i < sProtocol.type.Count; ++i) {
                    if(sProtocol.type[i] >= 302 && sProtocol.type[i] <= (int)LoginBonusType.ATTEND_DIVIDE_EVENT_END) {
                        if(count == DayCount) {
                            if(sProtocol.received[i] != 0) {
                                result = true;
                                // This break leaves the for loop, not a switch, so the result is
                                // true as soon as the selected day is found claimed.
                                break;
                            }
                        }

                        count++;
                    }
                }
                // An out-of-range DayCount, or an unclaimed selected day, returns false.
                return result;
        }

        return false;
    }

    // n주년 이벤트가 지금 몇 주년인지 체크
    public int isAttendDivideEvent_CheckPassDay(int DayCount) {
        // Uses the same zero-based positioning over types 302 to 399 as isReciveAttendEventReward,
        // but returns that entry's count. It returns -100 when DayCount runs past the last
        // matching entry.
        int count = 0;

        for(int i = 0; i < sProtocol.type.Count; ++i) {
            if(sProtocol.type[i] >= 302 && sProtocol.type[i] <= (int)LoginBonusType.ATTEND_DIVIDE_EVENT_END) {
                if(count == DayCount) {
                    return sProtocol.count[i];
                }

                count++;
            }
        }

        return -100;
    }

    // 20일중 유저가 몇일 보상을 받을수 있는지 체크
    public int CountAddAttendance()
    {
        // The month's parity picks the counter: even months use EVEN and odd months use ODD. The
        // result is today's day of month minus days already counted. For example, day 10 with an
        // EVEN count of 7 gives 3.
        int count = 0;

        if (DateTime.Now.Month %2 == 0)
        {
            count = DateTime.Now.Day - UIModelManager.AttendanceDataModel.AttendanceCount(LoginBonusType.EVEN);
        }
        else
        {
            count = DateTime.Now.Day - UIModelManager.AttendanceDataModel.AttendanceCount(LoginBonusType.ODD);
        }
        // Only results below -1 become 0, so a count one more than the day yields -1. For example,
        // day 5 with count 6 returns -1, while count 8 gives -3 and returns 0.
        count = (count < -1) ? 0 : count;
        return count;
    }

    public void SetAttendanceDataModel(rs_check_attendance protocol)
    {
        // The reply is stored before the collections are cleared, so the query methods already see
        // the new reply while the tables are rebuilt.
        sProtocol       = protocol;

        AttendanceData.Clear();
        AttendanceBonus.Clear();

        AttendanceEventData.Clear();
        AttendEventBeginDate.Clear();       //!< Nyear Event를 위한 Value

        for (int i = 0; i < protocol.count.Count; i++)
        {
            BS_ATTENDANCE tempBS;

            switch (protocol.type[i])
            {
                case (int)LoginBonusType.ODD:
                    currAttendType   = AttendanceType.ODD;

                    // Rows from the ODD table with Attendance_Type 1 fill the per-day map, and
                    // rows with type 2 go to the bonus list. The EVEN branch below does the same
                    // with its own table.
                    for (int j = 0; j < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_ODD>(); j++)
                    {
                        tempBS = Document.Instant.Table.GetData<BS_ATTENDANCE_ODD>(j);
                        if (null != tempBS)
                        {
                            switch (tempBS.Attendance_Type)
                            {
                                case 1:
                                    if (!AttendanceData.ContainsKey((int)tempBS.Attendance_Day))
                                        AttendanceData.Add((int)tempBS.Attendance_Day, tempBS);
                                    break;
                                case 2:
                                    AttendanceBonus.Add(tempBS);
                                    break;
                            }
                        }
                    }
                    break;
                case (int)LoginBonusType.EVEN:
                    currAttendType   = AttendanceType.EVEN;

                    for (int j = 0; j < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_EVEN>(); j++)
                    {
                        tempBS = Document.Instant.Table.GetData<BS_ATTENDANCE_EVEN>(j);
                        if (null != tempBS)
                        {
                            switch (tempBS.Attendance_Type)
                            {
                                case 1:
                                    if (!AttendanceData.ContainsKey((int)tempBS.Attendance_Day))
                                        AttendanceData.Add((int)tempBS.Attendance_Day, tempBS);
                                    break;
                                case 2:
                                    AttendanceBonus.Add(tempBS);
                                    break;
                            }
                        }
                    }
                    break;
                case (int)LoginBonusType.EVENT_NEW:
                    currAttendUserType = AttendanceUserType.EVENT_NEW;

                    // EVENT_NEW and EVENT_RETURN both read BS_ATTENDANCE_EVENT. They select rows
                    // by Attendance_Type 1 and 2 respectively, under their own dictionary key.
                    for (int j = 0; j < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_EVENT>(); j++) {
                        tempBS = Document.Instant.Table.GetData<BS_ATTENDANCE_EVENT>(j);
                        if (null != tempBS && tempBS.Attendance_Type == 1) {
                            if (!AttendanceEventData.ContainsKey(LoginBonusType.EVENT_NEW))     //!< EVENT_NEW = 3, EVENT_RETURN = 4
                                AttendanceEventData.Add(LoginBonusType.EVENT_NEW, new List<BS_ATTENDANCE>());

                            AttendanceEventData[LoginBonusType.EVENT_NEW].Add(tempBS);
                        }
                    }
                    break;

                case (int)LoginBonusType.EVENT_RETURN:
                    currAttendUserType = AttendanceUserType.EVENT_RETURN;

                    for (int j = 0; j < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_EVENT>(); j++) {
                        tempBS = Document.Instant.Table.GetData<BS_ATTENDANCE_EVENT>(j);
                        if (null != tempBS && tempBS.Attendance_Type == 2) {
                            if (!AttendanceEventData.ContainsKey(LoginBonusType.EVENT_RETURN))     //!< EVENT_NEW = 3, EVENT_RETURN = 4
                                AttendanceEventData.Add(LoginBonusType.EVENT_RETURN, new List<BS_ATTENDANCE>());

                            AttendanceEventData[LoginBonusType.EVENT_RETURN].Add(tempBS);
                        }
                    }
                    break;

                case 202:
                    currAttendEventType = AttedanceEventType.ATTEND_EVENT;
                    // The begin date is beginDate seconds added to the Unix epoch, with no
                    // local-time conversion in this branch.
                    AttendEventBeginDate.Add(new DateTime(1970, 1, 1).AddSeconds(protocol.beginDate[i]));

                    for (int j = 0; j < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_EVENT>(); j++) {
                        tempBS = Document.Instant.Table.GetData<BS_ATTENDANCE_EVENT>(j);
                        if (null != tempBS && tempBS.Attendance_Type == 200) {
                            if(!AttendanceEventData.ContainsKey(LoginBonusType.ATTEND_EVENT)) {
                                AttendanceEventData.Add(LoginBonusType.ATTEND_EVENT, new List<BS_ATTENDANCE>());
                            }

                            AttendanceEventData[LoginBonusType.ATTEND_EVENT].Add(tempBS);
                        }
                    }
                    break;

                default:
                    // 출석체크 일차 추가 (302 ~ )
                    if(302 <= protocol.type[i] && protocol.type[i] <= 401) {
                        currAttendEventType = AttedanceEventType.ATTEND_DIVIDE_EVENT;

                        DateTime BeginDate = new DateTime(1970, 1, 1).AddSeconds(protocol.beginDate[i]).ToLocalTime();

                        AttendEventBeginDate.Add(BeginDate);
                        
                        for(int j = 0; j < Document.Instant.Table.GetDataCount<BS_ATTENDANCE_EVENT>(); j++) {
                            tempBS = Document.Instant.Table.GetData<BS_ATTENDANCE_EVENT>(j);

                            if(null != tempBS && ((int)LoginBonusType.ATTEND_DIVIDE_EVENT <= tempBS.Attendance_Type && tempBS.Attendance_Type <= (int)LoginBonusType.ATTEND_DIVIDE_EVENT_END)) {
                                if (!AttendanceEventData.ContainsKey(LoginBonusType.ATTEND_DIVIDE_EVENT)) {
                                    AttendanceEventData.Add(LoginBonusType.ATTEND_DIVIDE_EVENT, new List<BS_ATTENDANCE>());
                                }

                                if (!AttendanceEventData[LoginBonusType.ATTEND_DIVIDE_EVENT].Contains(tempBS)) {
                                    AttendanceEventData[LoginBonusType.ATTEND_DIVIDE_EVENT].Add(tempBS);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        // Sorting puts the earliest begin date first, whatever order the entries arrived in.
        AttendEventBeginDate.Sort();
    }
}
