using System.Collections.Generic;

namespace LordeTec
{
    // PConfig.CONTENTS_* 배열 순서 (PAM.ParseLine 의 CONTENTS_* 키 순서)
    public enum ConfigContents
    {
        SingleMission,
        NFCBattle,
        Cushion3_1VS1,
        Ball8_1VS1,
        Race,
        Tournament,
        CashShop,
        ReviewPopup,
        AllInPopup
    }

    public static class Global_Def
    {
        // rs_error 의 매칭 실패 코드
        public enum CODE_RESULT
        {
            FAIL_MATCH_CANCEL = 80,
            FAIL_GMATCH_NOW_STARTED = 81,
            FAIL_GMATCH_TIME_OVER = 82
        }
    }

    // 친구 목록 (GameFriends, KakaoAppFriends). 인덱스마다 한 친구.
    public interface FriendTypes
    {
        List<long> userSerial { get; set; }
        List<string> nickName { get; set; }
        List<string> profileImageUrl { get; set; }
        List<int> location { get; set; }
        List<int> grade { get; set; }
        List<int> lvl { get; set; }
        List<long> score { get; set; }
        List<int> avatar { get; set; }
        List<int> profileBorder { get; set; }
    }
}
