/*
 * Holds the widgets of the one-on-one matching screen and drives a few of them itself: a room logo
 * set on data init and faded out on request, an mm:ss wait timer advanced each frame while active,
 * and a lazy lookup of the reward cards.
 */
using UnityEngine;

// 1:1 매칭 화면
public class Matching1v1VP : ViewPresentation
{
	[Header("Buttons")]
	public UIButtonX ExitButton;
	public UIButtonX ReadyButton;
	public UIButtonX ReplayButton;
	public UIButtonX TournamentFollowButton;
	public UIButtonX LvlUpButton;
	public UIButtonX ShareButton;
	public UISprite LvlUpButtonSprite;
	public GameObject LvlUpButtonFX;

	[Header("Result")]
	public GameObject WinnerLabelGO;
	public TweenPosition WinnerLabelAnimation;
	public GameObject MatchScoreGO;
	public UILabel MyMatchScore;
	public UILabel OpponentMatchScore;
	public GameObject Rewards;

	[Header("Room")]
	public UITexture RoomLogo;
	public TweenAlpha RoomLogoFadeAnimation;
	public UILabel MatchTimerLabel;

	private MatchRewardItemCard[] itemCards;
	private bool matchTimerActive;
	private float matchTime;

	public MatchRewardItemCard[] ItemCards()
	{
		// Looked up once and cached; Rewards needs at least five children, because GetChild throws
		// past the last one, and the first five are taken in order.
		if (itemCards != null)
			return itemCards;

		itemCards = new MatchRewardItemCard[5];
		for (int i = 0; i < 5; i++)
		{
			itemCards[i] = Rewards.transform.GetChild(i).GetComponent<MatchRewardItemCard>();
		}
		return itemCards;
	}

	protected override void InitData()
	{
		base.InitData();
		RoomLogo.mainTexture = RoomUtils.RoomLogoTexture();
		RoomLogo.alpha = 1f;
	}

	protected override void UnityUpdate()
	{
		base.UnityUpdate();
		if (!matchTimerActive)
			return;

		matchTime += Time.deltaTime;
		// Truncated to whole seconds, e.g. 125.7 s shows "02:05"; from 100 minutes on D2 widens,
		// giving "100:00".
		int seconds = (int)matchTime;
		MatchTimerLabel.text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
	}

	// 매칭 대기 시간 표시
	public void MatchTimerStart()
	{
		matchTime = 0f;
		matchTimerActive = true;
		MatchTimerLabel.gameObject.SetActive(true);
		MatchTimerLabel.text = "00:00";
	}

	public void MatchTimerStop()
	{
		matchTimerActive = false;
		MatchTimerLabel.gameObject.SetActive(false);
	}

	public void FadeOutRoomLogo()
	{
		TweenUtils.Set(RoomLogoFadeAnimation, 1f, 0f, 0.3f, UITweener.Method.EaseOut);
	}
}
