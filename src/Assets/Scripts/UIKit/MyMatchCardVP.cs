/*
 * Left card on the matching screen: MoveIn shows it, fills name, grade sprite and picture from the
 * player's own account profile, hides the replay bubble and slides the card in.
 */
using UnityEngine;
using LordeTec;

// 매칭 화면 내 카드 (왼쪽)
public class MyMatchCardVP : MatchCardVP
{
	public void MoveIn()
	{
		Show();
		Profile account = LordeTec.NetData.Instant.AccountProfile;
		NameLabel.text = account.account.nickName;
		GradeSprite.spriteName = GeneralUtils.GradeSprite(account.account.grade);
		LordeTec.NetData.Instant.GetMyMainPicture(ProfilePicture);
		ReplayTextBubbleGO.SetActive(false);
		Slide(true);
	}

	public void MoveOut()
	{
		Slide(false);
	}
}
