/*
 * Shows two rank cards, the player's and the one just below it in the ranking list, after the
 * model detects a rank improvement. InitData hides the loading screen and fills both cards from
 * the model's indexes. HideView advances the after-match queue. SetData finds every element by
 * child path under the card transform, so the prefab must keep those names.
 */
using UnityEngine;
using LordeTec;

public class FriendReversePopupController : PopupController
{
	private FriendReversePopupVP VP;
	private FriendReversePopupModel friendReverse;
	
	public FriendReversePopupController(PopupVP popupVP) : base(popupVP)
	{
		ReferenceManager.OpenFriendReversePopup += ShowView;
		
		friendReverse = UIModelManager.FriendReversePopup;
		// The cast throws if the view passed in is not a FriendReversePopupVP.
		VP = (FriendReversePopupVP)popupVP;
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe();
		ReferenceManager.OpenFriendReversePopup -= ShowView;
		
		if(VP == null) return;
	}
	
	protected override void InitData()
	{
		PopupManager.Instant.HideLoadingScreen();
		
		SetData(VP.MyRankCard, friendReverse.MyListIndex);
		SetData(VP.FriendRankCard, friendReverse.FriendListIndex);
	}
	
	public override void HideView()
	{
		base.HideView();
		
		QueueManager.IterateAfterMatchQueue();
	}
	
	/// <summary>
	/// index must be valid in CurrRankList.Rankings. The model queues this popup only when
	/// FriendListIndex is below the list count.
	/// </summary>
	private void SetData(Transform rankCardTransform, int index)
	{
		rankCardTransform.FindChild("labels/playerName").GetComponent<UILabel>().text = friendReverse.CurrRankList.Rankings[index].nickname;
		rankCardTransform.FindChild("labels/playerLvL").GetComponent<UILabel>().text = friendReverse.CurrRankList.Rankings[index].lvl.ToString();
		rankCardTransform.FindChild("labels/playerScore").GetComponent<UILabel>().text = friendReverse.CurrRankList.Rankings[index].score.ToString();
		rankCardTransform.FindChild("labels/playerLocation").GetComponent<UILabel>().text = GeneralUtils.ProcessLocation(friendReverse.CurrRankList.Rankings[index].location);
		rankCardTransform.FindChild("graphics/playerLvl").GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(friendReverse.CurrRankList.Rankings[index].grade);
	
		//Set player medal
		
		if(friendReverse.CurrRankList.Rankings[index].rank < 4)
		{
			rankCardTransform.FindChild("labels/playerRanking").gameObject.SetActive(false);
			rankCardTransform.FindChild("graphics/medal").gameObject.SetActive(true);
			rankCardTransform.FindChild("graphics/medal").GetComponent<UISprite>().spriteName = "rank_" + friendReverse.CurrRankList.Rankings[index].rank;
		}
		else
		{
			rankCardTransform.FindChild("graphics/medal").gameObject.SetActive(false);
			rankCardTransform.FindChild("labels/playerRanking").gameObject.SetActive(true);
			rankCardTransform.FindChild("labels/playerRanking").GetComponent<UILabel>().text = "# " + friendReverse.CurrRankList.Rankings[index].rank;
		}
	
		// The player's own avatar comes from GetMyMainPicture; other players' avatars load from
		// their avatar value and profile image URL.
		if(NetData.Instant.isMySerialID(friendReverse.CurrRankList.Rankings[index].userSerial))
		{
			NetData.Instant.GetMyMainPicture(rankCardTransform.FindChild("graphics/avatarPicture").GetComponent<UITexture>());
		}
		else
		{
			NetData.Instant.GetOtherPricture(rankCardTransform.FindChild("graphics/avatarPicture").GetComponent<UITexture>(), friendReverse.CurrRankList.Rankings[index].avatar, friendReverse.CurrRankList.Rankings[index].profileImageUrl);
		}
		
		// The first child of the avatar picture is the profile button. Its name is set to the user
		// serial as text, and a click calls ShowProfilePopup, which takes no arguments.
		Transform profileButton = rankCardTransform.FindChild("graphics/avatarPicture").GetChild(0);
		profileButton.name = friendReverse.CurrRankList.Rankings[index].userSerial.ToString();
		EventDelegate.Add(profileButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(ReferenceManager.ShowProfilePopup));
	}
}
