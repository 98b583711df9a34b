/*
 * Keeps registered achievement definitions and reports reached ones through the GooglePlay
 * singleton. It opens the achievement and leaderboard windows only while logged in.
 * SendAchievement asks every registered entry to Check the event, and entries of the Google
 * service type are sent only when the player is logged in.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : ScriptSingleton<AchievementManager>
{
    /// <summary>
    /// Entries are kept in registration order. RegisterAchievement does not deduplicate, so an
    /// entry added twice is checked and sent twice.
    /// </summary>
    private List<AchievementData> achievementDataList = new List<AchievementData>();

    /// <summary>
    /// 업적 창 열기
    /// </summary>
    public void OpenAchievmentWindow()
    {
        // 구글플레이 연결 확인 
        if (MonoSingleton<GooglePlay>.Instant.IsLogin)
        {
            MonoSingleton<GooglePlay>.Instant.OpenAchievements();
        }
    }

    /// <summary>
    /// 리더보드 창 열기
    /// </summary>
    public void OpenLeaderboardWindow()
    {
        // 구글플레이 연결 확인
        if (MonoSingleton<GooglePlay>.Instant.IsLogin)
        {
            MonoSingleton<GooglePlay>.Instant.OpenLeaderBoards();
        }
    }

    /// <summary>
    /// 업적보고 되었는지 여부
    /// </summary>
    /// <param name="type">업적 타입</param>
    /// <param name="level">레벨</param>
    /// <returns>보고되었는지 여부</returns>
    public bool SendAchievement(AchievementData.DataTypes type, int level)
    {
        bool isAchievied = false;
        
        foreach (var data in achievementDataList)
        {
            // Check runs before the login test, so a GooglePlayData entry marks itself completed
            // even when nothing is sent. The method returns true if at least one Google entry was
            // sent. For example, LevelUp with level 10 sends every LevelUp entry whose first
            // condition is 10 or less.
            if (data.Check(type, level))
            {
                if (data.ServiceType == AchievementData.ServiceTypes.Google)
                {
                    if (MonoSingleton<GooglePlay>.Instant.IsLogin)
                    {
                        GooglePlayData googlePlayData = data as GooglePlayData;
                        if (googlePlayData != null)
                        {
                            MonoSingleton<GooglePlay>.Instant.SendUnlock(googlePlayData);
                            isAchievied = true;
                        }
                    }
                }
                else if (data.ServiceType == AchievementData.ServiceTypes.Apple)
                {
                }
                else if (data.ServiceType == AchievementData.ServiceTypes.LannoDex)
                {
                }
            }
        }

        return isAchievied;
    }

    /// <summary>
    /// 리더보드 점수 보냄
    /// </summary>
    public bool SendLeaderBoardScore(AchievementData.DataTypes type, int leve)
    {
        return false;
    }

    /// <summary>
    /// 업적 데이터 클래스 등록
    /// </summary>
    public void RegisterAchievement(AchievementData data)
    {
        achievementDataList.Add(data);
    }
}
