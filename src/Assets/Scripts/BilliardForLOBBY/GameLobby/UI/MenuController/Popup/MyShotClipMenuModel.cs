/*
 * Holds the data behind the shot clip popup: server config, up to ten clip entries read from
 * ShotRecordManager, banner pages and login event pages. ReferenceManager.ShotClipInfo triggers
 * SetModelData, which copies the config, reloads the clips, works out the reward flag and then
 * raises RS_Config for the controller. Share and save results bump a counter on the clip last
 * handled, reload everything and raise RS_ClipSharedResult. Per-URL do-not-show choices live in
 * PlayerPrefsX together with a month-day stamp.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using LordeTec;
using UnityEngine;
using System.IO;

public class MyShotClipMenuModel
{
    public delegate void _RS_Config();

    public event _RS_Config RS_Config;

    public void Receive_RS_Config()
    {
        if (RS_Config != null)
            RS_Config();
    }

    public delegate void _RS_ClipSharedResult();

    public event _RS_ClipSharedResult RS_ClipSharedResult;

    public void Receive_RS_ClipSharedResult()
    {
        if (RS_ClipSharedResult != null)
            RS_ClipSharedResult();
    }

    //=================================================================================
    // Networking DataParams
    //=================================================================================

    public int clipCount;
    /// <summary>
    /// Drives the reward hint in the popup; RewardSetting sets it each time the model reloads.
    /// </summary>
    public bool isFirstReward;
    public bool isFacebookReviewed;
    public ShotClipConfig shotClipConfigData;

    public List<ShotMetaData> metaData = new List<ShotMetaData>();

    /// <summary>
    /// Filled by Set(rs_shot_clip_info); each page's texture is filled later by its download.
    /// </summary>
    public BetterList<ShotClipBannerPage> BannerPages = new BetterList<ShotClipBannerPage>();


    public int CurrEventPageIndex;
    public BetterList<EventPage> EventPages = new BetterList<EventPage>();
    public bool addEvent;
    public bool addRedirectEvent;

    //=================================================================================
    // Constructor
    //=================================================================================

    public MyShotClipMenuModel()
    {
        ReferenceManager.ShotClipInfo += SetModelData;
        ReferenceManager.ShotClipShared += UpdateData;
        // Read once at construction, so RewardSetting uses the value from that moment.
        isFacebookReviewed = PAM.Instant.isShotMovieFacebookService();
    }

    //=================================================================================
    // Public & Protected Methods.
    //=================================================================================

    public void SetModelData()
    {
        // The order matters: the config and clips must be loaded before RewardSetting reads them
        // and before listeners are told through RS_Config.
        shotClipConfigData = NetData.Instant.shotClipConfig;
        LoadMetaData();
        RewardSetting();
        Receive_RS_Config();
    }

    private void RewardSetting()
    {
        // The flag is true only when the service flag is on, the config has no error, the reward
        // amount is non-zero and remainShareTime is 0; for example, amount 50 with remainShareTime
        // 120 gives false.
        if (!isFacebookReviewed)
        {
            isFirstReward = false;
            return;
        }

        if (!shotClipConfigData.shotClipConfigerror)
        {
            if (shotClipConfigData.rewardAmount == 0)
            {
                isFirstReward = false;
                return;
            }

            if (shotClipConfigData.remainShareTime == 0)
            {
                isFirstReward = true;
            }
            else
            {
                isFirstReward = false;
            }
        }
        else
        {
            isFirstReward = false;
        }
    }

    //=================================================================================
    // Private Methods
    //=================================================================================

    public void LoadMetaData()
    {
        // The list is rebuilt from scratch, so any ShotMetaData objects held elsewhere are no
        // longer in it.
        metaData.Clear();

        int count = ShotRecordManager.Instant.GetShotRecordCurrentCount();

        for (int i = 0, nloops = count; i < nloops; i++)
        {
            JSONNode node = ShotRecordManager.Instant.GetShotRecordRootNode(i);

            ShotMetaData child = new ShotMetaData();

            child.serialNum = ShotRecordManager.Instant.GetRecordSerial(node);
            child.naverCount = ShotRecordManager.Instant.GetNaverCafeCount(node);
            child.facebookCount = ShotRecordManager.Instant.GetFacebookCount(node);
            child.lacalSaveCount = ShotRecordManager.Instant.GetMovieLocalSaveCount(node);

            child.shotName = ShotRecordManager.Instant.GetRecordName(node);
            child.shotDate = ShotRecordManager.Instant.GetRecordCreateTime(node);

            // With the path set to null, its setter clears isScreenReady and the entry gets the
            // white placeholder texture.
            child.screenShotPath = null;

            if (string.IsNullOrEmpty(child.screenShotPath))
                child.screenShot = UIDefine.WhiteTexture;
            else
                child.screenShot = LoadPNG(child.screenShotPath);

            // Entries are added only while the list holds 9 or fewer, which caps it at 10; for
            // example, 12 stored records still give 10 entries.
            if (metaData.Count <= 9) metaData.Add(child);
            clipCount = this.metaData.Count;
        }
    }

    public void UpdateMetaData(int index)
    {
        // Refreshes the entry in place from the record at the same index; the index must be valid
        // for both the records and metaData.
        JSONNode node = ShotRecordManager.Instant.GetShotRecordRootNode(index);

        metaData[index].serialNum = ShotRecordManager.Instant.GetRecordSerial(node);
        metaData[index].naverCount = ShotRecordManager.Instant.GetNaverCafeCount(node);
        metaData[index].facebookCount = ShotRecordManager.Instant.GetFacebookCount(node);
        metaData[index].lacalSaveCount = ShotRecordManager.Instant.GetMovieLocalSaveCount(node);

        metaData[index].shotName = ShotRecordManager.Instant.GetRecordName(node);
        metaData[index].shotDate = ShotRecordManager.Instant.GetRecordCreateTime(node);
        
        metaData[index].screenShotPath = null;
        
        if (string.IsNullOrEmpty(metaData[index].screenShotPath))
            metaData[index].screenShot = UIDefine.WhiteTexture;
        else
            metaData[index].screenShot = LoadPNG(metaData[index].screenShotPath);
    }

    public static Texture2D LoadPNG(string filePath)
    {

        Texture2D tex = null;
        // Returns null when the file is missing; the 2x2 size is only a starting size, because
        // LoadImage resizes the texture to the image it decodes.
        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }
        return tex;
    }

    public void UpdateData(rs_shot_clip_shared Protocol)
    {
        PopupManager.Instant.AllowInput();

        // Expects latestShotMetaData to be set; it is matched by serialNum, the last match wins,
        // and 0 is used when nothing matches.
        ShotMetaData shotMetaData = NetData.Instant.latestShotMetaData;

        int index = 0;
        for (int i = 0; i < metaData.Count; i++)
        {
            if (metaData[i].serialNum == shotMetaData.serialNum) index = i;
        }
        Debug.Log(index);
        // Share type 1 and 2 each bump a different share counter on the stored record; any other
        // value changes no counter.
        switch (NetData.Instant.shotClipShareType)
        {
            case 1: ShotRecordManager.Instant.IncNaverCafeCount(index); break;
            case 2: ShotRecordManager.Instant.IncFacebookCount(index); break;
        }

        foreach (ShotMetaData child in metaData)
        {
            if (child.isScreenReady) continue;
            child.screenShot = LoadPNG(child.screenShotPath);
        }

        // The list is rebuilt here, so the latest clip is taken again from the new list at the
        // same index.
        SetModelData();

        NetData.Instant.latestShotMetaData = metaData[index];

        // The toast is shown only for result 0; other results just refresh the data.
        if (Protocol.result == 0)
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010099"));

        if (RS_ClipSharedResult != null)
            Receive_RS_ClipSharedResult();
    }

    public void UpdateData()
    {
        PopupManager.Instant.AllowInput();

        ShotMetaData shotMetaData = NetData.Instant.latestShotMetaData;

        int index = 0;
        for (int i = 0; i < metaData.Count; i++)
        {
            if (metaData[i].serialNum == shotMetaData.serialNum) index = i;
        }
        Debug.Log(index);

        // Counts a local save on the matched record, then reloads the same way as the share
        // overload.
        ShotRecordManager.Instant.IncMovieLocalSaveCount(index);

        foreach (ShotMetaData child in metaData)
        {
            if (child.isScreenReady) continue;
            child.screenShot = LoadPNG(child.screenShotPath);
        }

        SetModelData();

        NetData.Instant.latestShotMetaData = metaData[index];

        if (RS_ClipSharedResult != null)
            Receive_RS_ClipSharedResult();
    }

    private string ImportScreenShot(string screenShotPath)
    {
        string path = screenShotPath;

        // Returns the path when it has text; otherwise it shows a toast and returns null.
        if(string.IsNullOrEmpty(path))
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22010101"));
        else
            return path;

        return null;
    }

    public void Set(rs_shot_clip_info Protocol)
    {
        BannerPages.Clear();
        for (int i = 0; i < Protocol.bannerURL.Count; i++)
        {
            ShotClipBannerPage page = new ShotClipBannerPage();
            // The ID ends up as i + 33000; for example, the third URL (i = 2) gets 33002, and the
            // download uses that same value.
            page.ID = i + 3000;

            // A URL that contains an image extension has it replaced by "_banner.jpg"; any other
            // URL just gets ".jpg" appended.
            if (Protocol.bannerURL[i].Contains(".jpg") || Protocol.bannerURL[i].Contains(".jpeg") || Protocol.bannerURL[i].Contains(".png"))
            {
                NetData.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Protocol.bannerURL[i]) + "_banner.jpg", page.BannerTexture, page.ID + 30000);
                page.URL = Protocol.bannerURL[i];
                page.ID = page.ID + 30000;
                page.DoNotShow = GetEventPageDoNotShow(Protocol.bannerURL[i]);
            }
            else
            {
                NetData.Instant.DownloadPictureLocalCache(Protocol.bannerURL[i] + ".jpg", page.BannerTexture, page.ID + 30000);
                page.URL = Protocol.bannerURL[i];
                page.ID = page.ID + 30000;
                page.DoNotShow = GetEventPageDoNotShow(Protocol.bannerURL[i]);
            }

            BannerPages.Add(page);
        }
    }

    public void Set(rs_login_event_data Protocol)
    {
        // The list is cleared only when neither flag is set, so a response that arrives while the
        // other flag is set adds to the existing pages.
        if (!addEvent && !addRedirectEvent)
       {
            EventPages.Clear();
        }
        
        addEvent = true;
        for (int i = 0; i < Protocol.types.Count; i++)
        {
           // Only entries of type 1 become pages; their IDs still come from the original position
           // i, so they may skip numbers.
           if (Protocol.types[i] != 1)
                continue;

            EventPage page = new EventPage();
            page.ID = i + 1000;
            
            if ( Protocol.msgs[i].Contains (".jpg" ) || Protocol.msgs[i].Contains (".jpeg" ) || Protocol.msgs[i].Contains (".png" ) )
            {
                NetData.Instant.DownloadPictureLocalCache(Protocol.msgs[i], page.Texture, page.ID);
                // The full image is cached under the page ID and its banner variant under ID +
                // 10000, so the two downloads do not collide.
                NetData.Instant.DownloadPictureLocalCache(GeneralUtils.RemoveFileExtension(Protocol.msgs[i]) + "_banner.jpg", page.BannerTexture, page.ID + 10000);
                page.URL = Protocol.msgs[i];
                page.DoNotShow = GetEventPageDoNotShow(Protocol.msgs[i]);
            }
            else
            {
                page.Message = Protocol.msgs[i];
                page.DoNotShow = false;
            }

            page.Time = GeneralUtils.GetEventShortDate(Protocol.beginDate[i]) + " ~ " + GeneralUtils.GetEventShortDate(Protocol.endDate[i]);
            page.Popularity = "HOT";
            page.Title = Protocol.titles[i];
            
            EventPages.Add(page);
        }

        // Once both flags are set, both are cleared so the next round of responses starts from an
        // empty list.
        if (addEvent && addRedirectEvent)
        {
            addEvent = false;
            addRedirectEvent = false;
        }
    }

   public void SetEventPageDoNotShow(string key, bool doNotShow)
   {
       PlayerPrefsX.SetBool(key, doNotShow);
       // The stamp is month * 100 + day; for example, 5 November gives 1105.
       PlayerPrefsX.SetInt(key + "date", DateTime.Now.Month * 100 + DateTime.Now.Day);
   }

   private bool GetEventPageDoNotShow(string key)
   {
       if (!PlayerPrefsX.GetBool(key, false)) return false;

       // The stored flag counts only on the day it was saved; on any other month-day the page
       // shows again.
       return PlayerPrefsX.GetInt(key + "date") == DateTime.Now.Month * 100 + DateTime.Now.Day;
   }

   public void ForceReturnToPopup()
   {
       UIControllerManager.Instant.Matching1v1Controller.HideView();
       ReferenceManager.ShowMainLobbyMenu();

       ReferenceManager.ShowShotClipMenuPopup();
       // With no latest clip the first entry is used, so metaData must hold at least one clip
       // here.
       if (NetData.Instant.latestShotMetaData == null)
           ReferenceManager.ShowShotClipSavePopup(UIModelManager.ShotClipModel.metaData[0]);
       else
           ReferenceManager.ShowShotClipSavePopup(NetData.Instant.latestShotMetaData);
   }
}
