/*
 * Runs named countdown timers from one scene-wide component. A timer steps once at least interval
 * seconds of wall-clock time have passed since its last step. Each step lowers its tick by
 * interval and calls its callbacks with the remaining seconds. At zero it either restarts or stops
 * and notifies the manager. The public methods only change timer state, and Update does all the
 * stepping. Removal is deferred: UnRegisterTimer queues the name, and Update deletes it after
 * iterating, so the dictionary never changes during enumeration.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public sealed class UIGlobalTimer : MonoSingleton<UIGlobalTimer>
{
    public delegate void TimerCallbackDelegate(TimeSpan span);

    #region TimerStruct
    public class TimerStruct
    {
        int defaultTick;                                      //시작 틱
        public int tick;                                          //멈추어 있을 땐, 남은 틱 표시, 진행중일땐, 멈춘시점의 시간..
        public bool repeat;                                    //반복
        public int interval;        //틱 증가값
        public List<TimerCallbackDelegate> callBackList;      //끝났을때 실행할 메서드들
        public bool isPlaying;      //진행중
        public DateTime endDate;    //끝나는 시간

        //생성을 위한 인수..
        public TimerStruct(int defaultTick, bool repeat, int interval)
        {
            this.defaultTick = defaultTick;
            this.tick = defaultTick;
            this.repeat = repeat;
            this.interval = interval;
            this.callBackList = new List<TimerCallbackDelegate>();
            // A timer created with zero or fewer ticks starts stopped.
            this.isPlaying = (defaultTick > 0);
            // endDate holds the time of the last step, so the first step comes one interval after
            // creation.
            this.endDate = DateTime.Now;
        }

        public void Repeat()
        {
            this.tick = defaultTick;
            this.endDate = DateTime.Now;
        }

        // 이벤트메서드 추가
        public void AddFunction(TimerCallbackDelegate callBack)
        {
            if (!this.callBackList.Contains(callBack))
                this.callBackList.Add(callBack);
        }
        //이벤트 메서드 삭제
        public bool RemoveFunction(TimerCallbackDelegate callBack)
        {
            return this.callBackList.Remove(callBack);
        }

        //등록된 콜백메서드 전부 삭제
        public void ClearFunction()
        {
            this.callBackList.Clear();
        }
        // Delegate인 상태로 메서드의 Target이 사라지면, 해당 대리자리스트를 null로 변환시키므로, 이를 제거하는 기능.
        public void RemoveNullFunction()
        {
            // Delegates whose target is a destroyed Unity object compare equal to null through
            // Unity's equality operator. Delegates to static methods have no target and are kept.
            callBackList.RemoveAll(delegate(TimerCallbackDelegate i) { return i.Target is UnityEngine.Object && (UnityEngine.Object)i.Target == null; });
        }
    }
    #endregion

    /// <summary>
    /// Optional receiver of UIGlobalTimerFinish; when it is null, finished timers are not reported.
    /// </summary>
    UIGlobalTimerManager manager;

    List<string> unregisterList = new List<string>();

    Dictionary<string, TimerStruct> registerTimer = new Dictionary<string, TimerStruct>();

    public void Initialize()
    {        
    }

    //매니저 설정
    public void SetManager(UIGlobalTimerManager manager)
    {
        this.manager = manager;
    }

    //타이머 동록
    public void RegisterTimer(string name, int defaultTick, bool repeat)
    {
        if (this.registerTimer.ContainsKey(name))
        {
            this.registerTimer.Remove(name);
        }        
        // Re-registering a name discards its old callbacks. Interval is always 1 here, so ticks
        // are seconds. A name still queued by UnRegisterTimer is removed at the end of the next
        // Update even if it was registered again.
        this.registerTimer.Add(name, new TimerStruct(defaultTick, repeat, 1));
    }

    //등록된 타이머 제거
    public void UnRegisterTimer(string key)
    {
        // The dictionary indexer throws KeyNotFoundException for a name that is not registered.
        this.registerTimer[key].isPlaying = false;
        if (!this.unregisterList.Contains(key))
            this.unregisterList.Add(key);
    }

    //타이머가 등록되었는가?
    public bool IsRegister(string name)
    {
        return this.registerTimer.ContainsKey(name);
    }

    //타이머 반복모드인가?
    public bool IsRepeat(string name)
    {
        if (this.registerTimer.ContainsKey(name))
            return this.registerTimer[name].repeat;
        else
            return false;
    }

    //타이머가 진행중인가?
    public bool IsPlaying(string name)
    {
        if (this.registerTimer.ContainsKey(name))
            return this.registerTimer[name].isPlaying;
        else
            return false;
    }

    //타이머의 틱을 설정함.
    public void AdjustTimer(string timerName, int tick)
    {
        if (this.registerTimer.ContainsKey(timerName))
        {
            TimerStruct tempTimer = this.registerTimer[timerName];
            tempTimer.isPlaying = false;
            // endDate is not reset, so the next step still comes one interval after the previous
            // one. A tick of 0 or less leaves the timer stopped.
            tempTimer.tick = tick;
            tempTimer.isPlaying = (tick > 0);
        }
    }

    //타이머를 사용할 수 없는 상태로 만듦.
    public void DisableTimer(string key)
    {
        if (this.registerTimer.ContainsKey(key))
        {
            this.registerTimer[key].isPlaying = false;
            // The entry stays registered, so IsRegister still returns true.
            this.registerTimer[key].tick = 0;
        }
    }

    //현재 타이머의 시간을 보여줌. //Sec 단위
    public TimeSpan GetCurrentTimer(string timerName)
    {
        if (this.registerTimer.ContainsKey(timerName))
        {            
            int tick = 0;
            TimerStruct tempTimer = this.registerTimer[timerName];            
            // Accounts for a step that is due but has not run yet. Example: with tick 5 and 1.2
            // seconds since the last step, this returns 4 seconds.
            if ((DateTime.Now - tempTimer.endDate).TotalSeconds >= tempTimer.interval)
            {
                tick = (tempTimer.tick - tempTimer.interval);
            }
            else
            {                
                tick = tempTimer.tick;
            }

            return new TimeSpan(0, 0, tick);
        }
        // An unknown name gives a zero TimeSpan.
        return new TimeSpan();
    }

    //동작중인 타이머의 카운트 구하기
    public int GetCountTimer(string key)
    {
        int cnt = 0;
        foreach (var item in this.registerTimer)
        {
            // Matches by substring: key "quest" counts playing timers named "quest_1" and
            // "daily_quest".
            if (item.Key.Contains(key))
            {
                if (item.Value.isPlaying)
                    cnt++;
            }
        }
        return cnt;
    }

    //타이머콜백 추가
    public bool AddCallBack(string timerName, TimerCallbackDelegate callBack)
    {
        if (this.registerTimer.ContainsKey(timerName))
        {
            TimerStruct tempTimer = this.registerTimer[timerName];
            bool wasPlaying = tempTimer.isPlaying;
            tempTimer.isPlaying = false;
            tempTimer.AddFunction(callBack);
            // The earlier playing state is restored, so adding a callback never starts or stops
            // the timer.
            tempTimer.isPlaying = wasPlaying;
            return true;
        }
        return false;
    }

    //타이머 콜백 제거
    public bool RemoveCallBack(string timerName, TimerCallbackDelegate callBack)
    {
        if (this.registerTimer.ContainsKey(timerName))
        {
            TimerStruct tempTimer = this.registerTimer[timerName];
            bool wasPlaying = tempTimer.isPlaying;
            tempTimer.isPlaying = false;
            tempTimer.RemoveFunction(callBack);
            tempTimer.isPlaying = wasPlaying;
            return true;
        }
        return false;
    }

    //타이머의 모든 콜백을 제거
    public void ClearCallBack(string timerName)
    {
        if (this.registerTimer.ContainsKey(timerName))
        {
            TimerStruct tempTimer = this.registerTimer[timerName];
            bool wasPlaying = tempTimer.isPlaying;
            tempTimer.isPlaying = false;
            tempTimer.ClearFunction();
            tempTimer.isPlaying = wasPlaying;
        }
    }

    void Awake()
    {
        HideInHierarchy();
        Ready();
    }

    void OnDestroy()
    {
        Destroy();
    }    

    void Update()
    {
        // Example: RegisterTimer("a", 3, false) steps after 1, 2 and 3 seconds, passing 2, 1 and 0
        // seconds to the callbacks; at 0 it stops and the manager is told. With repeat on, it
        // instead resets to 3 and keeps playing.
        var enumerator = this.registerTimer.GetEnumerator();
        while (enumerator.MoveNext())
        {            
            if (enumerator.Current.Value.isPlaying)  //만약 멈춘 상태가 아니면.
            {
                TimeSpan count = DateTime.Now - enumerator.Current.Value.endDate;
                if (count.TotalSeconds >= enumerator.Current.Value.interval)  //(현재시간 - 끝나는 시간 >틱증가값)일때. 즉, 일초가 지났을 때.
                {
                    enumerator.Current.Value.tick -= enumerator.Current.Value.interval;   //틱을 감소시킴.
                    enumerator.Current.Value.RemoveNullFunction();//등록된 콜백메서드가 사라진 것을 삭제시킴.                                              

                    //이벤트 메서드 실행.
                    foreach (var fun in enumerator.Current.Value.callBackList.ToArray())
                    {
                        // The loop runs over a copy of the list, so a callback can add or remove
                        // callbacks on this timer without breaking it.
                        fun(new TimeSpan(0, 0, enumerator.Current.Value.tick));
                    }
                    
                    // Callbacks have already received a remaining time of 0 or less before a
                    // repeating timer resets to its starting tick.
                    if (enumerator.Current.Value.tick <= 0)  //만약, 틱이 0 이하일 때
                    {
                        if (enumerator.Current.Value.repeat) //반복이면~!
                        {
                            enumerator.Current.Value.Repeat();//틱저장, 타이밍저장..
                        }
                    }

                    if (enumerator.Current.Value.tick <= 0 && !enumerator.Current.Value.repeat) // 틱이 0 이하일 때 
                    {
                        enumerator.Current.Value.isPlaying = false;
                        if (manager != null)
                            manager.UIGlobalTimerFinish(enumerator.Current.Key);
                    }

                    // The step time comes from when the step ran, and each Update steps a timer at
                    // most once, so a late frame delays later steps instead of catching them up.
                    enumerator.Current.Value.endDate = DateTime.Now;//현재 시간을 저장시킴..
                }
            }
        }

        // Removal happens after enumeration, because deleting entries inside the loop would
        // invalidate the enumerator.
        for (int x = 0; x < unregisterList.Count; x++)
        {
            registerTimer.Remove(unregisterList[x]);  //타이머 삭제.
        }
        unregisterList.Clear();
    }
}
