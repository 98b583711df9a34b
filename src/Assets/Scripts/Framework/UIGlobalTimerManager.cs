// UIGlobalTimer 의 이름 붙은 타이머가 끝났을 때 알림을 받는 쪽.
public class UIGlobalTimerManager
{
    public virtual void UIGlobalTimerFinish(string timerName)
    {
        LogFile.Write(this, "Timer Finish : " + timerName);
    }
}
