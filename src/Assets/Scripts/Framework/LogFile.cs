/*
 * Logs through UnityEngine.Debug, filters messages per owner, and collects text in a buffer.
 * Owners are kept in a static dictionary. An owner that was never registered is missing from it
 * and always prints. PushBuffer builds up text that WriteBuffer sends as one log entry.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// 게임 로그. UnityEngine.Debug 로 쓴다.
// Register 한 대상은 SetConsoleView(대상, false) 이면 Write(대상, ...) 가 출력되지 않는다.
public static class LogFile
{
    static Dictionary<object, bool> consoleViews = new Dictionary<object, bool>();
    static StringBuilder buffer = new StringBuilder();

    public static void Register(object owner)
    {
        if (!consoleViews.ContainsKey(owner))
            consoleViews.Add(owner, true);
    }

    public static void Unregister(object owner)
    {
        // Once an owner is removed, its messages print again.
        consoleViews.Remove(owner);
    }

    public static void SetConsoleView(object owner, bool view)
    {
        // The indexer adds the owner if it is missing, so Register is not needed before this call.
        consoleViews[owner] = view;
    }

    public static void Write(object message)
    {
        Debug.Log(message);
    }

    public static void Write(object owner, string message)
    {
        bool view;
        if (owner != null && consoleViews.TryGetValue(owner, out view) && !view)
            return;

        // The type name of the owner is used, so all instances of one class share the same prefix.
        // A null owner prints as "[null]".
        Debug.Log(string.Format("[{0}] {1}", owner == null ? "null" : owner.GetType().Name, message));
    }

    public static void Warning(object message, Object context)
    {
        Debug.LogWarning(message);
    }

    public static void Error(object message)
    {
        Debug.LogError(message);
    }

    public static void PushBuffer(string message)
    {
        buffer.Append(message);
    }

    public static void WriteBuffer()
    {
        Debug.Log(buffer.ToString());
        // Setting Length to zero empties the buffer for the next batch.
        buffer.Length = 0;
    }
}
