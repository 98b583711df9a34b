/*
 * Defines build symbols and a singleton resource manager whose initialize and unload check both
 * return true unconditionally.
 */
#define USE_ASSET_BUNDLE
#define USE_U3D_PLUGIN
#define ZIP_SUPPORT
#define USE_PERSISTENT_FOLDER
#define USE_PROFILE


using UnityEngine;

using Ionic.Zip;

public class ResourceManager : ScriptSingleton<ResourceManager>
{
    public bool Initialize()
    {
        return true;
    }
    public bool isResourceUnloadUnusedAssets(object scene)
    {
    	return true;
    }
}
