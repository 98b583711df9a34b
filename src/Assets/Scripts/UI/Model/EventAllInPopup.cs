/*
 * Holds the data for a two-pack event popup: Set fills both pack slots from an rs_allin response,
 * starts each pack's image download and sets AllInPopupQueued so the controller knows to show it.
 */
using UnityEngine;

public sealed class EventAllInPack
{
    public string URL = null;
    public int ID = 0;
    public int ShopIndex = 0;
    public long ShopSerial = 0;
    public Textures Texture = new Textures();
}

public sealed class EventAllInPopupModel
{
    //변수//////////////////////////////////////////
    

    public bool AllInPopupQueued = false;
    public long RechargeGold = 0;
    /// <summary>
    /// Starts with two null slots; Set replaces both with new packs, so textures from an earlier
    /// call are dropped.
    /// </summary>
    public EventAllInPack[] EventAllIn = new EventAllInPack[2];


    //메소드////////////////////////////////////////
    public void Set(rs_allin Protocol)
    {
        

        for (int i=0; i< EventAllIn.Length; i++)
        {
            EventAllIn[i] = new EventAllInPack();
            // Gives slot 0 the ID 100000 and slot 1 the ID 100001; the controller matches these
            // against finished downloads.
            EventAllIn[i].ID = 100000 + i;
        }

        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS or the macOS editor, appends _IOS.jpg to the result of RemoveFileExtension
            // instead of using the link as sent.
            MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Protocol.imgLink) + "_IOS.jpg", EventAllIn[0].Texture, EventAllIn[0].ID);
        }
        else
        {
            MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(Protocol.imgLink, EventAllIn[0].Texture, EventAllIn[0].ID);
        }


        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Protocol.imgLink2) + "_IOS.jpg", EventAllIn[1].Texture, EventAllIn[1].ID);
        }
        else
        {
            MonoSingleton<LordeTec.NetData>.Instant.DownloadPictureLocalCache(Protocol.imgLink2, EventAllIn[1].Texture, EventAllIn[1].ID);
        }


        EventAllIn[0].ShopIndex = Protocol.shopIndex;
        EventAllIn[1].ShopIndex = Protocol.shopIndex2;
        RechargeGold = Protocol.rechargeGold;

        // The controller's ShowView clears this flag again.
        AllInPopupQueued = true;
    }


}
