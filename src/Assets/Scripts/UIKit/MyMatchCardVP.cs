using UnityEngine;
using LordeTec;

// 매칭 화면 내 카드 (왼쪽)
public class MyMatchCardVP : ViewPresentation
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
		OutsidePos = PositionAnimation.from;
		InsidePos = PositionAnimation.to;
	}

	public void MoveIn()
	{
		Show();
		Profile account = LordeTec.NetData.Instant.AccountProfile;
		NameLabel.text = account.account.nickName;
		GradeSprite.spriteName = GeneralUtils.GradeSprite(account.account.grade);
		LordeTec.NetData.Instant.GetMyMainPicture(ProfilePicture);
		ReplayTextBubbleGO.SetActive(false);
		TweenUtils.Set(PositionAnimation, OutsidePos, InsidePos, 0.25f, UITweener.Method.EaseOut);
	}

	public void MoveOut()
	{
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
