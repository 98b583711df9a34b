using System;
using UnityEngine;

// 애니메이션 이벤트(SendEventMessage)를 OnEventMessage 로 넘긴다.
// 클립의 이벤트(ClipEvents, 클립 안의 시간 ClipEventTimes)는 켜져서 클립이 재생되는 동안 그 시간에 보낸다.
public class ReceiveAnimationEvent : MonoBehaviour
{
    public Action<string> OnEventMessage;
    public string[] ClipEvents;
    public float[] ClipEventTimes;

    void OnEnable()
    {
        if (ClipEvents != null && ClipEvents.Length > 0)
            StartCoroutine(PlayClipEvents());
    }

    System.Collections.IEnumerator PlayClipEvents()
    {
        float played = 0f;
        for (int i = 0; i < ClipEvents.Length; i++)
        {
            float at = ClipEventTimes != null && i < ClipEventTimes.Length ? ClipEventTimes[i] : played;
            yield return new WaitForSeconds(at - played);
            played = at;
            SendEventMessage(ClipEvents[i]);
        }
    }

    public void SendEventMessage(string message)
    {
        if (OnEventMessage != null)
            OnEventMessage(message);
    }
}
