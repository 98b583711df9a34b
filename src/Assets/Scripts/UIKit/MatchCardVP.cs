/*
 * Shared base for the two player cards on the matching screen. On Awake it takes its position
 * tween's from and to as the outside and inside spots, slides between them in 0.25 s, and fades in
 * a money line showing the prize won or the entry fee paid.
 */
using UnityEngine;
using LordeTec;

// 매칭 화면 카드 (내 카드, 상대 카드 공통) : 들어오고 나가는 이동, 상금/참가비 표시
public class MatchCardVP : ViewPresentation
{
	public UITexture ProfilePicture;
	public UILabel NameLabel;
	public UISprite GradeSprite;
	public UILabel PrizeMoney;
	public TweenAlpha PrizeMoneyFadeAnimation;
	public GameObject ReplayTextBubbleGO;
	public UILabel ReplayTextLabel;
	public TweenPosition PositionAnimation;

	[HideInInspector] public Vector3 InsidePos;
	[HideInInspector] public Vector3 OutsidePos;

	protected override void UnityAwake()
	{
		base.UnityAwake();
		// Read once here, so the inspector values of PositionAnimation define both ends; later
		// Slide calls overwrite the tween's from and to but not these copies.
		OutsidePos = PositionAnimation.from;
		InsidePos = PositionAnimation.to;
	}

	protected void Slide(bool moveIn)
	{
		if (moveIn)
			TweenUtils.Set(PositionAnimation, OutsidePos, InsidePos, 0.25f, UITweener.Method.EaseOut);
		else
			TweenUtils.Set(PositionAnimation, InsidePos, OutsidePos, 0.25f, UITweener.Method.EaseIn);
	}

	// 승리 : 상금, 패배 : 참가비
	public void PrizeMoneyAnimation(bool won)
	{
		if (won)
			PrizeMoney.text = "+" + LordeTec.NetData.Instant.MatchPrizeMoney;
		else
			PrizeMoney.text = "-" + GeneralUtils.MoneyLimitParse(LordeTec.NetData.Instant.MatchEntryFee);
		TweenUtils.Set(PrizeMoneyFadeAnimation, 0f, 1f, 0.5f, UITweener.Method.EaseIn);
	}
}
