using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

// 게임 에셋 읽기. 경로는 SetAssetFilesPath 로 정한 루트("Assets/[Main]") 아래의 파일 경로(확장자 포함)다.
// 확장자로 형식을 정한다: .prefab → GameObject, 그림 → Texture2D, 소리 → AudioClip, .mat → Material, 그 밖(표, 텍스트) → TextAsset.
public class AssetFiles : ScriptSingleton<AssetFiles>
{
    string rootPath = string.Empty;

    Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public void SetAssetFilesPath(string root)
    {
        rootPath = root;
    }

    public Object LoadAsset(string path)
    {
        Object asset;
        if (assets.TryGetValue(path, out asset) && asset != null)
            return asset;

        asset = Resources.Load(rootPath + "/" + path, AssetType(path));
        if (asset != null)
            assets[path] = asset;
        else
            LogFile.Write("Asset Load Fail : " + path);

        return asset;
    }

    static Type AssetType(string path)
    {
        switch (Path.GetExtension(path).ToLowerInvariant())
        {
            case ".prefab":
                return typeof(GameObject);
            case ".png":
            case ".jpg":
            case ".tga":
            case ".psd":
                return typeof(Texture2D);
            case ".wav":
            case ".mp3":
            case ".ogg":
                return typeof(AudioClip);
            case ".mat":
                return typeof(Material);
            default:
                return typeof(TextAsset);
        }
    }

    public void ClearAssetAll(bool unloadAllLoadedObjects)
    {
        assets.Clear();
    }

    // 씬별 에셋 번들은 쓰지 않는다 (에셋은 파일에서 읽는다).
    public void ClearAssetBundle(object scene)
    {
    }
}
