// 프레임 경과 시간으로 재는 타이머. StartTimer 로 시작하고 UpdateFrame 으로 흘려보낸다.
public class ElapsedTimer
{
    /// <summary>
    /// limitTime uses the same unit as the fElapsed values fed to UpdateFrame.
    /// </summary>
    float limitTime = 0f;
    float currentTime = 0f;
    bool active = false;
    bool finish = false;

    public void StartTimer(float time)
    {
        limitTime = time;
        currentTime = 0f;
        active = true;
        finish = false;
    }

    // 같은 시간으로 처음부터 다시
    public void Reset()
    {
        // Active is left unchanged, so a timer switched off with Active(false) stays stopped after
        // Reset.
        currentTime = 0f;
        finish = false;
    }

    public void UpdateFrame(float fElapsed)
    {
        // Once finish is set, no more time is added. With a limit of 1.0 and steps of 0.4,
        // currentTime stops at 1.2.
        if (!active || finish)
            return;

        currentTime += fElapsed;
        if (currentTime >= limitTime)
            finish = true;
    }

    public bool isFinish()
    {
        return finish;
    }

    public void Active(bool sw)
    {
        active = sw;
    }

    public bool isActive()
    {
        return active;
    }

    public float GetCurrentTime()
    {
        return currentTime;
    }
}
