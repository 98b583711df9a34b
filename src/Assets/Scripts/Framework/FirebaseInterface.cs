using System;

// Firebase 분석 / AdWords 전환 보고 (FirebaseAndroid, FirebaseiOS, FirebaseEditor 가 구현).
public interface FirebaseInterface
{
    void Initialize();

    void AdWordsConversionReporter(int reportIndex);

    void AdWordsConversionReporter(int reportIndex, string value, bool isRepeatable);

    void SendLogEvent(int reportIndex, string value);

    void SendLogEvent(string eventName, string paramName, string paramValue);
}

// 보고 번호를 줄여 쓰는 호출들
public static class FirebaseInterfaceExtension
{
    // 레벨 0 (계정 생성) 전환
    public static void AdWordsConversionReporter(this FirebaseInterface firebase)
    {
        firebase.AdWordsConversionReporter(0);
    }

    public static void AdWordsConversionReporter<T>(this FirebaseInterface firebase, T reportType) where T : struct, IConvertible
    {
        firebase.AdWordsConversionReporter(reportType.ToInt32(null));
    }

    public static void SendLogEvent(this FirebaseInterface firebase, int reportIndex)
    {
        firebase.SendLogEvent(reportIndex, "0");
    }

    public static void SendLogEvent<T>(this FirebaseInterface firebase, T reportType, string value) where T : struct, IConvertible
    {
        firebase.SendLogEvent(reportType.ToInt32(null), value);
    }
}

// 보고 번호 (FirebaseAndroid 의 이벤트 이름 배열 순서: login, tutorial_complete, level_up, ecommerce_purchase, extra_user_7days)
public static class FirebaseType
{
    public static class Account
    {
        public const int Login = 0;
    }

    public static class Adwords
    {
        public const int Level_3 = 2;
    }
}
