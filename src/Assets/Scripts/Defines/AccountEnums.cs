// 계정/로그인/이벤트 관련 enum 과 상수
public enum LoginType
{
	Login_Guest = 0,
	Login_Kakao,
	Login_Facebook,
}

// rs_device_info.accountType (복구할 계정 종류, 0 이 아님)
public enum AccountType
{
	UID = 1,
	FACEBOOK = 2,
}

// rq_regist_account.recovery
public static class AccountState
{
	public const sbyte NEW_ACCOUNT_CREATION = 0;
}

// rs_create_nickname.result
public enum CreateNicknameResult
{
	SUCCESS = 1,
}

// rq_set_location 지역 코드 (0 은 미설정)
public enum WorldUserRankingAreaCode
{
	SEOUL = 1,
	GYEONGG,
	INCHEON,
	KANGWON,
	CHUNGCHEONGN,
	DAEJEON,
	CHUNGCHEONGB,
	BUSAN,
	WOULSAN,
	DAEGU,
	KYEONGSANGB,
	KYEONGSANGN,
	JEOLLAN,
	GWANGJU,
	JEOLLAB,
	JEJU,
	ALL,			// 해외
}

// FirebaseInterface.AdWordsConversionReporter 인덱스
public static class AdWordsConversionType
{
	public const int NewComebackTwo = 4;
}

// FirebaseInterface.SendLogEvent 인덱스 ("extra_user_7days")
public static class UserStep
{
	public const int SevenDay = 4;
}

// 서버 결과 코드
public enum HttpResult
{
	SUCCESS = 1,
	FAIL_NETWORK_ERROR = 2,
	INTERNAL_SERVER_ERROR = 3,
	INVALID_PARAMETER = 4,
	MONEY_LACK = 5,
}

// rs_clear_item_sale_data.result
public static class EXGUARD_PROTOCOL_RS_RESULT
{
	public const int INVALID_CONDITION = 2;
	public const int MAXIMUM_COUNT_REACHED_FOR_CURRENCY = 3;
	public const int INAPPROPRIATE_AMOUNT_OF_GOLD = 4;
}

namespace LordeTec
{
	// NORDEVEXAndroidManager.Open_SNS_ShareLink 의 SNS 배열 인덱스
	public enum SNS_SHARELINK_TYPE
	{
		KakaoLink = 5,
	}

	// rs_login_event_data.types
	public enum EEVENT_PAGE_TYPE
	{
		BANNER_INFO = 1,
		EVENT_LINK_80PERCENT = 10,
		EVENT_LINK_90PERCENT = 11,
		EVENT_LINK_TENPAID = 12,
		EVENT_LINK_TWENTYPAID = 13,
	}
}
