using System;

/// <summary>
/// 업적 정보 구조체
/// </summary>
public struct AchievementStruct
{
    /// <summary>
    /// 인덱스
    /// </summary>
    public int index;

    /// <summary>
    /// 설정 타입
    /// </summary>
    public int type;

    /// <summary>
    /// 설정1
    /// </summary>
    public int value1;

    /// <summary>
    /// 설정2
    /// </summary>
    public int value2;

    /// <summary>
    /// 설정3
    /// </summary>
    public int value3;

    /// <summary>
    /// 태그
    /// </summary>
    public string tag;

    /// <summary>
    /// 점수
    /// </summary>
    public int score;

    public AchievementStruct(int type, int value1, int value2, int value3, string tag, int score)
    {
        // index is always 0 here. Callers set the public field afterwards if they need another
        // value.
        index = 0;
        this.type = type;
        this.value1 = value1;
        this.value2 = value2;
        this.value3 = value3;
        this.tag = tag;
        this.score = score;
    }
}

/// <summary>
/// 업적 데이터 추상클래스
/// </summary>
public abstract class AchievementData
{
    /// <summary>
    /// 업적 서비스 종류
    /// </summary>
    public enum ServiceTypes
    {
        /// <summary>
        /// 구글
        /// </summary>
        Google = 0,

        /// <summary>
        /// 애플
        /// </summary>
        Apple = 1,

        /// <summary>
        /// 자체 서비스
        /// </summary>
        LannoDex = 2,
    }

    /// <summary>
    /// 업적 타입들
    /// </summary>
    public enum DataTypes
    {        
        /// <summary>
        /// 알 수 없음
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 레벨 도달
        /// </summary>
        LevelUp = 1,
    }

    /// <summary>
    /// 업적 서비스 종류 가져오기
    /// </summary>
    public abstract ServiceTypes ServiceType { get; }

    /// <summary>
    /// 업적 타입 가져오기
    /// </summary>
    public abstract DataTypes DataType { get; protected set; }

    /// <summary>
    /// 인덱스 가져오기
    /// </summary>
    public int Index { get; protected set; }

    /// <summary>
    /// 설명 가져오기
    /// </summary>
    public string Description { get; protected set; }

    /// <summary>
    /// 점수 가져오기
    /// </summary>
    public int Score { get; protected set; }

    /// <summary>
    /// 업적 체크
    /// </summary>
    /// <param name="index">인덱스</param>
    /// <returns>달성 여부</returns>
    public abstract bool Check(int index);

    /// <summary>
    /// 업적 체크
    /// </summary>
    /// <param name="dataType">데이터 타입</param>
    /// <param name="level">레벨</param>
    /// <returns>달성 여부</returns>
    public abstract bool Check(DataTypes dataType, int level);
}

/// <summary>
/// 구글 플레이 업적 데이터 클래스
/// </summary>
public sealed class GooglePlayData : AchievementData
{
    /// <summary>
    /// 조건1
    /// </summary>
    private int condition1;

    /// <summary>
    /// 조건2
    /// </summary>
    private int condition2;

    /// <summary>
    /// 조건3
    /// </summary>
    private int condition3;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="completed">완료 여부</param>
    /// <param name="data">업적 정보 구조체</param>
    public GooglePlayData(bool completed, AchievementStruct data)
    {
        Index = data.index;
        // Google entries carry no description; this is always null.
        Description = null;
        Score = data.score;
        // Only type 1 maps to LevelUp. Any other type becomes Unknown, and Unknown never
        // completes.
        DataType = GetDataTypes(data.type);
        IsCompleted = completed;
        condition1 = data.value1;
        condition2 = data.value2;
        condition3 = data.value3;
        Tag = data.tag;
    }

    /// <summary>
    /// 업적 서비스 종류 가져오기
    /// </summary>
    public override AchievementData.ServiceTypes ServiceType
    {
        get { return ServiceTypes.Google; }
    }

    /// <summary>
    /// 업적 타입 가져오기
    /// </summary>
    public override DataTypes DataType
    {
        get; protected set;
    }

    /// <summary>
    /// 완료 여부 가져오기
    /// </summary>
    public bool IsCompleted { get; private set; }
    
    /// <summary>
    /// 태그 가져오기
    /// </summary>
    public string Tag { get; private set; }

    /// <summary>
    /// 업적 달성 여부 체크
    /// </summary>
    /// <param name="index">인덱스</param>
    /// <returns>달성 여부</returns>
    public override bool Check(int index)
    {
        // Any matching index completes the entry.
        if (index == Index)
        {
            bool result = true;

            IsCompleted = result;

            return result;
        }
        
        return false;
    }

    /// <summary>
    /// 업적 달성 여부 체크
    /// </summary>
    /// <param name="dataType">데이터 타입</param>
    /// <param name="level">레벨</param>
    /// <returns>달성 여부</returns>
    public override bool Check(DataTypes dataType, int level)
    {
        // Does not look at IsCompleted, so an entry that is already complete passes again on every
        // qualifying call.
        if (DataType == dataType)
        {
            switch (dataType)
            {
                case DataTypes.LevelUp:
                    // Completes once level reaches condition1. Example: condition1 = 10 completes
                    // at level 10 and above.
                    if (level >= condition1)
                    {
                        IsCompleted = true;
                        return true;
                    }
                    break;

                case DataTypes.Unknown:
                    return false;
            }
        }

        return false;
    }

    /// <summary>
    /// 업적 인덱스로 업적 타입 가져오기
    /// </summary>
    /// <param name="index">업적 인덱스</param>
    /// <returns>업적 타입</returns>
    private DataTypes GetDataTypes(int index)
    {
        switch (index)
        {
            case 1:
                return DataTypes.LevelUp;
        }

        return DataTypes.Unknown;
    }
}
