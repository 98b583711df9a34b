/*
 * Turns assets loaded through the AssetFiles singleton into scene objects. CreateGameObject loads
 * a path, clones it with CreateAsset and can attach the clone under a parent with a new scale.
 * InsertComponent and DontDestroyOnLoad are small helpers that singletons call during their setup.
 */
using UnityEngine;

// 프리팹을 AssetFiles 로 읽어 씬에 만드는 도우미.
public static class AssetObject
{
    public static GameObject CreateGameObject(string path)
    {
        return CreateAsset(ScriptSingleton<AssetFiles>.Instant.LoadAsset(path)) as GameObject;
    }

    public static GameObject CreateGameObject(string path, Transform parent, Vector3 scale)
    {
        GameObject obj = CreateGameObject(path);
        if (obj != null)
        {
            // A null result from a failed load skips the parenting. The position is reset after
            // reparenting, so the clone sits at the parent's origin.
            obj.transform.parent = parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = scale;
        }
        return obj;
    }

    public static Object CreateAsset(Object asset)
    {
        if (asset == null)
            return null;

        Object obj = Object.Instantiate(asset);
        // Instantiate adds "(Clone)" to the name, so the source name is copied back and the object
        // stays named like its asset.
        obj.name = asset.name;
        return obj;
    }

    public static T InsertComponent<T>(GameObject obj) where T : Component
    {
        // An existing component is returned as is, so calling this twice never adds a duplicate.
        T component = obj.GetComponent<T>();
        if (component == null)
            component = obj.AddComponent<T>();
        return component;
    }

    public static void DontDestroyOnLoad(GameObject obj)
    {
        Object.DontDestroyOnLoad(obj);
    }
}
