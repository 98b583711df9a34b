using UnityEngine;

// 쓰기 가능한 저장 경로.
public static class Configuration
{
    public static string GetWritablePath()
    {
        return Application.persistentDataPath;
    }
}
