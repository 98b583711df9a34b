/*
 * Drives the invite/share popup. The constructor subscribes to ReferenceManager events and the
 * four buttons. InitData shows the loading animation and requests invite info;
 * OnReceiveInviteInfoData swaps in the loaded view and fills the progress bar and reward labels.
 * Each share button sends a link request and shows a loading screen. OnReceiveShareLinkData hides
 * that screen and opens the share with the link and the player's nickname.
 */
using UnityEngine;
using LordeTec;

public class ShareLinkPopupController : PopupController
{
	private ShareLinkPopupVP VP;

	public ShareLinkPopupController(ShareLinkPopupVP popupVP)
		: base(popupVP)
	{
		ReferenceManager.OpenShareLinkPopup += ShowView;
		ReferenceManager.InviteLinkData += OnReceiveShareLinkData;
		ReferenceManager.InviteInfoData += OnReceiveInviteInfoData;
		VP = popupVP;
		VP.KakaoInviteButton.Clicked += OnClickKakaoInvite;
		VP.TwitterInviteButton.Clicked += OnClickTwitterInvite;
		VP.GoogleInviteButton.Clicked += OnclickGoogleInvite;
		VP.BandInviteButton.Clicked += OnClickBandInvite;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenShareLinkPopup -= ShowView;
		ReferenceManager.InviteLinkData -= OnReceiveShareLinkData;
		base.Unsubscribe();
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
	}

	protected override void InitData()
	{
		base.InitData();
		VP.LoadingAnimation.SetActive(true);
		VP.FinishedLoading.SetActive(false);
		MonoSingleton<NetworkSession>.Instant.On_rq_invite_info();
	}

	private void OnReceiveInviteInfoData(rs_invite_info data)
	{
		if (IsActive)
		{
			VP.LoadingAnimation.SetActive(false);
			VP.FinishedLoading.SetActive(true);
			// The count is capped at the maximum. For example, 7 invites with a maximum of 5 gives
			// a fill of 1.0 and a current reward of 5 times the per-person reward.
			int num = data.inviteCount;
			if (num > data.maxInviteCount)
			{
				num = data.maxInviteCount;
			}
			VP.InviteRateSprite.fillAmount = (float)num / (float)data.maxInviteCount;
			VP.PerPersonRewardLabel.text = string.Format(Localization.Get("22000297"), data.inviteRewardAmount);
			VP.CurrentRewardCountLabel.text = (num * data.inviteRewardAmount).ToString();
			VP.TotalRewardCountLabel.text = (data.maxInviteCount * data.inviteRewardAmount).ToString();
			// Analytics log the raw inviteCount, not the capped value.
			FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite_Success.ToString(), data.inviteCount.ToString());
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite_Success.ToString(), data.inviteCount.ToString());
		}
	}

	private void OnClickKakaoInvite()
	{
		FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite.ToString(), "Kakao");
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite.ToString(), "Kakao");
		// Kakao requests an invite link, while the other buttons request a share link with a
		// numeric type.
		MonoSingleton<NetworkSession>.Instant.On_rq_invite_link();
		MonoSingleton<PopupManager>.Instant.AddLoadingScreen(false);
	}

	private void OnClickTwitterInvite()
	{
		MonoSingleton<NetworkSession>.Instant.On_rq_share_link(2);
		MonoSingleton<PopupManager>.Instant.AddLoadingScreen(false);
	}

	private void OnclickGoogleInvite()
	{
		FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite.ToString(), "Google");
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite.ToString(), "Google");
		MonoSingleton<NetworkSession>.Instant.On_rq_share_link(4);
		MonoSingleton<PopupManager>.Instant.AddLoadingScreen(false);
	}

	private void OnClickBandInvite()
	{
		FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite.ToString(), "Band");
		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_Invite.ToString(), "Band");
		MonoSingleton<NetworkSession>.Instant.On_rq_share_link(3);
		MonoSingleton<PopupManager>.Instant.AddLoadingScreen(false);
	}

	private void OnReceiveShareLinkData(rs_invite_link data)
	{
		// The loading screen is hidden before the checks, so it clears even on a failed result or
		// when the popup is inactive.
		MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
		if (IsActive && data.result == 1)
		{
			string nickName = MonoSingleton<NetData>.Instant.AccountProfile.account.nickName;
			// Type 1 maps to KakaoLink. Other types are converted to the enum by subtracting 10,
			// e.g. 12 becomes value 2.
			if (data.type == 1)
			{
				NORDEVEXAndroidManager.Instance.Open_SNS_ShareLink(SNS_SHARELINK_TYPE.KakaoLink, data.invitelink, nickName);
			}
			else
			{
				NORDEVEXAndroidManager.Instance.Open_SNS_ShareLink((SNS_SHARELINK_TYPE)(data.type - 10), data.invitelink, nickName);
			}
		}
	}
}
