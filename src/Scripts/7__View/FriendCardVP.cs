/*
 * Fills a friend row from the parallel arrays in FriendTypes at one index: name, level title,
 * level, score, grade sprite, profile picture and border. The row's transform and the profile
 * picture's first child are renamed to the friend's serial, and the challenge button's ID holds
 * that serial for the click handler.
 */
using UnityEngine;
using LordeTec;

public class FriendCardVP : MonoBehaviour
{
	public UILabel  FriendName;
	public UILabel  FriendRank;
	public UILabel  FriendLvl;
	public UILabel  WinMoney;
	public UISprite PlayerLvl;
	public UITexture ProfileImage;
	public UISprite  ProfileBorder;
	public UIButtonX  ChallengeButton;

	public int RealIndex;

	/// <summary>
	/// Guards the challenge-button subscription so repeated Set calls add the handler only once.
	/// </summary>
	private bool firstInit = true;

	public virtual void Set(FriendTypes data, int index)
	{
		transform.name           = data.userSerial[index].ToString();
		RealIndex                = index;
		FriendName.text          = data.nickName[index];
		FriendRank.text          = TableUtil.lvlTable(data.lvl[index]).lvl_Title;
		FriendLvl.text           = data.lvl[index].ToString();
		WinMoney.text            = data.score[index].ToString();
		PlayerLvl.spriteName     = GeneralUtils.GradeSprite(data.grade[index]);

		// The player's own row loads their main picture; other rows load by avatar and image URL.
		if (NetData.Instant.isMySerialID(data.userSerial[index]))
		{
			NetData.Instant.GetMyMainPicture(ProfileImage);
		}
		else
		{
            NetData.Instant.GetOtherPricture(ProfileImage, data.avatar[index] , data.profileImageUrl[index]);
		}

		Transform profileImageTransform = ProfileImage.transform.GetChild(0);

		GeneralUtils.BorderSetting(true, ProfileBorder, data.profileBorder[index]);

		profileImageTransform.name = data.userSerial[index].ToString();
		EventDelegate.Add(profileImageTransform.GetComponent<UIButton>().onClick, ReferenceManager.ShowProfilePopup);

		ChallengeButton.ID = data.userSerial[index];
		if(firstInit)
		{
			ChallengeButton.Clicked += OnClickChallengeFriend;
			firstInit = false;
		}
	}

	private void OnClickChallengeFriend()
	{
		//Flurry Event
		FlurryEvent.SendFlurryEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_VS.ToString(), "Click");

		ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Friend.EventName, LOBBY.Friend.Name.Friend_VS.ToString(), "Click");

		ReferenceManager.ShowFriendAreaSelectPopup();
		// UIButtonX.current is the button being clicked, and Set made its ID the friend's serial.
		UIModelManager.FriendMenu.ChanllengeFriendUserSerial = UIButtonX.current.ID;
	}
}
