// 작은 상수 / 열거형 모음.

public static class PackageInfo
{
    // 1+1 마케팅 상품 (서버가 보내는 OnePlusOneEventList 의 값)
    public enum Marketing_Item_1p1
    {
        KNB_Shop = 1,
        KNB_Cash_Shop = 2
    }
}

public static class GameDefine
{
    // rq_close_transaction 결과 코드
    public static class TransResultType
    {
        public const int Success = 0;
        public const int Fail = 1;
        public const int Cancel = 2;
    }
}

// 서버 응답(rs_*.result) 공통 결과 코드: 0 이 성공
public enum eResultCode
{
    RESULT_OK = 0,
    RESULT_UNKNOWN = 1,
}

// NetworkSession.InApp_enterBackgroundParam (1 : 결제)
public static class InAp_enterBackground
{
    public const int ENTER_ADVERTISEMENT = 2;
}

// rq_set_event 이벤트 번호 (계정 eventMask 의 비트 번호)
public enum On_rq_set_event_code
{
    cue_levelup_complete = 1,
    tutorial_complete = 2,
    character_tutorial_complete = 6
}

// 계정 eventMask 의 비트 번호
public enum EventMaskBits
{
    NICKNAME_CHANGED = 8
}

// 큐 카드모드 슬롯 값 (1 : 열린 빈 슬롯)
public enum ECardModeRune_hardCoded
{
    CardMode_TurnResume = 1
}

// 전체 채팅 알림 종류 (rs_send_chat.chatIndex)
public enum ECHAT_TYPE_hardCoded
{
    GLOBAL_ROULETTE = 10,
    GLOBAL_PREMIUM = 11
}

public enum Platform
{
    IPhone,
    Android,
    Other
}

public enum DebugAlertType
{
    None
}

public enum LobbyState
{
    None
}
