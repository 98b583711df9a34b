/// <summary>
/// Prefixes a file name with World_Model_Key, so "a.prefab" becomes "WORLD/a.prefab".
/// </summary>
public class SSGlobalAssetKey
{
	public static string World_Model_Key = "WORLD/";
	
	public static string GetWorldModelPath(string filename)
	{
		string path = World_Model_Key + filename;
		return path;
	}
}
