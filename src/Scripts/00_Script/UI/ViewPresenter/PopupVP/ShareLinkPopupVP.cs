/*
 * Exposes the share popup's NGUI widgets: four invite buttons, the invite progress fill sprite,
 * three reward labels, and the loading and finished objects that ShareLinkPopupController toggles.
 */
using UnityEngine;

public class ShareLinkPopupVP : PopupVP
{
	[Header("Buttons")]
	public UIButtonX KakaoInviteButton;

	public UIButtonX TwitterInviteButton;

	public UIButtonX GoogleInviteButton;

	public UIButtonX BandInviteButton;

	[Header("Sprite")]
	public UISprite InviteRateSprite;

	[Header("Labels")]
	public UILabel PerPersonRewardLabel;

	public UILabel CurrentRewardCountLabel;

	public UILabel TotalRewardCountLabel;

	[Header("GameObjects")]
	public GameObject LoadingAnimation;

	public GameObject FinishedLoading;
}
