/*
 * Drives the popup that lists the player's saved shot clips. The constructor subscribes to view
 * buttons, the shared model's RS_Config event, banner download completions and the open-popup
 * request. ShowView asks the server for clip info, and the model answers through RS_Config, which
 * reaches SetPopupData. SetPopupData rebuilds one grid item per clip, fills the banner and shows
 * the reward hint. Clicking an item marks it selected through SetFocus, and the delete and play
 * buttons then act on every selected item. The banner flips endlessly through a pair of tween
 * steps that hand off to each other.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using LordeTec;
using UnityEngine;

public class MyShotClipMenuController : PopupController
{
    MyShotClipMenuVP VP;
    MyShotClipMenuModel Data;

    //=================================================================================
    // Instructor
    //=================================================================================

    public MyShotClipMenuController(MyShotClipMenuVP popupVP)
        : base(popupVP)            // Must input down of instantiated UIViewParams class.
    {
        VP = popupVP;
        // The model instance is shared through UIModelManager, so its events and lists outlive
        // this controller; Unsubscribe must detach from it.
        Data = UIModelManager.ShotClipModel;

        // Each finished download retries the banner, because banner textures arrive asynchronously
        // after the clip info.
        NetData.FinishedDownload += SetEventPageImg;

        ReferenceManager.OpenShotClipMenuPopup += ShowView;
        VP.openCafe.Clicked += OnClickOpenCafeButton;
        VP.cafeContest.Clicked += OnClickCafeContestButton;
        VP.weekelyShotClip.Clicked += OnClickWeekelyShopClipButton;

        VP.deleateButton.Clicked += OnClickDeleateButton;
        VP.playClipButton.Clicked += OnClickPlayClipButton;

        Data.RS_Config += SetPopupData;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenShotClipMenuPopup -= ShowView;
        NetData.FinishedDownload -= SetEventPageImg;

        if (VP != null && VP.gridTransform != null)
        {
            for (int i = 0; i < VP.gridTransform.childCount; i++)
            {
                // Grid item i is child i of gridTransform, so this detaches SetFocus from every
                // item that SetScrollItem created.
                VP.shotClipVP[i].button.Clicked -= SetFocus;
            }

            VP.openCafe.Clicked -= OnClickOpenCafeButton;
            VP.cafeContest.Clicked -= OnClickCafeContestButton;
            VP.weekelyShotClip.Clicked -= OnClickWeekelyShopClipButton;

            VP.deleateButton.Clicked -= OnClickDeleateButton;
            VP.playClipButton.Clicked -= OnClickPlayClipButton;
        }

        if (Data != null)
        {
            Data.RS_Config -= SetPopupData;
        }

        base.Unsubscribe();
    }

    public override void ShowView()
    {
        // The request goes out before the base view opens; the popup keeps showing its loading
        // state until RS_Config fires.
        MonoSingleton<NetworkSession>.Instant.On_rq_shot_clip_info();

        base.ShowView();

        FlurryEvent.SendFlurryEvent(LOBBY.Video.EventName, LOBBY.Video.Name.Video.ToString(), "Click");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Video.EventName, LOBBY.Video.Name.Video.ToString(), "Click");
    }

    public override void HideView()
    {
        ResetScrollItem();
        base.HideView();
    }

    protected override void InitData()
    {
        // The white texture marks the banner as not yet chosen, which SetEventPageImg checks
        // before picking one.
        VP.eventPageImg.mainTexture = UIDefine.WhiteTexture;
        VP.LoadingAnimation.SetActive(true);
        VP.objects.SetActive(false);

        base.InitData();
    }

    //=================================================================================
    // Private Methods
    //=================================================================================

    private void SetPopupData()
    {
        // Runs when the model raises RS_Config, after it has reloaded metaData and the reward
        // flag.
        VP.LoadingAnimation.SetActive(false);
        VP.objects.SetActive(true);

        VP.hashTag.text = Data.shotClipConfigData.hashTag;
        SetScrollItem(Data.metaData.Count);

        SetEventPageImg();

        SetReward();
    }

    private void SetReward()
    {
        VP.SetChatBox(Data.isFirstReward, Data.shotClipConfigData.rewardType, Data.shotClipConfigData.rewardAmount);
    }

    private void SetAppLink()
    {
    }

    private void SetScrollItem(int clipCount)
    {
        // Existing items are destroyed and rebuilt on every call, so handlers attached to old
        // items go away with them.
        NGUITools.DestroyChildren(VP.gridTransform);
        if (clipCount == 0)
        {
            VP.shotClipGuide.SetActive(true);
            VP.gridTransform.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            VP.shotClipGuide.SetActive(false);
            for (int i = 0; i < clipCount; i++)
            {
                // Each new item is parented to the grid, so index i of shotClipVP is the item just
                // created and matches metaData[i].
                GameObject shotClip = MonoSingleton<NetData>.Instant.Instantiater(VP.ShotClipTemplate);
                Transform shotClipChild = shotClip.transform;
                shotClipChild.name = string.Format("ClipClild_{0}", i);
                shotClipChild.parent = VP.gridTransform;
                shotClipChild.localScale = Vector3.one;
                shotClipChild.localPosition = Vector3.zero;

                VP.shotClipVP[i].gameObject.SetActive(true);
                VP.shotClipVP[i].isSelected = false;

                VP.shotClipVP[i].SetData(Data.metaData[i]);
                VP.shotClipVP[i].button.Clicked += SetFocus;
                // SetName without arguments is added to each item's submit list; ResetScrollItem
                // removes it again when the view hides.
                EventDelegate.Add(VP.shotClipVP[i].ClipName.onSubmit, SetName);
            }
            VP.gridTransform.GetComponent<UIGrid>().Reposition();

            // Three or fewer items are reset to the start and scrolling is turned off; with four
            // or more, scrolling stays on.
            if (clipCount <= 3)
            {
                VP.scrollView.ResetPosition();
                VP.scrollView.enabled = false;
            }
            else
            {
                VP.scrollView.enabled = true;
            }
        }
    }

    /// <summary>
    /// Reuses the existing grid items instead of rebuilding them: every item is hidden and cleared,
    /// then the first clipCount items are refilled.
    /// </summary>
    private void SetScrollItem()
    {
        if (Data.metaData.Count > 0)
        {
            if (Data.metaData.Count <= 3)
            {
                VP.scrollView.ResetPosition();
                VP.scrollView.enabled = false;
            }
            else
            {
                VP.scrollView.enabled = true;
            }



            for (int i = 0; i < VP.gridTransform.childCount; i++)
            {
                VP.shotClipVP[i].gameObject.SetActive(false);
                VP.shotClipVP[i].isSelected = false;
                VP.shotClipVP[i].metaData = null;
            }

            // Setting scroll, Unactive extra item, Enactive with metaData
            for (int i = 0; i < Data.clipCount; i++)
            {
                VP.shotClipVP[i].gameObject.SetActive(true);
                VP.shotClipVP[i].isSelected = false;

                VP.shotClipVP[i].SetData(Data.metaData[i]);
            }
        }
        else
        {
            for (int i = 0; i < VP.gridTransform.childCount; i++)
            {
                VP.shotClipVP[i].gameObject.SetActive(false);
                VP.shotClipVP[i].isSelected = false;
                VP.shotClipVP[i].metaData = null;
            }
        }
    }

    /// <summary>
    /// Redraws one item from metaData after its entry is refreshed; the index must exist in both
    /// the grid and the list.
    /// </summary>
    private void UpdateScrollItem(int index)
    {
        VP.shotClipVP[index].SetData(Data.metaData[index]);
    }

    private void ResetScrollItem()
    {
        // With no model or no clips, there are no submit handlers to remove.
        if (Data == null)
            return;

        int count = Data.clipCount;

        if (count == 0)
            return;

        for (int i = 0; i < count; i++)
        {
            EventDelegate.Remove(VP.shotClipVP[i].ClipName.onSubmit, SetName);
        }
    }

    private void SetEventPageImg()
    {
        // Skips the work while the popup is closed; InitData restores the white texture so the
        // next open can pick a banner.
        if (!IsActive) return;

        // Once a real banner is shown, later download completions leave it alone and do not start
        // a second rotation.
        if (VP.eventPageImg.mainTexture != UIDefine.WhiteTexture) return;

        // The loop keeps overwriting the texture, so the last banner that has already loaded is
        // the one shown.
        for (int i = 0; i < Data.BannerPages.size; i++)
        {
            if (Data.BannerPages[i].BannerTexture.Texture == UIDefine.WhiteTexture) continue;

            VP.eventPageImg.mainTexture = Data.BannerPages[i].BannerTexture.Texture;
        }

        FirstRotation();
    }

    /// <summary>
    /// Shows the loaded banner whose ID matches; banners still on the white texture are skipped.
    /// </summary>
    private void SetEventPageImg(int id)
    {
        if (!IsActive) return;

        for (int i = 0; i < Data.BannerPages.size; i++)
        {
            if (Data.BannerPages[i].BannerTexture.Texture == UIDefine.WhiteTexture) continue;

            if (Data.BannerPages[i].ID == id)
                VP.eventPageImg.mainTexture = Data.BannerPages[i].BannerTexture.Texture;
        }
    }

    private void UpdataEventPageImg()
    {
        // The integer Range excludes its upper bound, so with 4 banners the index is 0 to 3; with
        // 0 banners the loop below never runs and the image stays.
        int index = UnityEngine.Random.Range(0, Data.BannerPages.size);
        for (int i = 0; i < Data.BannerPages.size; i++)
        {
            if (i != index)
                continue;

            ShotClipBannerPage page = Data.BannerPages[i];
            VP.eventPageImg.mainTexture = page.BannerTexture.Texture;
            break;
        }
    }

    /// <summary>
    /// First half of the flip: after a 5 s pause the banner turns edge-on to 90° over 0.5 s.
    /// </summary>
    private void FirstRotation()
    {
        VP.tweenRot.from = Vector3.zero;
        VP.tweenRot.to = new Vector3(90f, 0f);
        VP.tweenRot.delay = 5f;
        VP.tweenRot.duration = 0.5f;
        VP.tweenRot.enabled = true;
        VP.tweenRot.ResetToBeginning();
        // Registered as one-shot, so each finish triggers exactly the next step, and the two
        // methods alternate without piling up handlers.
        EventDelegate.Add(VP.tweenRot.onFinished, SecondRotation, true);
    }

    private void SecondRotation()
    {
        // The image is swapped while the banner is edge-on at 90°, so the change is hidden before
        // it turns back to face the player.
        UpdataEventPageImg();
        VP.tweenRot.from = new Vector3(90f, 0f);
        VP.tweenRot.to = Vector3.zero;
        VP.tweenRot.delay = 0f;
        VP.tweenRot.duration = 0.5f;
        VP.tweenRot.enabled = true;
        VP.tweenRot.ResetToBeginning();
        EventDelegate.Add(VP.tweenRot.onFinished, FirstRotation, true);
    }

    private void SetFocus()
    {
        for (int i = 0; i < Data.clipCount; i++)
        {
            // UIButton.current is the button that fired the click, so only that item becomes
            // selected and all others are cleared.
            if (VP.shotClipVP[i].button == (UIButton.current as UIButtonX))
            {
                VP.shotClipVP[i].isSelected = true;
            }
            else
            {
                VP.shotClipVP[i].isSelected = false;
            }
        }
    }

	private void SetName( int index )
	{
		// An unchanged name is ignored, so submitting without edits writes nothing.
		if( VP.shotClipVP[ index ].ClipName.value == Data.metaData[ index ].shotName )
			return;

		// The record is renamed first, so UpdateMetaData rereads the new name from the stored
		// record.
		ShotRecordManager.Instant.RecordRename( index, VP.shotClipVP[ index ].ClipName.value );
		Data.UpdateMetaData( index );
		UpdateScrollItem( index );
	}

	private void SetName()
	{
        // The submit handler takes no index, so every clip is compared and only the ones whose
        // label differs are renamed.
        for( int i = 0; i < Data.metaData.Count; ++i )
            SetName( i );
	}

    private void OnClickOpenCafeButton()
    {
        ScriptSingleton<NCSDK_Manager>.Instant.ExecuteNotice();
    }

    private void OnClickCafeContestButton()
    {
        // An empty or missing URL makes the button do nothing.
        string cafeContestURL = Data.shotClipConfigData.cafeURL;
        if (string.IsNullOrEmpty(cafeContestURL))
            return;

        Application.OpenURL(cafeContestURL);
    }

    private void OnClickWeekelyShopClipButton()
    {
        string weekelyShopClipURL = Data.shotClipConfigData.facebookURL;
        if (string.IsNullOrEmpty(weekelyShopClipURL))
            return;

        Application.OpenURL(weekelyShopClipURL);
    }

    private void OnClickDeleateButton()
    {
        // DataDeleate runs only if the player confirms; the cancel action is null.
        PopupManager.Instant.AddMsgBoxOkCancel(DataDeleate, null,
            Localization.Get("22010118") /*Delete these video files*/,
            Localization.Get("10200006") /*Confirm*/,
            Localization.Get("22000118") /*Cancel*/,
            true,
            true);
    }

    private void DataDeleate()
    {
        for (int i = 0; i < Data.clipCount; i++)
        {
            if (VP.shotClipVP[i].isSelected)
            {
                ShotRecordManager.Instant.RemoveShotRecord(i);
                Data.metaData.RemoveAt(i);
            }
        }
        // The count is reset from the list and the grid is rebuilt, so items and metaData line up
        // again.
        Data.clipCount = Data.metaData.Count;
        SetScrollItem(Data.clipCount);
    }

    private void OnClickPlayClipButton()
    {
        // On unsupported devices, only a message box is shown and no clip starts.
        if (EveryplayManager.IsSupported() == false)
        {
            string message = Localization.Get ("22010122"); // in-game video download does not supported this device
			PopupManager.Instant.AddMsgBoxOk( null, message, Localization.Get( "10200006" ), false, true );
            return;
        }
        for (int i = 0; i < Data.clipCount; i++)
        {
            if (VP.shotClipVP[i].isSelected)
            {
                // A null node skips the game start, but the selected clip is still recorded as the
                // latest below.
                JSONNode node = ShotRecordManager.Instant.GetShotRecordRootNode(i);
                if (node != null)
                {
                    GlobalGameData.Instant.CurrentRoomIndex = ShotRecordManager.Instant.GetShotRecordRoomIndex(node);
                    GlobalGameData.Instant.gameMode = ShotRecordManager.Instant.GetShotRecordGameMode(node);
                    GlobalGameData.Instant.matchType = ShotRecordManager.Instant.GetShotRecordMatchType(node);
                    NetData.Instant.MatchEntryFee = ShotRecordManager.Instant.GetShotRecordMatchEntryFee(node);

                    // The room, mode, match type and fee are copied from the record into global
                    // state first, so the replay starts with the recorded match settings.
                    ShotRecordManager.Instant.SetReplyRootNode(node);
                    NetData.Instant.ResetChampionMatchInfo();
                    // Champion info is reset for every replay and filled with the recorded rule
                    // and goal score only for three-cushion champion rooms.
                    if (RoomUtils.Is3CushionChampion() == true)
                    {
                        NetData.Instant.AssionChampionMatchInfo(
                              roomRule: ShotRecordManager.Instant.GetRoomRule(node)
                            , targetSocre: ShotRecordManager.Instant.GetGoalScore(node) );
                    }
                    GeneralUtils.GameStart(true, false);

                }
                NetData.Instant.latestShotMetaData = VP.shotClipVP[i].metaData;
            }
        }
    }
}
