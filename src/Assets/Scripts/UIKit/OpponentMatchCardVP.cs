/*
 * Right card on the matching screen, filled from the second match player. IsMoveIn lets MoveOut
 * slide only once after each MoveIn, and Hide clears the flag so a hidden card is not slid out.
 */
using UnityEngine;
using LordeTec;

// 매칭 화면 상대 카드 (오른쪽)
public class OpponentMatchCardVP : MatchCardVP
{
	[HideInInspector] public bool IsMoveIn;

	public void MoveIn()
	{
		Show();
		IsMoveIn = true;
		MatchPlayerInfo opponent = LordeTec.NetData.Instant.MatchPlayer2;
		NameLabel.text = opponent.nickName;
		GradeSprite.spriteName = GeneralUtils.GradeSprite(opponent.grade);
		LordeTec.NetData.Instant.GetOtherPricture(ProfilePicture, opponent.avatar, opponent.profileURL);
		ReplayTextBubbleGO.SetActive(false);
		Slide(true);
	}

	public void MoveOut()
	{
		if (!IsMoveIn)
			return;
		IsMoveIn = false;
		Slide(false);
	}

	public override void Hide()
	{
		IsMoveIn = false;
		base.Hide();
	}
}
