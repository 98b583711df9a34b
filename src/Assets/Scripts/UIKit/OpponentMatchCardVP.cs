using UnityEngine;
using LordeTec;

// 매칭 화면 상대 카드 (오른쪽)
public class OpponentMatchCardVP : ViewPresentation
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
	[HideInInspector] public bool IsMoveIn;

	protected override void UnityAwake()
	{
		base.UnityAwake();
		OutsidePos = PositionAnimation.from;
		InsidePos = PositionAnimation.to;
	}

	public void MoveIn()
	{
		Show();
		IsMoveIn = true;
		MatchPlayerInfo opponent = LordeTec.NetData.Instant.MatchPlayer2;
		NameLabel.text = opponent.nickName;
		GradeSprite.spriteName = GeneralUtils.GradeSprite(opponent.grade);
		LordeTec.NetData.Instant.GetOtherPricture(ProfilePicture, opponent.avatar, opponent.profileURL);
		ReplayTextBubbleGO.SetActive(false);
		TweenUtils.Set(PositionAnimation, OutsidePos, InsidePos, 0.25f, UITweener.Method.EaseOut);
	}

	public void MoveOut()
	{
		if (!IsMoveIn)
			return;
		IsMoveIn = false;
		TweenUtils.Set(PositionAnimation, InsidePos, OutsidePos, 0.25f, UITweener.Method.EaseIn);
	}

	public override void Hide()
	{
		IsMoveIn = false;
		base.Hide();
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
