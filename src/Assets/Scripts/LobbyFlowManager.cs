/*
 * Decides what the lobby shows on entry, checking the previous scene first and then the stored
 * match type.
 */
using LordeTec;

public static class LobbyFlowManager
{
    public static void StartContextUI()
    {
        // Checked first, so arriving from the title always runs the after-login queue whatever
        // matchType holds.
        if (ScriptSingleton<AGSceneManager>.Instant.PrevScene == AGSceneManager.SceneType.TitleScene)
        {
            ReferenceManager.ShowMainLobbyMenu();
            QueueManager.AfterLogin();
        }
        else if (GlobalGameData.Instant.matchType == MatchType.Null)
        {
            // 메인 로비
            MonoSingleton<NetData>.Instant.QueueChatPackShop = false;
            ReferenceManager.ShowMainLobbyMenu();
        }
        else if (GlobalGameData.Instant.matchType == MatchType.MissionStage)
        {
            ReferenceManager.HideMainLobbyMenu();
            // A mission with a video replay returns to the shot clip popup instead of the mission
            // menu.
            if (GlobalGameData.Instant.videoReplay)
            {
                // 영상복기
                UIModelManager.ShotClipModel.ForceReturnToPopup();
            }
            else
            {
                // 싱글 미션 하고 돌아온 경우
                ReferenceManager.ShowSingleMissionMenu();
                QueueManager.AfterSingleMission();
            }
        }
        else if (GlobalGameData.Instant.matchType == MatchType.ClubRace)
        {
  
            ReferenceManager.HideMainLobbyMenu();
            ReferenceManager.ShowClubBattleMenu();
        }
        else
        {
            // Any other match type, such as Exercise set by the practice buttons, runs the
            // after-match queue.
            ReferenceManager.HideMainLobbyMenu();
            QueueManager.AfterMatch();
        }
    }
}
