/*
 * Runs the popup that shares one recorded shot clip to a cafe, to Facebook or to local storage.
 * ReferenceManager.OpenShotClipSavePopup shows the popup and fills it through SetPopup. For the
 * cafe and Facebook, a clip that already has a video ID is posted with a link; a recorded clip
 * without one first goes through Google OAuth and the upload callbacks, which retry or fall back
 * to a direct video post. Every successful path stores the share type and the clip's metadata on
 * NetData. When the model raises RS_ClipSharedResult, ResultUpdate reloads that metadata and
 * redraws the popup. isNeedCreateYoutubeChannel carries a callback result through to the step
 * after the share report.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LordeTec;
using System.IO;

public class MyShotClipSavePopupController : PopupController
{
	private MyShotClipSavePopupVP VP;
	private MyShotClipMenuModel Data;


	/// <summary>
	/// Set by an upload callback whose result contains "NeedCreateChannel", and cleared on each
	/// click or once the channel prompt is started.
	/// </summary>
	private bool isNeedCreateYoutubeChannel;

	public MyShotClipSavePopupController(MyShotClipSavePopupVP popupVP)
		: base(popupVP)
	{

		VP = popupVP;
		Data = UIModelManager.ShotClipModel;

		ReferenceManager.OpenShotClipSavePopup += SetPopup;
		Data.RS_ClipSharedResult += ResultUpdate;

		foreach (var btn in VP.buttons)
		{
			btn.Clicked += OnClickButton;
		}
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenShotClipSavePopup -= SetPopup;
		Data.RS_ClipSharedResult -= ResultUpdate;

		foreach (var btn in VP.buttons)
		{
			btn.Clicked -= OnClickButton;
		}

		base.Unsubscribe();
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		// The menu popup is shown again before this one closes.
		ReferenceManager.ShowShotClipMenuPopup();
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();
	}

	private void SetPopup(ShotMetaData data)
	{
		ShowView();
		SetButtonActive();

		VP.targetShotClip.SetData(data);
		VP.SetChatBox(Data.isFirstReward, Data.shotClipConfigData.rewardType, Data.shotClipConfigData.rewardAmount);
	}

	private void SetButtonActive()
	{
		if (!UIModelManager.ShotClipModel.isFacebookReviewed)
		{
			VP.chatBox.SetActive(true);
			VP.chatBoxLable_facebook.text = Localization.Get("22010123");
			VP.chatBoxLable_facebook.color = new Color32(0, 0, 0, 255);
		}
	}

	private void SetFacebookButtonActive(bool active)
	{
		if (!active)
		{
			VP.shareToFacebook.gameObject.SetActive(false);
			// With the Facebook button hidden, the other two buttons sit at ±130; with it shown,
			// they spread to ±200.
			VP.shareToCafe.transform.localPosition = new Vector3(-130, 0);
			VP.shareToLocal.transform.localPosition = new Vector3(130, 0);
		}
		else
		{
			VP.shareToFacebook.gameObject.SetActive(true);
			VP.shareToCafe.transform.localPosition = new Vector3(-200, 0);
			VP.shareToLocal.transform.localPosition = new Vector3(200, 0);
		}
	}

	private void OnClickButton()
	{
		isNeedCreateYoutubeChannel = false;

		for (int i = 0; i < VP.buttons.Length; i++)
		{
			// The button index follows the order of VP.buttons: 0 is the cafe, 1 is Facebook and 2
			// is local save.
			if (VP.buttons[i] == (UIButtonX)UIButton.current)
			{
				switch (i)
				{
					//share to Naver Cafe
					case 0:
						// A clip already shared to this target shows a notice instead of the
						// confirmation box.
						if (VP.targetShotClip.metaData.naverCount != 0)
						{
							AlreadyShared();
							return;
						}

						MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(ShareToCafe, null
							, Localization.Get("22010116")
							, Localization.Get("10200006")
							, Localization.Get("22000118"), true, true);
						break;

					//share to facebook
					case 1:
						if (VP.targetShotClip.metaData.facebookCount != 0)
						{
							AlreadyShared();
							return;
						}

						MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(ShareToFacebook, null
							, Localization.Get("22010116")
							, Localization.Get("10200006")
							, Localization.Get("22000118"), true, true);
						break;

					//save local
					case 2:
						ShareToLocal();
						break;

					default:
						LogFile.Write("Button number error");
						break;
				}
			}
		}
	}

	private void AlreadyShared()
	{
		MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null, Localization.Get("22010096"), Localization.Get("10200006"), true, true);
	}

	private string GetMetaVID()
	{
		// "null" is returned as text, and callers compare against that string when no clip or
		// video ID is found.
		string vidKey = "null";
		if (VP != null && VP.targetShotClip != null && VP.targetShotClip.metaData != null)
		{
			// selectedMetaIndex stays -1 when no model entry has the same serialNum, and that
			// index is then passed to GetShotRecordRootNode.
			MonoSingleton<FacebookPlatform>.Instant.selectedMetaIndex = -1;
			for (int idx = 0; idx < UIModelManager.ShotClipModel.metaData.Count; idx++)
			{
				if (UIModelManager.ShotClipModel.metaData[idx].serialNum == VP.targetShotClip.metaData.serialNum)
				{
					MonoSingleton<FacebookPlatform>.Instant.selectedMetaIndex = idx;
					break;
				}
			}

			SimpleJSON.JSONNode root = ShotRecordManager.Instant.GetShotRecordRootNode(MonoSingleton<FacebookPlatform>.Instant.selectedMetaIndex);
			vidKey = ShotRecordManager.Instant.GetRecordVID(root);
		}

		return vidKey;
	}

	IEnumerator _CreateYoutubeChannel_Naver()
	{
		// The one-second wait lets the share result message appear before the channel prompt.
		yield return new WaitForSeconds(1f);
		MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(() =>
		{
			Application.OpenURL("https://m.youtube.com/create_channel?chromeless=1&next=/channel_creation_done");
		}, null
			, Localization.Get("22010146")
			, Localization.Get("10200006")
			, Localization.Get("10500000"), false, true);
	}
	IEnumerator _CreateYoutubeChannel_Facebook()
	{
		yield return new WaitForSeconds(1f);
		MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(() =>
		{
			Application.OpenURL("https://m.youtube.com/create_channel?chromeless=1&next=/channel_creation_done");
		}, null
			, Localization.Get("22010147")
			, Localization.Get("10200006")
			, Localization.Get("10500000"), false, true);
	}

	/// <summary>
	/// The listener's arguments are ignored; any callback reports share type 1 for the current
	/// clip.
	/// </summary>
	private void _GLinkListenerDelegate(NCSDK_Manager.ListenerType type, params object[] obj)
	{
		var shareType = 1;
		LordeTec.NetData.Instant.shotClipShareType = shareType;
		LordeTec.NetData.Instant.latestShotMetaData = VP.targetShotClip.metaData;

		LordeTec.NetworkSession.Instant.On_rq_shot_clip_shared(VP.targetShotClip.metaData.serialNum, shareType);
		if (isNeedCreateYoutubeChannel)
		{
			isNeedCreateYoutubeChannel = false;
			MonoSingleton<NetData>.Instant.StartCoroutine(_CreateYoutubeChannel_Naver());
		}
	}

	private void YoutubeUploadCallback_NaverCafe(Facebook.Unity.IResult result)
	{
		LogFile.Write("Youtube callback " + result.RawResult);

		// "True" is checked first, so it takes priority over other keywords in the raw result. It
		// retries ShareToCafe, which looks up the video ID again.
		if (result.RawResult.Contains("True"))
		{
			ShareToCafe();
		}
		else if (result.RawResult.Contains("Cancel"))
		{
			// A cancelled upload falls back to posting the video without a link.
			ScriptSingleton<NCSDK_Manager>.Instant.ExecuteArticlePostWithVideo(_GLinkListenerDelegate);
		}
		else if (result.RawResult.Contains("NeedCreateChannel"))
		{
			isNeedCreateYoutubeChannel = true;
			ScriptSingleton<NCSDK_Manager>.Instant.ExecuteArticlePostWithVideo(_GLinkListenerDelegate);
		}
		else
		{
			// Any other result shows a notice, and the video post without a link runs once the box
			// is confirmed.
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(() =>
			{
				ScriptSingleton<NCSDK_Manager>.Instant.ExecuteArticlePostWithVideo(_GLinkListenerDelegate);
			},
			  Localization.Get("22010145")
			, Localization.Get("10200006"), false, true);
		}
	}

	private void ShareToCafe()
	{
		string vidKey = GetMetaVID();

		// Both the link post and the OAuth path need a recorded video; without one, only a message
		// is shown.
		if (!vidKey.Equals("null") && EveryplayManager.IsRecordedVideo())
		{
			MonoSingleton<FacebookPlatform>.Instant.SetYoutubeVideoID(vidKey);
			ScriptSingleton<NCSDK_Manager>.Instant.ExecuteArticlePostWithVideoLink(_GLinkListenerDelegate);
		}
		else if (EveryplayManager.IsRecordedVideo())
		{
			MonoSingleton<FacebookPlatform>.Instant.GoogleOauth(YoutubeUploadCallback_NaverCafe);
		}
		else
		{
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null
				, Localization.Get("22010102"), Localization.Get("10200006"), true, false);
		}
	}

	private void _FacebookPostVideo(Facebook.Unity.IResult result)
	{
		// Share type 2 marks a Facebook share in NetData and in the server request.
		var shareType = 2;
		LordeTec.NetData.Instant.shotClipShareType = shareType;
		LordeTec.NetData.Instant.latestShotMetaData = VP.targetShotClip.metaData;

		LordeTec.NetworkSession.Instant.On_rq_shot_clip_shared(VP.targetShotClip.metaData.serialNum, shareType);

		// When a channel is needed, its prompt replaces the success message.
		if (isNeedCreateYoutubeChannel)
		{
			isNeedCreateYoutubeChannel = false;
			MonoSingleton<NetData>.Instant.StartCoroutine(_CreateYoutubeChannel_Facebook());
		}
		else
		{
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null
			, Localization.Get("22010119"), Localization.Get("10200006"), false, true);
		}
	}
	private void _FacebookPostVideoSilent(Facebook.Unity.IResult result)
	{
		LogFile.Write("SilentPost : " + result.RawResult);

		// The video is posted whatever the silent link post returned; its result is only logged.
		MonoSingleton<FacebookPlatform>.Instant.PostVideo(_FacebookPostVideo);
	}

	private void YoutubeUploadCallback_Facebook(Facebook.Unity.IResult result)
	{
		LogFile.Write("Youtube callback Facebook " + result.RawResult);

		// Mirrors the cafe callback, but falls back to PostVideo with _FacebookPostVideo.
		if (result.RawResult.Contains("True"))
		{
			ShareToFacebook();
		}
		else if (result.RawResult.Contains("Cancel"))
		{
			MonoSingleton<FacebookPlatform>.Instant.PostVideo(_FacebookPostVideo);
		}
		else if (result.RawResult.Contains("NeedCreateChannel"))
		{
			isNeedCreateYoutubeChannel = true;
			MonoSingleton<FacebookPlatform>.Instant.PostVideo(_FacebookPostVideo);
		}
		else
		{
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(() =>
			{
				MonoSingleton<FacebookPlatform>.Instant.PostVideo(_FacebookPostVideo);
			},
			  Localization.Get("22010145")
			, Localization.Get("10200006"), false, true);
		}
	}

	private void ShareToFacebook()
	{
		//FB License check 
		if (!UIModelManager.ShotClipModel.isFacebookReviewed)
		{
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null
			, Localization.Get("22010123"), Localization.Get("10200006"), true, false);
			return;
		}

		string vidKey = GetMetaVID();

		if (!vidKey.Equals("null") && EveryplayManager.IsRecordedVideo())
		{
			MonoSingleton<FacebookPlatform>.Instant.SetYoutubeVideoID(vidKey);
			MonoSingleton<FacebookPlatform>.Instant.PostVideoWithLink(_FacebookPostVideoSilent);
		}
		else if (EveryplayManager.IsRecordedVideo())
		{
			MonoSingleton<FacebookPlatform>.Instant.GoogleOauth(YoutubeUploadCallback_Facebook);
		}
		else
		{
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null, Localization.Get("22010102")
				, Localization.Get("10200006"), true, false);
		}
	}

	private void ShareToLocal()
	{
		if (EveryplayManager.IsRecordedVideo())
		{
			string pathName = NORDEVEXAndroidManager.Instance.GetMoviesPath();
			// The movies folder is created if it is missing, before the video is copied into it.
			DirectoryInfo dictory = new DirectoryInfo(pathName);
			if (!dictory.Exists)
			{
				dictory.Create();
			}

			EveryplayManager.CopyToVideo();

			// Share type 0 marks a local save; no share request is sent to the server, and
			// Data.UpdateData is called instead.
			var shareType = 0;
			LordeTec.NetData.Instant.shotClipShareType = shareType;
			LordeTec.NetData.Instant.latestShotMetaData = VP.targetShotClip.metaData;

			Data.UpdateData();
		}
		else
		{
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null
			, Localization.Get("22010102"), Localization.Get("10200006"), true, false);
		}
	}

	private void ResultUpdate()
	{
		// Metadata comes from NetData, where the share paths stored it before the result arrived.
		VP.targetShotClip.metaData = LordeTec.NetData.Instant.latestShotMetaData;
		VP.SetChatBox(Data.isFirstReward, Data.shotClipConfigData.rewardType, Data.shotClipConfigData.rewardAmount);
		SetPopup(VP.targetShotClip.metaData);
	}
}
