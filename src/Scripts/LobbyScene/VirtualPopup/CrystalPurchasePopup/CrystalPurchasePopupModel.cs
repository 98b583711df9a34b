/// <summary>
/// Holds the texture, URL and ID for the downloadable crystal help image. CrystalPurchasePopupModel
/// starts the download into Texture, and the controller matches the ID reported when a download
/// finishes.
/// </summary>
public sealed class CrystalHelpInfo
{
	public Textures Texture = new Textures();
	public string URL;
	public int ID;
}

public sealed class CrystalPurchasePopupModel
{
	public CrystalHelpInfo CrystalInfo;

	public CrystalPurchasePopupModel()
	{
		CrystalInfo = new CrystalHelpInfo();
		CrystalInfo.URL = LordeTec.PAM.Instant.GetCrystalHelpURL();
		CrystalInfo.ID = 20000000;
		// The Texture object is passed in and filled by the download, so the controller reads the
		// result from the same instance.
		LordeTec.NetData.Instant.DownloadPictureLocalCache(CrystalInfo.URL, CrystalInfo.Texture, CrystalInfo.ID);
	}
}
