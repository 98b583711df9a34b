/*
 * Holds cross-promotion state and textures. Each promotion entry starts three image downloads: the
 * main image and "_EXIT" and "_ROOM" variants derived from its URL. The parallel lists share one
 * index per promotion.
 */
using UnityEngine;

public class CrossPromotionModel {
	public bool CrossPromotionActive;
	public int CrossPromotionQueueIndex;
	public Texture2D DefaultExitLogoTexture;
	
	public int CrossPromotionCount;
	public LordeTec.BS_GAMETABLE CrossPromotionTable;
	public BetterList<string>	CrossPromotionLinkURL		= new BetterList<string>();
	public BetterList<string>	CrossPromotionMetaData		= new BetterList<string>();
	public BetterList<Textures>	CrossPromotionTexture		= new BetterList<Textures>();
	public BetterList<int>		CrossPromotionTextureID		= new BetterList<int>();
	public BetterList<Textures>	CrossPromotionExitTexture	= new BetterList<Textures>();
	public BetterList<int>		CrossPromotionExitTextureID	= new BetterList<int>();
	public BetterList<Textures>	CrossPromotionRoomTexture	= new BetterList<Textures>();
	public BetterList<int>		CrossPromotionRoomTextureID	= new BetterList<int>();

	public CrossPromotionModel() {
		ReferenceManager.CrossPromotion += CrossPromotionData;
		CrossPromotionTable = new LordeTec.BS_GAMETABLE();
		// A table entry flagged for cross promotion, created locally rather than loaded.
		CrossPromotionTable.game_CrossPromotion = true;
		DefaultExitLogoTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Global/exitlogo.png") as Texture2D;
	}

	/// <summary>
	/// An empty image list only clears the active flag and keeps the previous lists. storeUrl and
	/// metaData are read at each image index, so they need at least as many entries as imgUrl.
	/// </summary>
	private void CrossPromotionData(rs_cross_promotion Data) {
		if(Data.imgUrl.Count < 1) {
			CrossPromotionActive = false;
			return;
		}
		CrossPromotionCount = Data.imgUrl.Count;
		
		CrossPromotionLinkURL.Clear();
		CrossPromotionMetaData.Clear();
		CrossPromotionTexture.Clear();
		CrossPromotionTextureID.Clear();
		CrossPromotionExitTexture.Clear();
		CrossPromotionExitTextureID.Clear();
		CrossPromotionRoomTexture.Clear();
		CrossPromotionRoomTextureID.Clear();

		CrossPromotionActive = true;
		// The rotation restarts at the first promotion after each refresh.
		CrossPromotionQueueIndex = 0;
		
		for (int i = 0; i < Data.imgUrl.Count; i++) {
			CrossPromotionTexture.Add(new Textures());
			CrossPromotionExitTexture.Add(new Textures());
			CrossPromotionRoomTexture.Add(new Textures());
			
			CrossPromotionLinkURL.Add(Data.storeUrl[i]);
			CrossPromotionMetaData.Add(Data.metaData[i]);
			// Each texture set uses its own base id plus the entry index. For example, entry 2
			// uses 10000002, 11000002 and 12000002.
			CrossPromotionTextureID.Add(10000000+i);
			LordeTec.NetData.Instant.DownloadPictureLocalCache(Data.imgUrl[i],CrossPromotionTexture[i], CrossPromotionTextureID[i]);
			CrossPromotionExitTextureID.Add(11000000+i);
			// The variant URLs drop the extension and append "_EXIT.jpg" or "_ROOM.jpg".
			LordeTec.NetData.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Data.imgUrl[i]) + "_EXIT.jpg",CrossPromotionExitTexture[i], CrossPromotionExitTextureID[i]);
			CrossPromotionRoomTextureID.Add(12000000+i);
			LordeTec.NetData.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Data.imgUrl[i]) + "_ROOM.jpg",CrossPromotionRoomTexture[i], CrossPromotionRoomTextureID[i]);
		}
	}
}
