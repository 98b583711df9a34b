// Google Play 게임 서비스 연결. 이 빌드에는 서비스가 없어 로그인되지 않는다 (IsLogin 은 늘 false).
// 업적/순위표 열기와 보고는 로그인되어 있을 때만 하는 일이라 여기서는 아무 일도 하지 않는다.
public class GooglePlay : MonoSingleton<GooglePlay>
{
    public bool IsLogin { get; private set; }

    public void Initialize()
    {
        IsLogin = false;
    }

    public void Login()
    {
        LogFile.Write(this, "Google Play Games service is not available");
    }

    public void OpenAchievements()
    {
    }

    public void OpenLeaderBoards()
    {
    }

    public void SendUnlock(GooglePlayData data)
    {
    }

    public void SendCurrentLevel()
    {
    }
}
