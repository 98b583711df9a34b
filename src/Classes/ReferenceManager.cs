/*
 * Acts as a static hub of named notifications, so one part of the game can report that server data
 * arrived, that some state changed, or that a menu or popup should open or close, without holding
 * a reference to whoever reacts. Each notification has three parts: a delegate type, a public
 * static event of that type, and a public static method that raises it. Listeners attach with +=
 * and detach with -=, and any code may call the raising method. Each raise checks for null and
 * then runs every handler synchronously, in subscription order, on the calling thread, passing its
 * arguments through unchanged. Nothing is stored or queued, so a handler added after a raise never
 * sees that raise.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The only state is the set of static event fields below. Each starts null and this class never
/// clears them, so a handler stays registered until someone removes it with -=. A listener that is
/// destroyed without removing its handler is still invoked on later raises.
/// </summary>
public static class ReferenceManager
{
	//==================================================================================
	// Get Data
	//==================================================================================
	/// <summary>
	/// 튜토리얼 enter single mission
	/// </summary>
	public delegate void _TutorialEnterSingleMission(int stage); //delegate
	/// <summary>
	/// Only the declaring class can invoke a C# event, and outside code can only add or remove
	/// handlers. EnterSingleMission is therefore the one way to fire this, and it passes the stage
	/// number through without checking its range.
	/// </summary>
	public static event _TutorialEnterSingleMission TutorialEnterSingleMission; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void EnterSingleMission(int stage)
	{
		// The field is null until the first += and null again after the last -=, and invoking a
		// null delegate throws NullReferenceException. This check makes a raise with no listener a
		// silent no-op, and the same guard appears in every raise below.
		if(null != TutorialEnterSingleMission)
			TutorialEnterSingleMission (stage);
	}
	/// <summary>
	/// 업적 Data
	/// </summary>
	public delegate void _AchievementData(); //delegate
	/// <summary>
	/// Raised by ReceivedAchievementData with no payload, so a handler has to read achievement
	/// state from wherever it is kept.
	/// </summary>
	public static event _AchievementData AchievementData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedAchievementData()
	{
		// With several handlers attached they run one after another. If one throws, the exception
		// leaves ReceivedAchievementData and the handlers after it are skipped for that raise.
		if(null != AchievementData)
			AchievementData ();
	}

	/// <summary>
	/// CueDurabilityChange
	/// </summary>
	public delegate void _CueDurabilityChange(); //delegate
	/// <summary>
	/// The raising method is CueDurabilityChanged, past tense, while the event is
	/// CueDurabilityChange. Handlers take no arguments.
	/// </summary>
	public static event _CueDurabilityChange CueDurabilityChange; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void CueDurabilityChanged()
	{
		// Adding the same handler twice makes it run twice per raise, and a single -= removes only
		// one of the copies.
		if(null != CueDurabilityChange)
			CueDurabilityChange ();
	}

	/// <summary>
	/// CrossPromotionData
	/// </summary>
	public delegate void _CrossPromotion(rs_cross_promotion data); //delegate
	/// <summary>
	/// The raising method CrossPromotionData does not check its argument, so a null
	/// rs_cross_promotion reaches every handler as null.
	/// </summary>
	public static event _CrossPromotion CrossPromotion; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void CrossPromotionData(rs_cross_promotion data)
	{
		if(null != CrossPromotion)
			CrossPromotion (data);
	}

	/// <summary>
	/// My Data
	/// </summary>
	public delegate void _MyData(); //delegate
	/// <summary>
	/// Raised by ReceivedMyData with no payload; the event by itself carries no data to its
	/// handlers.
	/// </summary>
	public static event _MyData MyData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedMyData()
	{
		if(null != MyData)
			MyData ();
	}

	/// <summary>
	/// Other Userr Data
	/// </summary>
	public delegate void _OtherUserData(); //delegate
	/// <summary>
	/// Raised by ReceivedOtherUserData. With no argument, the event itself does not say which user
	/// the data belongs to.
	/// </summary>
	public static event _OtherUserData OtherUserData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedOtherUserData()
	{
		if(null != OtherUserData)
			OtherUserData ();
	}

	/// <summary>
	/// Post Data
	/// </summary>
	public delegate void _PostData(List<PostDatas> postData); //delegate
	/// <summary>
	/// Every handler receives the same List&lt;PostDatas&gt; instance the caller passed. List is a
	/// reference type, so a handler that adds or removes entries changes what later handlers and
	/// the caller see.
	/// </summary>
	public static event _PostData PostData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedPostData(List<PostDatas> postData)
	{
		if(null != PostData)
			PostData (postData);
	}

	/// <summary>
	/// ItemPurchaseData
	/// </summary>
	public delegate void _ItemPurchaseData(); //delegate
	/// <summary>
	/// Takes no arguments. PurchaseItemData further down is a separate event that carries an
	/// rs_purchase_item, and raising one never raises the other.
	/// </summary>
	public static event _ItemPurchaseData ItemPurchaseData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedItemPurchaseData()
	{
		if(null != ItemPurchaseData)
			ItemPurchaseData ();
	}

	/// <summary>
	/// User Info
	/// </summary>
	public delegate void _UserData(); //delegate
	/// <summary>
	/// Raised by ReceivedUserData with no payload.
	/// </summary>
	public static event _UserData UserData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedUserData()
	{
		if(null != UserData)
			UserData ();
	}

	/// <summary>
	/// Cue Info
	/// </summary>
	public delegate void _CueData(); //delegate
	/// <summary>
	/// Raised by ReceivedCueData with no payload.
	/// </summary>
	public static event _CueData CueData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedCueData()
	{
		if(null != CueData)
			CueData ();
	}

	/// <summary>
	/// Cue Change Data
	/// </summary>
	public delegate void _CueChangeData(); //delegate
	/// <summary>
	/// Raised by ReceivedCueChangeData. It is independent of CueData above, so a handler that
	/// should react to both has to subscribe to both.
	/// </summary>
	public static event _CueChangeData CueChangeData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedCueChangeData()
	{
		if(null != CueChangeData)
			CueChangeData ();
	}

	/// <summary>
	/// Cue Repair
	/// </summary>
	public delegate void _CueRepair(); //delegate
	/// <summary>
	/// Raised by ReceivedCueRepair with no payload.
	/// </summary>
	public static event _CueRepair CueRepair; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedCueRepair()
	{
		if(null != CueRepair)
			CueRepair ();
	}

	/// <summary>
	/// Table Info
	/// </summary>
	public delegate void _TableData(); //delegate
	/// <summary>
	/// Raised by ReceivedTableData with no payload.
	/// </summary>
	public static event _TableData TableData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedTableData()
	{
		if(null != TableData)
			TableData ();
	}

	/// <summary>
	/// Table Change Data
	/// </summary>
	public delegate void _TableChangeData(); //delegate
	/// <summary>
	/// Raised by ReceivedTableChangeData. It is independent of TableData, just as the cue pair
	/// above is.
	/// </summary>
	public static event _TableChangeData TableChangeData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedTableChangeData()
	{
		if(null != TableChangeData)
			TableChangeData ();
	}

	/// <summary>
	/// WeekResultData
	/// </summary>
	public delegate void _WeekResultData(rs_rb_confirm_weekresult weekResultData); //delegate
	/// <summary>
	/// Forwards the rs_rb_confirm_weekresult given to ReceivedWeekResultData to each handler,
	/// unchanged and unchecked.
	/// </summary>
	public static event _WeekResultData WeekResultData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedWeekResultData(rs_rb_confirm_weekresult weekResultData)
	{
		if(null != WeekResultData)
			WeekResultData (weekResultData);
	}

	/// <summary>
	/// DailyRewardData
	/// </summary>
	public delegate void _DailyRewardData(rs_confirm_daily_rank_reward weekResultData); //delegate
	/// <summary>
	/// The raising method is ReceivedDailyResultData, not one named after the event. Its parameter
	/// is called weekResultData, but its type is rs_confirm_daily_rank_reward.
	/// </summary>
	public static event _DailyRewardData DailyRewardData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedDailyResultData(rs_confirm_daily_rank_reward weekResultData)
	{
		if(null != DailyRewardData)
			DailyRewardData (weekResultData);
	}

	/// <summary>
	/// MyLeagueData
	/// </summary>
	public delegate void _MyLeagueData(); //delegate
	/// <summary>
	/// Raised by ReceivedMyLeagueData with no payload.
	/// </summary>
	public static event _MyLeagueData MyLeagueData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedMyLeagueData()
	{
		if(null != MyLeagueData)
			MyLeagueData ();
	}

	/// <summary>
	/// NewLevelData
	/// </summary>
	public delegate void _NewLevelData(int newLevel); //delegate
	/// <summary>
	/// Passes the int given to ReceivedNewLevelData with no range check, so zero or a negative
	/// value reaches handlers as it is.
	/// </summary>
	public static event _NewLevelData NewLevelData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedNewLevelData(int newLevel)
	{
		if(null != NewLevelData)
			NewLevelData (newLevel);
	}

	/// <summary>
	/// UpgradePartData
	/// </summary>
	public delegate void _UpgradePartData(rs_cue_advstat_enhance upgradePartData); //delegate
	/// <summary>
	/// Forwards an rs_cue_advstat_enhance from ReceivedUpgradePartData.
	/// </summary>
	public static event _UpgradePartData UpgradePartData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedUpgradePartData(rs_cue_advstat_enhance upgradePartData)
	{
		if(null != UpgradePartData)
			UpgradePartData (upgradePartData);
	}

	/// <summary>
	/// CueEnhanceData
	/// </summary>
	public delegate void _CueEnhanceData(rs_cue_enhance cueEnhanceData); //delegate
	/// <summary>
	/// Forwards an rs_cue_enhance from ReceivedCueEnhanceData.
	/// </summary>
	public static event _CueEnhanceData CueEnhanceData; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ReceivedCueEnhanceData(rs_cue_enhance cueEnhanceData)
	{
		if(null != CueEnhanceData)
			CueEnhanceData (cueEnhanceData);
	}

	/// <summary>
	/// CueEnhanceDataProcessed
	/// </summary>
	public delegate void _CueEnhanceDataProcessed(); //delegate
	/// <summary>
	/// Raised by ProcessedCueEnhanceData. Its name pairs it with CueEnhanceData, but this class
	/// does not order the two, so any sequence comes from the callers.
	/// </summary>
	public static event _CueEnhanceDataProcessed CueEnhanceDataProcessed; // event
	//클래스 밖에서 다른 클래스 함수 실행할 떄 사용한다.
	public static void ProcessedCueEnhanceData()
	{
		if(null != CueEnhanceDataProcessed)
			CueEnhanceDataProcessed ();
	}

	/// <summary>
	/// CueUpgradeData
	/// </summary>
	public delegate void _CueUpgradeData(rs_cue_upgrade cueUpgradeData);
	/// <summary>
	/// Forwards an rs_cue_upgrade from ReceivedCueUpgradeData.
	/// </summary>
	public static event _CueUpgradeData CueUpgradeData;
	/// <summary>
	/// This runs the handlers attached at the moment of the call and keeps nothing, so a screen
	/// that subscribes afterwards misses this result.
	/// </summary>
	public static void ReceivedCueUpgradeData(rs_cue_upgrade cueUpgradeData)
	{
		if (null != CueUpgradeData)
			CueUpgradeData(cueUpgradeData);
	}

	/// <summary>
	/// CueTranscendData
	/// </summary>
	public delegate void _CueTranscendData(rs_cue_transcend cueTranscendData);
	/// <summary>
	/// Forwards an rs_cue_transcend from ReceivedCueTranscendData.
	/// </summary>
	public static event _CueTranscendData CueTranscendData;
	public static void ReceivedCueTranscendData(rs_cue_transcend cueTranscendData)
	{
		if (null != CueTranscendData)
			CueTranscendData (cueTranscendData);
	}

	/// <summary>
	/// CueDeconstructData
	/// </summary>
	public delegate void _CueDeconstructData(rs_cue_deconstruct cueDeconstructData);
	public static event _CueDeconstructData CueDeconstructData;
	/// <summary>
	/// Forwards an rs_cue_deconstruct from ReceivedCueDeconstructData without checking it.
	/// </summary>
	public static void ReceivedCueDeconstructData(rs_cue_deconstruct cueDeconstructData)
	{
		if (null != CueDeconstructData)
			CueDeconstructData (cueDeconstructData);
	}

	/// <summary>
	/// CuePieceCompleteData
	/// </summary>
	public delegate void _CuePieceCompleteData(rs_piece_complete cuePieceCompleteData);
	public static event _CuePieceCompleteData CuePieceCompleteData;
	/// <summary>
	/// Forwards an rs_piece_complete from ReceivedCuePieceCompleteData.
	/// </summary>
	public static void ReceivedCuePieceCompleteData(rs_piece_complete cuePieceCompleteData)
	{
		if (null != CuePieceCompleteData)
			CuePieceCompleteData (cuePieceCompleteData);
	}

	/// <summary>
	/// ReceiveGachaCue
	/// </summary>
	public delegate void _ReceiveGachaCue(LordeTec.CueData cueData, EventDelegate.Callback callback);
	/// <summary>
	/// Carries a LordeTec.CueData and an EventDelegate.Callback. This class never calls the
	/// callback itself; it only passes it to handlers. With no handler attached the callback is
	/// never run, and each attached handler receives the same callback.
	/// </summary>
	public static event _ReceiveGachaCue ReceiveGachaCue;
	public static void ReceivedGachaCue(LordeTec.CueData cueData, EventDelegate.Callback callback)
	{
		// If the caller is waiting on the callback to continue a flow, nothing here signals that
		// no handler received it, so that flow stops silently.
		if (null != ReceiveGachaCue)
			ReceiveGachaCue (cueData, callback);
	}

	/// <summary>
	/// ReceivePostCue
	/// </summary>
	public delegate void _ReceivePostCue(int cueIndex, int cueGrade);
	/// <summary>
	/// Passes cueIndex and then cueGrade, in that order. Both are plain ints and neither is
	/// range-checked.
	/// </summary>
	public static event _ReceivePostCue ReceivePostCue;
	public static void ReceivedPostCue(int cueIndex, int cueGrade)
	{
		if (null != ReceivePostCue)
			ReceivePostCue (cueIndex, cueGrade);
	}

	/// <summary>
	/// PurchaseItemData
	/// </summary>
	public delegate void _PurchaseItemData(rs_purchase_item purchaseItemData);
	/// <summary>
	/// Forwards an rs_purchase_item from ReceivedPurchaseItemData.
	/// </summary>
	public static event _PurchaseItemData PurchaseItemData;
	public static void ReceivedPurchaseItemData(rs_purchase_item purchaseItemData)
	{
		if (null != PurchaseItemData)
			PurchaseItemData (purchaseItemData);
	}

	/// <summary>
	/// DirectCreateGrid
	/// </summary>
	public delegate void _DirectCreateGrid();
	/// <summary>
	/// The event is DirectCreateGrid, but the method that raises it is CreateTranscendGrid. Search
	/// for both names when tracing who triggers it.
	/// </summary>
	public static event _DirectCreateGrid DirectCreateGrid;
	public static void CreateTranscendGrid()
	{
		if (null != DirectCreateGrid)
			DirectCreateGrid ();
	}

	/// <summary>
	/// GetMatchRewardItemData
	/// </summary>
	public delegate void _MatchRewardItemData(rs_reward_item_list rewardItemData);
	/// <summary>
	/// Uses rs_reward_item_list, the same payload type as QuestMissionRewardItemData and
	/// SingleMissionRewardItemData. Only the event chosen tells handlers which kind of reward
	/// arrived.
	/// </summary>
	public static event _MatchRewardItemData MatchRewardItemData;
	public static void ReceivedMatchRewardItemData(rs_reward_item_list rewardItemData)
	{
		if (null != MatchRewardItemData)
			MatchRewardItemData (rewardItemData);
	}

	/// <summary>
	/// GachaData
	/// </summary>
	public delegate void _GachaData();
	/// <summary>
	/// Raised by ReceivedGachaData with no payload.
	/// </summary>
	public static event _GachaData GachaData;
	public static void ReceivedGachaData()
	{
		if (null != GachaData)
			GachaData ();
	}

	/// <summary>
	/// PostGachaData
	/// </summary>
	public delegate void _PostGachaData();
	/// <summary>
	/// Raised by ReceivedPostGachaData. It is independent of GachaData.
	/// </summary>
	public static event _PostGachaData PostGachaData;
	public static void ReceivedPostGachaData()
	{
		if (null != PostGachaData)
			PostGachaData ();
	}

	/// <summary>
	/// CharacterGachaData
	/// </summary>
	public delegate void _CharacterGachaData();
	/// <summary>
	/// Raised by ReceivedCharacterGachaData with no payload.
	/// </summary>
	public static event _CharacterGachaData CharacterGachaData;
	public static void ReceivedCharacterGachaData()
	{
		if (null != CharacterGachaData)
			CharacterGachaData ();
	}

	/// <summary>
	/// ReceiveGachaCharacter
	/// </summary>
	public delegate void _ReceiveGachaCharacter(CharacterData charData, EventDelegate.Callback callback);
	/// <summary>
	/// Mirrors ReceiveGachaCue, but for a CharacterData. The callback is only handed on, so with no
	/// handler it never runs.
	/// </summary>
	public static event _ReceiveGachaCharacter ReceiveGachaCharacter;
	public static void ReceivedGachaCharacter(CharacterData charData, EventDelegate.Callback callback)
	{
		if (null != ReceiveGachaCharacter)
			ReceiveGachaCharacter (charData, callback);
	}

	/// <summary>
	/// ReceiveNormalCharacter
	/// </summary>
	public delegate void _ReceiveNormalCharacter(CharacterData charData, string Title, EventDelegate.Callback callback);
	/// <summary>
	/// Adds a Title string between the character and the callback. Null or empty titles are
	/// forwarded without any check.
	/// </summary>
	public static event _ReceiveNormalCharacter ReceiveNormalCharacter;
	public static void ReceivedNormalCharacter(CharacterData charData, string Title, EventDelegate.Callback callback)
	{
		if (null != ReceiveNormalCharacter)
			ReceiveNormalCharacter (charData, Title,callback);
	}

	/// <summary>
	/// ReceivePostCharacter
	/// </summary>
	public delegate void _ReceivePostCharacter(int charIndex, int charGrade, int charLevel);
	/// <summary>
	/// Forwards three ints in the order charIndex, charGrade, charLevel. Swapping arguments at a
	/// call site would compile silently, because the types match.
	/// </summary>
	public static event _ReceivePostCharacter ReceivePostCharacter;
	public static void ReceivedPostCharacter(int charIndex, int charGrade, int charLevel)
	{
		if (null != ReceivePostCharacter)
			ReceivePostCharacter (charIndex, charGrade, charLevel);
	}

	/// <summary>
	/// QuestMissionRewardItemData
	/// </summary>
	public delegate void _QuestMissionRewardItemData(rs_reward_item_list rewardItemData);
	/// <summary>
	/// Shares rs_reward_item_list with MatchRewardItemData. Subscribing here does not receive match
	/// rewards.
	/// </summary>
	public static event _QuestMissionRewardItemData QuestMissionRewardItemData;
	public static void ReceivedQuestMissionRewardItemData(rs_reward_item_list rewardItemData)
	{
		if (null != QuestMissionRewardItemData)
			QuestMissionRewardItemData (rewardItemData);
	}

	/// <summary>
	/// SingleMissionRewardItemData
	/// </summary>
	public delegate void _SingleMissionRewardItemData(rs_reward_item_list rewardItemData);
	/// <summary>
	/// A third event on rs_reward_item_list. It is kept apart from the match and quest reward
	/// events.
	/// </summary>
	public static event _SingleMissionRewardItemData SingleMissionRewardItemData;
	public static void ReceivedSingleMissionRewardItemData(rs_reward_item_list rewardItemData)
	{
		if (null != SingleMissionRewardItemData)
			SingleMissionRewardItemData (rewardItemData);
	}

	/// <summary>
	/// DailyCash
	/// </summary>
	public delegate void _DailyCash(rs_register_attendance dailyCashData);
	/// <summary>
	/// Forwards an rs_register_attendance from ReceivedDailyCash.
	/// </summary>
	public static event _DailyCash DailyCash;
	public static void ReceivedDailyCash(rs_register_attendance dailyCashData)
	{
		if (null != DailyCash)
			DailyCash (dailyCashData);
	}

	/// <summary>
	/// SalesItemData
	/// </summary>
	public delegate void _SalesItemData();
	/// <summary>
	/// Raised by ReceivedSalesItemData with no payload.
	/// </summary>
	public static event _SalesItemData SalesItemData;
	public static void ReceivedSalesItemData()
	{
		if (null != SalesItemData)
			SalesItemData ();
	}

	/// <summary>
	/// NicknameData
	/// </summary>
	public delegate void _NicknameData(rs_create_nickname nicknameData);
	/// <summary>
	/// Carries the rs_create_nickname result. NicknameChange below is a separate event with no
	/// payload.
	/// </summary>
	public static event _NicknameData NicknameData;
	public static void ReceivedNicknameData(rs_create_nickname nicknameData)
	{
		if (null != NicknameData)
			NicknameData (nicknameData);
	}

	/// <summary>
	/// FriendInvitedData
	/// </summary>
	public delegate void _InvitedFriendData(rs_invite_friend_nickname friendNameData);
	/// <summary>
	/// The delegate is _InvitedFriendData and the raising method is ReceivedInvitedFriendData, but
	/// the event is FriendInvitedData. All three names refer to this one notification.
	/// </summary>
	public static event _InvitedFriendData FriendInvitedData;
	public static void ReceivedInvitedFriendData(rs_invite_friend_nickname friendNameData)
	{
		if (null != FriendInvitedData)
			FriendInvitedData (friendNameData);
	}

	/// <summary>
	/// DeleteFriendData
	/// </summary>
	public delegate void _DeleteFriendData(rs_remove_friend deleteFriendData);
	/// <summary>
	/// Forwards an rs_remove_friend from ReceivedDeleteFriendData.
	/// </summary>
	public static event _DeleteFriendData DeleteFriendData;
	public static void ReceivedDeleteFriendData(rs_remove_friend deleteFriendData)
	{
		if (null != DeleteFriendData)
			DeleteFriendData (deleteFriendData);
	}

	/// <summary>
	/// NicknameChange
	/// </summary>
	public delegate void _NicknameChange();
	/// <summary>
	/// Raised by NicknameChanged with no arguments. Handlers have to read the new nickname from
	/// elsewhere.
	/// </summary>
	public static event _NicknameChange NicknameChange;
	public static void NicknameChanged()
	{
		if (null != NicknameChange)
			NicknameChange ();
	}

	/// <summary>
	/// Avatar Change
	/// </summary>
	public delegate void _AvatarChange();
	/// <summary>
	/// Raised by AvatarChanged with no arguments.
	/// </summary>
	public static event _AvatarChange AvatarChange;
	public static void AvatarChanged()
	{
		if (null != AvatarChange)
			AvatarChange ();
	}

	/// <summary>
	/// Coupon Result
	/// </summary>
	public delegate void _CouponResult(rs_use_coupon data);
	/// <summary>
	/// Raised by CouponResultData, which forwards the rs_use_coupon unchanged.
	/// </summary>
	public static event _CouponResult CouponResult;
	public static void CouponResultData(rs_use_coupon data)
	{
		if (null != CouponResult)
			CouponResult (data);
	}

	/// <summary>
	/// InviteLinkData
	/// </summary>
	public delegate void _InviteLinkData(rs_invite_link data);
	/// <summary>
	/// Forwards an rs_invite_link from ReceivedInviteLinkData.
	/// </summary>
	public static event _InviteLinkData InviteLinkData;
	public static void ReceivedInviteLinkData(rs_invite_link data)
	{
		if (null != InviteLinkData)
			InviteLinkData(data);
	}

	/// <summary>
	/// InviteInfoData
	/// </summary>
	public delegate void _InviteInfoData(rs_invite_info data);
	/// <summary>
	/// Forwards an rs_invite_info from ReceivedInviteInfoData.
	/// </summary>
	public static event _InviteInfoData InviteInfoData;
	public static void ReceivedInviteInfoData(rs_invite_info data)
	{
		if (null != InviteInfoData)
			InviteInfoData(data);
	}

	/// <summary>
	/// FBFriendEndData
	/// </summary>
	public delegate void _FBFriendEndData(rs_facebook_friend_list_end data);
	/// <summary>
	/// Carries rs_facebook_friend_list_end from ReceivedFBFriendEndData.
	/// </summary>
	public static event _FBFriendEndData FBFriendEndData;
	public static void ReceivedFBFriendEndData(rs_facebook_friend_list_end data)
	{
		if (null != FBFriendEndData)
			FBFriendEndData (data);
	}

	/// <summary>
	///SendPostSuccess
	/// </summary>
	public delegate void _SendPostSuccess();
	/// <summary>
	/// Raised by ReceivedSendPostSuccess with no payload.
	/// </summary>
	public static event _SendPostSuccess SendPostSuccess;
	public static void ReceivedSendPostSuccess()
	{
		if (null != SendPostSuccess)
			SendPostSuccess ();
	}

	/// <summary>
	/// MissionStageData
	/// </summary>
	public delegate void _MissionStageData(rs_load_mission_stages data);
	/// <summary>
	/// Forwards an rs_load_mission_stages from ReceivedMissionStageData.
	/// </summary>
	public static event _MissionStageData MissionStageData;
	public static void ReceivedMissionStageData(rs_load_mission_stages data)
	{
		if (null != MissionStageData)
			MissionStageData(data);
	}

	/// <summary>
	/// FriendPvPInviteData
	/// </summary>
	public delegate void _FriendPvPInviteData(rs_pvp_invite data);
	/// <summary>
	/// Carries rs_pvp_invite. The next event carries rs_pvp_invited, so the two are different
	/// notifications with different payloads.
	/// </summary>
	public static event _FriendPvPInviteData FriendPvPInviteData;
	public static void ReceivedFriendPvPInviteData(rs_pvp_invite data)
	{
		if (null != FriendPvPInviteData)
			FriendPvPInviteData(data);
	}

	/// <summary>
	/// FriendPvPInvitedData
	/// </summary>
	public delegate void _FriendPvPInvitedData(rs_pvp_invited data);
	/// <summary>
	/// Forwards an rs_pvp_invited from ReceivedFriendPvPInvitedData.
	/// </summary>
	public static event _FriendPvPInvitedData FriendPvPInvitedData;
	public static void ReceivedFriendPvPInvitedData(rs_pvp_invited data)
	{
		if (null != FriendPvPInvitedData)
			FriendPvPInvitedData(data);
	}

	/// <summary>
	/// PostCountUpdate
	/// </summary>
	public delegate void _PostCountUpdate();
	/// <summary>
	/// Raised by ReceivedPostCountUpdate with no payload.
	/// </summary>
	public static event _PostCountUpdate PostCountUpdate;
	public static void ReceivedPostCountUpdate()
	{
		if (null != PostCountUpdate)
			PostCountUpdate();
	}

	/// <summary>
	/// LastWeekRankData
	/// </summary>
	public delegate void _LastWeekRankData(rs_rb_weekresult data);
	/// <summary>
	/// Forwards an rs_rb_weekresult from ReceivedLastWeekRankData. This is a different type from
	/// the rs_rb_confirm_weekresult used by WeekResultData.
	/// </summary>
	public static event _LastWeekRankData LastWeekRankData;
	public static void ReceivedLastWeekRankData(rs_rb_weekresult data)
	{
		if (null != LastWeekRankData)
			LastWeekRankData(data);
	}

	/// <summary>
	/// StageListData
	/// </summary>
	public delegate void _StageListData(rs_stage_list data);
	/// <summary>
	/// Forwards an rs_stage_list from ReceivedStageListData.
	/// </summary>
	public static event _StageListData StageListData;
	public static void ReceivedStageListData(rs_stage_list data)
	{
		if (null != StageListData)
			StageListData(data);
	}

	//==================================================================================
	// Guild Data
	//==================================================================================

	/// <summary>
	/// GachaQueueData
	/// </summary>
	public delegate void _GachaQueueData(rs_send_chat data);
	/// <summary>
	/// Sits under the guild heading and is named for a gacha queue, yet its payload is
	/// rs_send_chat. Write handlers against that type.
	/// </summary>
	public static event _GachaQueueData GachaQueueData;
	public static void ReceivedGachaQueueData(rs_send_chat data)
	{
		if (null != GachaQueueData)
			GachaQueueData(data);
	}

	/// <summary>
	/// GuildListData
	/// </summary>
	public delegate void _GuildListData(rs_guildlist data);
	/// <summary>
	/// Forwards an rs_guildlist from ReceivedGuildListData.
	/// </summary>
	public static event _GuildListData GuildListData;
	public static void ReceivedGuildListData(rs_guildlist data)
	{
		if (null != GuildListData)
			GuildListData(data);
	}

	/// <summary>
	/// GuildSearchListData
	/// </summary>
	public delegate void _GuildSearchListData(rs_guild_search_name data);
	/// <summary>
	/// Carries rs_guild_search_name, a different type from the plain list above, so each needs its
	/// own handler.
	/// </summary>
	public static event _GuildSearchListData GuildSearchListData;
	public static void ReceivedGuildSearchListData(rs_guild_search_name data)
	{
		if (null != GuildSearchListData)
			GuildSearchListData(data);
	}

	/// <summary>
	/// GuildData
	/// </summary>
	public delegate void _GuildData(rs_guild_info data);
	/// <summary>
	/// GuildData and OtherGuildData both carry rs_guild_info. The only thing that tells a handler
	/// which one was meant is the event raised.
	/// </summary>
	public static event _GuildData GuildData;
	public static void ReceivedGuildData(rs_guild_info data)
	{
		if (null != GuildData)
			GuildData(data);
	}

	/// <summary>
	/// OtherGuildData
	/// </summary>
	public delegate void _OtherGuildData(rs_guild_info data);
	/// <summary>
	/// Raised by ReceivedOtherGuildData. It never fires GuildData.
	/// </summary>
	public static event _OtherGuildData OtherGuildData;
	public static void ReceivedOtherGuildData(rs_guild_info data)
	{
		if (null != OtherGuildData)
			OtherGuildData(data);
	}

	/// <summary>
	/// GuildMemberData
	/// </summary>
	public delegate void _GuildMemberData(rs_guild_member_list data);
	/// <summary>
	/// The member list and its end marker are separate events. This class does not enforce that
	/// GuildMemberDataEnd follows the list; that order comes from the callers.
	/// </summary>
	public static event _GuildMemberData GuildMemberData;
	public static void ReceivedGuildMemberData(rs_guild_member_list data)
	{
		if (null != GuildMemberData)
			GuildMemberData(data);
	}

	/// <summary>
	/// GuildMemberDataEnd
	/// </summary>
	public delegate void _GuildMemberDataEnd(rs_guild_member_list_end data);
	/// <summary>
	/// Carries rs_guild_member_list_end from ReceivedGuildMemberDataEnd.
	/// </summary>
	public static event _GuildMemberDataEnd GuildMemberDataEnd;
	public static void ReceivedGuildMemberDataEnd(rs_guild_member_list_end data)
	{
		if (null != GuildMemberDataEnd)
			GuildMemberDataEnd(data);
	}

	/// <summary>
	/// GuildHistoryData
	/// </summary>
	public delegate void _GuildHistoryData(rs_guild_history data);
	/// <summary>
	/// Forwards an rs_guild_history from ReceivedGuildHistoryData.
	/// </summary>
	public static event _GuildHistoryData GuildHistoryData;
	public static void ReceivedGuildHistoryData(rs_guild_history data)
	{
		if (null != GuildHistoryData)
			GuildHistoryData(data);
	}

	/// <summary>
	/// LeaveGuildData
	/// </summary>
	public delegate void _LeaveGuildData(rs_leave_guild data);
	/// <summary>
	/// Forwards an rs_leave_guild from ReceivedLeaveGuildData.
	/// </summary>
	public static event _LeaveGuildData LeaveGuildData;
	public static void ReceivedLeaveGuildData(rs_leave_guild data)
	{
		if (null != LeaveGuildData)
			LeaveGuildData(data);
	}

	/// <summary>
	/// KickGuildMemberData
	/// </summary>
	public delegate void _KickGuildMemberData(rs_kick_guild_member data);
	/// <summary>
	/// Forwards an rs_kick_guild_member from ReceivedKickGuildMemberData.
	/// </summary>
	public static event _KickGuildMemberData KickGuildMemberData;
	public static void ReceivedKickGuildMemberData(rs_kick_guild_member data)
	{
		if (null != KickGuildMemberData)
			KickGuildMemberData(data);
	}

	/// <summary>
	/// ChangeGuildMasterData
	/// </summary>
	public delegate void _ChangeGuildMasterData(rs_delegate_master data);
	/// <summary>
	/// The payload type is rs_delegate_master, while the event is named ChangeGuildMasterData.
	/// </summary>
	public static event _ChangeGuildMasterData ChangeGuildMasterData;
	public static void ReceivedChangeGuildMasterData(rs_delegate_master data)
	{
		if (null != ChangeGuildMasterData)
			ChangeGuildMasterData(data);
	}

	/// <summary>
	/// CreateGuildData
	/// </summary>
	public delegate void _CreateGuildData(rs_create_guild data);
	/// <summary>
	/// Forwards an rs_create_guild from ReceivedCreateGuildData.
	/// </summary>
	public static event _CreateGuildData CreateGuildData;
	public static void ReceivedCreateGuildData(rs_create_guild data)
	{
		if (null != CreateGuildData)
			CreateGuildData(data);
	}

	/// <summary>
	/// JoinGuildData
	/// </summary>
	public delegate void _JoinGuildData(rs_join_guild data);
	/// <summary>
	/// Forwards an rs_join_guild from ReceivedJoinGuildData.
	/// </summary>
	public static event _JoinGuildData JoinGuildData;
	public static void ReceivedJoinGuildData(rs_join_guild data)
	{
		if (null != JoinGuildData)
			JoinGuildData(data);
	}

	/// <summary>
	/// GuildInfoChangeData
	/// </summary>
	public delegate void _GuildInfoChangeData(rs_guild_change_info data);
	/// <summary>
	/// Carries rs_guild_change_info. Emblem changes have their own event just below.
	/// </summary>
	public static event _GuildInfoChangeData GuildInfoChangeData;
	public static void ReceivedGuildInfoChangeData(rs_guild_change_info data)
	{
		if (null != GuildInfoChangeData)
			GuildInfoChangeData(data);
	}

	/// <summary>
	/// GuildEmblemChangeData
	/// </summary>
	public delegate void _GuildEmblemChangeData(rs_guild_change_emblem data);
	/// <summary>
	/// Forwards an rs_guild_change_emblem from ReceivedGuildEmblemChangeData.
	/// </summary>
	public static event _GuildEmblemChangeData GuildEmblemChangeData;
	public static void ReceivedGuildEmblemChangeData(rs_guild_change_emblem data)
	{
		if (null != GuildEmblemChangeData)
			GuildEmblemChangeData(data);
	}

	/// <summary>
	/// DonateGuildData
	/// </summary>
	public delegate void _DonateGuildData(rs_donate_guild data);
	/// <summary>
	/// Forwards an rs_donate_guild from ReceivedDonateGuildData.
	/// </summary>
	public static event _DonateGuildData DonateGuildData;
	public static void ReceivedDonateGuildData(rs_donate_guild data)
	{
		if (null != DonateGuildData)
			DonateGuildData(data);
	}

	/// <summary>
	/// InviteGuildData
	/// </summary>
	public delegate void _InviteGuildData(rs_guild_invite data);
	/// <summary>
	/// Carries rs_guild_invite, a different type from the pvp invite payloads above.
	/// </summary>
	public static event _InviteGuildData InviteGuildData;
	public static void ReceivedInviteGuildData(rs_guild_invite data)
	{
		if (null != InviteGuildData)
			InviteGuildData(data);
	}

	/// <summary>
	/// GuildStatusData
	/// </summary>
	public delegate void _GuildStatusData(rs_guild_status data);
	/// <summary>
	/// Forwards an rs_guild_status from ReceivedGuildStatusData.
	/// </summary>
	public static event _GuildStatusData GuildStatusData;
	public static void ReceivedGuildStatusData(rs_guild_status data)
	{
		if (null != GuildStatusData)
			GuildStatusData(data);
	}

	/// <summary>
	/// GuildLeagueInfoData
	/// </summary>
	public delegate void _GuildLeagueInfoData(rs_guild_league_info data);
	/// <summary>
	/// Forwards an rs_guild_league_info from ReceivedGuildLeagueInfoData.
	/// </summary>
	public static event _GuildLeagueInfoData GuildLeagueInfoData;
	public static void ReceivedGuildLeagueInfoData(rs_guild_league_info data)
	{
		if (null != GuildLeagueInfoData)
			GuildLeagueInfoData(data);
	}

	/// <summary>
	/// GuildLeagueListData
	/// </summary>
	public delegate void _GuildLeagueListData(rs_league_guildlist data);
	/// <summary>
	/// Carries rs_league_guildlist, a different type from rs_guildlist.
	/// </summary>
	public static event _GuildLeagueListData GuildLeagueListData;
	public static void ReceivedGuildLeagueListData(rs_league_guildlist data)
	{
		if (null != GuildLeagueListData)
			GuildLeagueListData(data);
	}

	/// <summary>
	/// GuildLeagueScoreData
	/// </summary>
	public delegate void _GuildLeagueScoreData(rs_league_guild_score data);
	/// <summary>
	/// Forwards an rs_league_guild_score from ReceivedGuildLeagueScoreData.
	/// </summary>
	public static event _GuildLeagueScoreData GuildLeagueScoreData;
	public static void ReceivedGuildLeagueScoreData(rs_league_guild_score data)
	{
		if (null != GuildLeagueScoreData)
			GuildLeagueScoreData(data);
	}

	/// <summary>
	/// LeagueMatchRegisterData
	/// </summary>
	public delegate void _LeagueMatchRegisterData(rs_league_match_register data);
	/// <summary>
	/// Forwards an rs_league_match_register from ReceivedLeagueMatchRegisterData.
	/// </summary>
	public static event _LeagueMatchRegisterData LeagueMatchRegisterData;
	public static void ReceivedLeagueMatchRegisterData(rs_league_match_register data)
	{
		if (null != LeagueMatchRegisterData)
			LeagueMatchRegisterData(data);
	}

	/// <summary>
	/// LeagueMatchInfoData
	/// </summary>
	public delegate void _LeagueMatchInfoData(rs_league_match_info data);
	/// <summary>
	/// Forwards an rs_league_match_info from ReceivedLeagueMatchInfoData.
	/// </summary>
	public static event _LeagueMatchInfoData LeagueMatchInfoData;
	public static void ReceivedLeagueMatchInfoData(rs_league_match_info data)
	{
		if (null != LeagueMatchInfoData)
			LeagueMatchInfoData(data);
	}

	/// <summary>
	/// ClubNameChanged
	/// </summary>
	public delegate void _ChangedClubName(string newClubName);
	/// <summary>
	/// Raised by UpdateClubName. The string is forwarded unchanged, so a null or empty name reaches
	/// handlers as it is.
	/// </summary>
	public static event _ChangedClubName ChangedClubName;
	public static void UpdateClubName(string newClubName)
	{
		if (null != ChangedClubName)
			ChangedClubName(newClubName);
	}

	/// <summary>
	/// ClubEmblemChanged
	/// </summary>
	public delegate void _ChangedClubEmblem(int newClubEmblem);
	/// <summary>
	/// Raised by UpdateClubEmblem with the new emblem number, which is not range-checked.
	/// </summary>
	public static event _ChangedClubEmblem ChangedClubEmblem;
	public static void UpdateClubEmblem(int newClubEmblem)
	{
		if (null != ChangedClubEmblem)
			ChangedClubEmblem(newClubEmblem);
	}

	/// <summary>
	/// CheckEquipmentAlarm
	/// </summary>
	public delegate void _CheckEquipmentAlarm();
	/// <summary>
	/// Raised by UpdateMyEquipmentAlarm, which does not share the event's name.
	/// </summary>
	public static event _CheckEquipmentAlarm CheckEquipmentAlarm;
	public static void UpdateMyEquipmentAlarm()
	{
		if (null != CheckEquipmentAlarm)
			CheckEquipmentAlarm();
	}

	/// <summary>
	/// UpdateGeoAddress
	/// </summary>
	public delegate void _UpdateGeoAddress();
	/// <summary>
	/// Raised by UpdateBottomGeoAddress with no payload.
	/// </summary>
	public static event _UpdateGeoAddress UpdateGeoAddress;
	public static void UpdateBottomGeoAddress()
	{
		if (null != UpdateGeoAddress)
			UpdateGeoAddress();
	}

	/// <summary>
	/// CheckAttendance
	/// </summary>
	public delegate void _CheckAttendance(float waitTime);
	/// <summary>
	/// StartCheckAttendance forwards waitTime without clamping, so zero or negative values reach
	/// handlers, and this code does not define its unit.
	/// </summary>
	public static event _CheckAttendance CheckAttendance;
	public static void StartCheckAttendance(float waitTime)
	{
		if (null != CheckAttendance)
			CheckAttendance(waitTime);
	}

	/// <summary>
	/// LockState
	/// </summary>
	public delegate void _LockState();
	/// <summary>
	/// Raised by StartLockState with no payload.
	/// </summary>
	public static event _LockState LockState;
	public static void StartLockState()
	{
		if (null != LockState)
			LockState();
	}

	/// <summary>
	/// IterateAnnouncement
	/// </summary>
	public delegate void _IterateAnnouncementQueue();
	/// <summary>
	/// Raised by StartIterateAnnouncementQueue. This class holds no queue; it only signals the
	/// handlers.
	/// </summary>
	public static event _IterateAnnouncementQueue IterateAnnouncementQueue;
	public static void StartIterateAnnouncementQueue()
	{
		if (null != IterateAnnouncementQueue)
			IterateAnnouncementQueue();
	}

	/// <summary>
	/// RaceEventData
	/// </summary>
	public delegate void _RaceEventData();
	/// <summary>
	/// Raised by ReceivedRaceEventData with no payload.
	/// </summary>
	public static event _RaceEventData RaceEventData;
	public static void ReceivedRaceEventData()
	{
		if (null != RaceEventData)
			RaceEventData();
	}

	/// <summary>
	/// MainLobbyBlockInput
	/// </summary>
	public delegate void _MainLobbyBlockInput(bool active);
	/// <summary>
	/// SetMainLobbyBlockInput forwards the bool as it is, and handlers decide what true and false
	/// mean. No count of blocks and unblocks is kept, so two true raises are undone by a single
	/// false if the handler just stores the value.
	/// </summary>
	public static event _MainLobbyBlockInput MainLobbyBlockInput;
	public static void SetMainLobbyBlockInput(bool active)
	{
		if (null != MainLobbyBlockInput)
			MainLobbyBlockInput(active);
	}

	/// <summary>
	/// CharListLoad
	/// </summary>
	public delegate void _CharListLoad();
	/// <summary>
	/// Raised by ReceivedCharListLoad with no payload.
	/// </summary>
	public static event _CharListLoad CharListLoad;
	public static void ReceivedCharListLoad()
	{
		if (null != CharListLoad)
			CharListLoad();
	}

	/// <summary>
	/// CharEquip
	/// </summary>
	public delegate void _CharEquip();
	/// <summary>
	/// Raised by ReceivedCharEquip. It is independent of EquipInfo, which carries data.
	/// </summary>
	public static event _CharEquip CharEquip;
	public static void ReceivedCharEquip()
	{
		if (null != CharEquip)
			CharEquip();
	}

	/// <summary>
	/// EquipInfo
	/// </summary>
	public delegate void _EquipInfo(rs_equip_info equipInfo);
	/// <summary>
	/// Forwards an rs_equip_info from ReceivedEquipInfo.
	/// </summary>
	public static event _EquipInfo EquipInfo;
	public static void ReceivedEquipInfo(rs_equip_info equipInfo)
	{
		if (null != EquipInfo)
			EquipInfo(equipInfo);
	}
	
	/// <summary>
	/// CharEnhanceData
	/// </summary>
	public delegate void _CharEnhanceData(rs_char_enhance charEnhanceData);
	/// <summary>
	/// Forwards an rs_char_enhance from ReceivedCharEnhanceData, apart from the cue enhance events.
	/// </summary>
	public static event _CharEnhanceData CharEnhanceData;
	public static void ReceivedCharEnhanceData(rs_char_enhance charEnhanceData)
	{
		if (null != CharEnhanceData)
			CharEnhanceData(charEnhanceData);
	}

	/// <summary>
	/// CharUpgradeData
	/// </summary>
	public delegate void _CharUpgradeData(rs_char_upgrade charUpgradeData);
	/// <summary>
	/// Forwards an rs_char_upgrade from ReceivedCharUpgradeData.
	/// </summary>
	public static event _CharUpgradeData CharUpgradeData;
	public static void ReceivedCharUpgradeData(rs_char_upgrade charUpgradeData)
	{
		if (null != CharUpgradeData)
			CharUpgradeData(charUpgradeData);
	}

	/// <summary>
	/// ShotClipInfo
	/// </summary>
	public delegate void _ShotClipInfo();
	/// <summary>
	/// The raising method is ReceiveShotClipInfo, spelled without the d used by most methods here.
	/// </summary>
	public static event _ShotClipInfo ShotClipInfo;
	public static void ReceiveShotClipInfo()
	{
		if (null != ShotClipInfo)
			ShotClipInfo();
	}

	/// <summary>
	/// ShotClipShared
	/// </summary>
	public delegate void _ShotClipShared(rs_shot_clip_shared Protocol);
	/// <summary>
	/// Raised by ReceiveShotClipShared, which forwards the rs_shot_clip_shared it was given.
	/// </summary>
	public static event _ShotClipShared ShotClipShared;
	public static void ReceiveShotClipShared(rs_shot_clip_shared Protocol)
	{
		if (null != ShotClipShared)
			ShotClipShared(Protocol);
	}


	//==================================================================================
	//Exists Popup Reference
	//==================================================================================

	/// <summary>
	/// OpenMainLobbyMenu
	/// </summary>
	public delegate void _OpenMainLobbyMenu();
	/// <summary>
	/// Open and close are separate events. This class keeps no open or closed state, so raising
	/// Open twice without a Close reaches the handlers twice.
	/// </summary>
	public static event _OpenMainLobbyMenu OpenMainLobbyMenu;
	public static void ShowMainLobbyMenu()
	{
		if (null != OpenMainLobbyMenu)
			OpenMainLobbyMenu();
	}

	/// <summary>
	/// CloseMainLobbyMenu
	/// </summary>
	public delegate void _CloseMainLobbyMenu();
	/// <summary>
	/// Raised by HideMainLobbyMenu. Its handlers are separate from those of OpenMainLobbyMenu.
	/// </summary>
	public static event _CloseMainLobbyMenu CloseMainLobbyMenu;
	public static void HideMainLobbyMenu()
	{
		if (null != CloseMainLobbyMenu)
			CloseMainLobbyMenu();
	}

	/// <summary>
	/// OpenRoomSelectionMenu
	/// </summary>
	public delegate void _OpenRoomSelectionMenu(RoomSelectionType selectionType, EnterType enterType);
	/// <summary>
	/// Passes a RoomSelectionType and an EnterType in that order, without checks.
	/// </summary>
	public static event _OpenRoomSelectionMenu OpenRoomSelectionMenu;
	public static void ShowRoomSelectionMenu(RoomSelectionType selectionType, EnterType enterType)
	{
		if (null != OpenRoomSelectionMenu)
			OpenRoomSelectionMenu(selectionType, enterType);
	}

	/// <summary>
	/// CloseRoomSelectionMenu
	/// </summary>
	public delegate void _CloseRoomSelectionMenu(ExitType selectionType);
	/// <summary>
	/// The parameter is named selectionType, but its type is ExitType.
	/// </summary>
	public static event _CloseRoomSelectionMenu CloseRoomSelectionMenu;
	public static void HideRoomSelectionMenu(ExitType selectionType)
	{
		if (null != CloseRoomSelectionMenu)
			CloseRoomSelectionMenu(selectionType);
	}

	/// <summary>
	/// OpenClubBattleMenu
	/// </summary>
	public delegate void _OpenClubBattleMenu();
	/// <summary>
	/// Raised by ShowClubBattleMenu with no payload.
	/// </summary>
	public static event _OpenClubBattleMenu OpenClubBattleMenu;
	public static void ShowClubBattleMenu()
	{
		if (null != OpenClubBattleMenu)
			OpenClubBattleMenu();
	}

	/// <summary>
	/// CloseClubBattleMenu
	/// </summary>
	public delegate void _CloseClubBattleMenu();
	/// <summary>
	/// Raised by HideClubBattleMenu. It pairs with OpenClubBattleMenu by name only.
	/// </summary>
	public static event _CloseClubBattleMenu CloseClubBattleMenu;
	public static void HideClubBattleMenu()
	{
		if (null != CloseClubBattleMenu)
			CloseClubBattleMenu();
	}

	/// <summary>
	/// OpenAchievementMenu
	/// </summary>
	public delegate void _OpenAchievementMenu();
	/// <summary>
	/// Raised by ShowAchievementMenu. No close event for it is declared here.
	/// </summary>
	public static event _OpenAchievementMenu OpenAchievementMenu;
	public static void ShowAchievementMenu()
	{
		if (null != OpenAchievementMenu)
			OpenAchievementMenu();
	}

	/// <summary>
	/// OpenRouletteMinigame
	/// </summary>
	public delegate void _OpenRouletteMinigame();
	/// <summary>
	/// Raised by ShowRouletteMinigame with no payload.
	/// </summary>
	public static event _OpenRouletteMinigame OpenRouletteMinigame;
	public static void ShowRouletteMinigame()
	{
		if (null != OpenRouletteMinigame)
			OpenRouletteMinigame();
	}

	/// <summary>
	/// OpenHiloMinigame
	/// </summary>
	public delegate void _OpenHiloMinigame();
	/// <summary>
	/// Raised by ShowHiloMinigame with no payload.
	/// </summary>
	public static event _OpenHiloMinigame OpenHiloMinigame;
	public static void ShowHiloMinigame()
	{
		if (null != OpenHiloMinigame)
			OpenHiloMinigame();
	}

	/// <summary>
	/// OpenRankingMenu
	/// </summary>
	public delegate void _OpenRankingMenu();
	/// <summary>
	/// Raised by ShowRankingMenu with no payload.
	/// </summary>
	public static event _OpenRankingMenu OpenRankingMenu;
	public static void ShowRankingMenu()
	{
		if (null != OpenRankingMenu)
			OpenRankingMenu();
	}

	/// <summary>
	/// OpenProfileMenu
	/// </summary>
	public delegate void _OpenProfileMenu();
	/// <summary>
	/// Raised by ShowProfileMenu. It is independent of OpenProfilePopup and OpenMyProfileMenu
	/// further down.
	/// </summary>
	public static event _OpenProfileMenu OpenProfileMenu;
	public static void ShowProfileMenu()
	{
		if (null != OpenProfileMenu)
			OpenProfileMenu ();
	}

	/// <summary>
	/// OpenSendPostMenu
	/// </summary>
	public delegate void _OpenSendPostMenu();
	/// <summary>
	/// Raised by ShowSendPostMenu with no payload.
	/// </summary>
	public static event _OpenSendPostMenu OpenSendPostMenu;
	public static void ShowSendPostMenu()
	{
		if (null != OpenSendPostMenu)
			OpenSendPostMenu ();
	}

	/// <summary>
	/// OpenReceivePostMenu
	/// </summary>
	public delegate void _OpenReceivePostMenu();
	/// <summary>
	/// Raised by ShowReceivePostMenu. The popup of the same name further down is a separate event.
	/// </summary>
	public static event _OpenReceivePostMenu OpenReceivePostMenu;
	public static void ShowReceivePostMenu()
	{
		if (null != OpenReceivePostMenu)
			OpenReceivePostMenu ();
	}

	/// <summary>
	/// OpenMainShopMenu
	/// </summary>
	public delegate void _OpenMainShopMenu();
	/// <summary>
	/// Raised by ShowMainShopMenu, separate from the generic OpenShopMenu below.
	/// </summary>
	public static event _OpenMainShopMenu OpenMainShopMenu;
	public static void ShowMainShopMenu()
	{
		if (null != OpenMainShopMenu)
			OpenMainShopMenu();
	}

	/// <summary>
	/// OpenCueShopMenu
	/// </summary>
	public delegate void _OpenCueShopMenu();
	/// <summary>
	/// Raised by ShowCueShopMenu with no payload.
	/// </summary>
	public static event _OpenCueShopMenu OpenCueShopMenu;
	public static void ShowCueShopMenu()
	{
		if (null != OpenCueShopMenu)
			OpenCueShopMenu();
	}

	/// <summary>
	/// OpenChattingPackShopMenu
	/// </summary>
	public delegate void _OpenChattingPackShopMenu();
	/// <summary>
	/// Raised by ShowChattingPackShopMenu with no payload.
	/// </summary>
	public static event _OpenChattingPackShopMenu OpenChattingPackShopMenu;
	public static void ShowChattingPackShopMenu()
	{
		if (null != OpenChattingPackShopMenu)
			OpenChattingPackShopMenu();
	}

	/// <summary>
	/// OpenChattingPackOrderMenu
	/// </summary>
	public delegate void _OpenChattingPackOrderMenu();
	/// <summary>
	/// Raised by ShowChattingPackOrderMenu. OpenChatPackOrderPopup is a different event.
	/// </summary>
	public static event _OpenChattingPackOrderMenu OpenChattingPackOrderMenu;
	public static void ShowChattingPackOrderMenu()
	{
		if (null != OpenChattingPackOrderMenu)
			OpenChattingPackOrderMenu();
	}

	/// <summary>
	/// OpenMinigameShopMenu
	/// </summary>
	public delegate void _OpenMinigameShopMenu();
	/// <summary>
	/// Raised by ShowMinigameShopMenu with no payload.
	/// </summary>
	public static event _OpenMinigameShopMenu OpenMinigameShopMenu;
	public static void ShowMinigameShopMenu()
	{
		if (null != OpenMinigameShopMenu)
			OpenMinigameShopMenu();
	}

	/// <summary>
	/// OpenMyCueMenu
	/// </summary>
	public delegate void _OpenMyCueMenu();
	/// <summary>
	/// Raised by ShowMyCueMenu with no payload.
	/// </summary>
	public static event _OpenMyCueMenu OpenMyCueMenu;
	public static void ShowMyCueMenu()
	{
		if (null != OpenMyCueMenu)
			OpenMyCueMenu();
	}

	/// <summary>
	/// OpenGameOptionPopup
	/// </summary>
	public delegate void _OpenGameOptionPopup();
	/// <summary>
	/// Raised by ShowGameOptionPopup with no payload.
	/// </summary>
	public static event _OpenGameOptionPopup OpenGameOptionPopup;
	public static void ShowGameOptionPopup()
	{
		if (null != OpenGameOptionPopup)
			OpenGameOptionPopup();
	}

	/// <summary>
	/// OpenLibraryMenu
	/// </summary>
	public delegate void _OpenLibraryMenu();
	/// <summary>
	/// Raised by ShowLibraryMenu. It is independent of OpenLibraryFamilyMenu.
	/// </summary>
	public static event _OpenLibraryMenu OpenLibraryMenu;
	public static void ShowLibraryMenu()
	{
		if (null != OpenLibraryMenu)
			OpenLibraryMenu();
	}

	/// <summary>
	/// OpenShopMenu
	/// </summary>
	public delegate void _OpenShopMenu();
	/// <summary>
	/// Raised by ShowShopMenu. Its close counterpart is CloseShopMenu.
	/// </summary>
	public static event _OpenShopMenu OpenShopMenu;
	public static void ShowShopMenu()
	{
		if (null != OpenShopMenu)
			OpenShopMenu();
	}

	/// <summary>
	/// CloseShopMenu
	/// </summary>
	public delegate void _HideShopMenu();
	/// <summary>
	/// The event is CloseShopMenu, but its delegate type is _HideShopMenu and HideShopMenu raises
	/// it.
	/// </summary>
	public static event _HideShopMenu CloseShopMenu;
	public static void HideShopMenu()
	{
		if (null != CloseShopMenu)
			CloseShopMenu();
	}

	/// <summary>
	/// OpenPvPShopMenu
	/// </summary>
	public delegate void _OpenPvPShopMenu();
	/// <summary>
	/// Raised by ShowPvPShopMenu with no payload.
	/// </summary>
	public static event _OpenPvPShopMenu OpenPvPShopMenu;
	public static void ShowPvPShopMenu()
	{
		if (null != OpenPvPShopMenu)
			OpenPvPShopMenu();
	}

	/// <summary>
	/// OpenMyEquipmentMenu
	/// </summary>
	public delegate void _OpenMyEquipmentMenu();
	/// <summary>
	/// Raised by ShowMyEquipmentMenu with no payload.
	/// </summary>
	public static event _OpenMyEquipmentMenu OpenMyEquipmentMenu;
	public static void ShowMyEquipmentMenu()
	{
		if (null != OpenMyEquipmentMenu)
			OpenMyEquipmentMenu();
	}

	/// <summary>
	/// OpenCueDetailMenu
	/// </summary>
	public delegate void _OpenCueDetailMenu();
	/// <summary>
	/// Raised by ShowCueDetailMenu. Several cue detail popups below are separate events.
	/// </summary>
	public static event _OpenCueDetailMenu OpenCueDetailMenu;
	public static void ShowCueDetailMenu()
	{
		if (null != OpenCueDetailMenu)
			OpenCueDetailMenu();
	}

	/// <summary>
	/// OpenLibraryFamilyMenu
	/// </summary>
	public delegate void _OpenLibraryFamilyMenu();
	/// <summary>
	/// The raising method is ShowLibraryFamilyCueMenu, which has a word the event name lacks.
	/// </summary>
	public static event _OpenLibraryFamilyMenu OpenLibraryFamilyMenu;
	public static void ShowLibraryFamilyCueMenu()
	{
		if (null != OpenLibraryFamilyMenu)
			OpenLibraryFamilyMenu();
	}

	/// <summary>
	/// OpenCueUpgradeMenu
	/// </summary>
	public delegate void _OpenCueUpgradeMenu();
	/// <summary>
	/// Raised by ShowCueUpgradeMenu with no payload.
	/// </summary>
	public static event _OpenCueUpgradeMenu OpenCueUpgradeMenu;
	public static void ShowCueUpgradeMenu()
	{
		if (null != OpenCueUpgradeMenu)
			OpenCueUpgradeMenu();
	}

	/// <summary>
	/// OpenCueTranscendMenu
	/// </summary>
	public delegate void _OpenCueTranscendMenu();
	/// <summary>
	/// Raised by ShowCueTranscendMenu. The forced variant below is a separate event, so raising one
	/// never triggers the other's handlers.
	/// </summary>
	public static event _OpenCueTranscendMenu OpenCueTranscendMenu;
	public static void ShowCueTranscendMenu()
	{
		if (null != OpenCueTranscendMenu)
			OpenCueTranscendMenu();
	}

	/// <summary>
	/// OpenCueTranscendMenu Force 기존 화면에서 큐강화화면으로 간다.
	/// </summary>
	public delegate void _ForceOpenCueTranscendMenu();
	/// <summary>
	/// Raised by ForceShowCueTranscendMenu. Because its handlers are distinct, a listener that
	/// should react to both paths must subscribe to both events.
	/// </summary>
	public static event _ForceOpenCueTranscendMenu ForceOpenCueTranscendMenu;
	public static void ForceShowCueTranscendMenu()
	{
		if (null != ForceOpenCueTranscendMenu)
			ForceOpenCueTranscendMenu();
	}

	/// <summary>
	/// OpenSingleMissionMenu
	/// </summary>
	public delegate void _OpenSingleMissionMenu();
	/// <summary>
	/// Raised by ShowSingleMissionMenu. EnterSingleMission near the top is a different event that
	/// carries a stage number.
	/// </summary>
	public static event _OpenSingleMissionMenu OpenSingleMissionMenu;
	public static void ShowSingleMissionMenu()
	{
		if (null != OpenSingleMissionMenu)
			OpenSingleMissionMenu();
	}

	/// <summary>
	/// OpenClubMenu
	/// </summary>
	public delegate void _OpenClubMenu();
	/// <summary>
	/// Raised by ShowClubMenu with no payload.
	/// </summary>
	public static event _OpenClubMenu OpenClubMenu;
	public static void ShowClubMenu()
	{
		if (null != OpenClubMenu)
			OpenClubMenu();
	}

	/// <summary>
	/// OpenClubManagementMenu
	/// </summary>
	public delegate void _OpenClubManagementMenu();
	/// <summary>
	/// Raised by ShowClubManagementMenu with no payload.
	/// </summary>
	public static event _OpenClubManagementMenu OpenClubManagementMenu;
	public static void ShowClubManagementMenu()
	{
		if (null != OpenClubManagementMenu)
			OpenClubManagementMenu();
	}

	/// <summary>
	/// OpenClubCreationMenu
	/// </summary>
	public delegate void _OpenClubCreationMenu();
	/// <summary>
	/// Raised by ShowClubCreationMenu with no payload.
	/// </summary>
	public static event _OpenClubCreationMenu OpenClubCreationMenu;
	public static void ShowClubCreationMenu()
	{
		if (null != OpenClubCreationMenu)
			OpenClubCreationMenu();
	}

	/// <summary>
	/// OpenMyClubMenuFromCreation
	/// </summary>
	public delegate void _OpenMyClubMenuFromCreation();
	/// <summary>
	/// This and the next two events all lead to the club menu, and each is named for a different
	/// source screen. A handler learns where the request came from only by which event it is
	/// attached to.
	/// </summary>
	public static event _OpenMyClubMenuFromCreation OpenMyClubMenuFromCreation;
	public static void ShowMyClubMenuFromCreation()
	{
		if (null != OpenMyClubMenuFromCreation)
			OpenMyClubMenuFromCreation();
	}

	/// <summary>
	/// OpenMyClubMenuFromNoClub
	/// </summary>
	public delegate void _OpenMyClubMenuFromNoClub();
	/// <summary>
	/// Raised by ShowMyClubMenuFromNoClub, as one of the three source-specific events.
	/// </summary>
	public static event _OpenMyClubMenuFromNoClub OpenMyClubMenuFromNoClub;
	public static void ShowMyClubMenuFromNoClub()
	{
		if (null != OpenMyClubMenuFromNoClub)
			OpenMyClubMenuFromNoClub();
	}

	/// <summary>
	/// OpenMyClubMenuFromManagement
	/// </summary>
	public delegate void _OpenMyClubMenuFromManagement();
	/// <summary>
	/// Raised by ShowMyClubMenuFromManagement, as one of the three source-specific events.
	/// </summary>
	public static event _OpenMyClubMenuFromManagement OpenMyClubMenuFromManagement;
	public static void ShowMyClubMenuFromManagement()
	{
		if (null != OpenMyClubMenuFromManagement)
			OpenMyClubMenuFromManagement();
	}

	/// <summary>
	/// OpenClubShop
	/// </summary>
	public delegate void _OpenClubShop();
	/// <summary>
	/// Raised by ShowClubShop with no payload.
	/// </summary>
	public static event _OpenClubShop OpenClubShop;
	public static void ShowClubShop()
	{
		if (null != OpenClubShop)
			OpenClubShop();
	}

	/// <summary>
	/// OpenNoClubMenuFromClubManagement
	/// </summary>
	public delegate void _OpenNoClubMenuFromClubManagement();
	/// <summary>
	/// Like the club-menu trio above, these three no-club events differ only by source screen.
	/// </summary>
	public static event _OpenNoClubMenuFromClubManagement OpenNoClubMenuFromClubManagement;
	public static void ShowNoClubMenuFromClubManagement()
	{
		if (null != OpenNoClubMenuFromClubManagement)
			OpenNoClubMenuFromClubManagement();
	}

	/// <summary>
	/// OpenNoClubMenuFromMyClub
	/// </summary>
	public delegate void _OpenNoClubMenuFromMyClub();
	/// <summary>
	/// Raised by ShowNoClubMenuFromMyClub.
	/// </summary>
	public static event _OpenNoClubMenuFromMyClub OpenNoClubMenuFromMyClub;
	public static void ShowNoClubMenuFromMyClub()
	{
		if (null != OpenNoClubMenuFromMyClub)
			OpenNoClubMenuFromMyClub();
	}

	/// <summary>
	/// OpenNoClubMenuFromClubShop
	/// </summary>
	public delegate void _OpenNoClubMenuFromClubShop();
	/// <summary>
	/// Raised by ShowNoClubMenuFromClubShop.
	/// </summary>
	public static event _OpenNoClubMenuFromClubShop OpenNoClubMenuFromClubShop;
	public static void ShowNoClubMenuFromClubShop()
	{
		if (null != OpenNoClubMenuFromClubShop)
			OpenNoClubMenuFromClubShop();
	}

	/// <summary>
	/// OpenArenaMenu
	/// </summary>
	public delegate void _OpenArenaMenu();
	/// <summary>
	/// Raised by ShowArenaMenu. It closes through CloseArenaMenu, which takes an ExitType.
	/// </summary>
	public static event _OpenArenaMenu OpenArenaMenu;
	public static void ShowArenaMenu()
	{
		if (null != OpenArenaMenu)
			OpenArenaMenu();
	}

	/// <summary>
	/// OpenArenaRankingPopup
	/// </summary>
	public delegate void _OpenArenaRankingPopup();
	/// <summary>
	/// Raised by ShowArenaRankingPopup with no payload.
	/// </summary>
	public static event _OpenArenaRankingPopup OpenArenaRankingPopup;
	public static void ShowArenaRankingPopup()
	{
		if (null != OpenArenaRankingPopup)
			OpenArenaRankingPopup();
	}

	/// <summary>
	/// CloseArenaMenu
	/// </summary>
	public delegate void _HideArenaMenu(ExitType exitType);
	/// <summary>
	/// The event is CloseArenaMenu, with delegate _HideArenaMenu, and it is raised by HideArenaMenu
	/// with an unchecked ExitType.
	/// </summary>
	public static event _HideArenaMenu CloseArenaMenu;
	public static void HideArenaMenu(ExitType exitType)
	{
		if (null != CloseArenaMenu)
			CloseArenaMenu(exitType);
	}

	/// <summary>
	/// CloseArenaInfo
	/// </summary>
	public delegate void _HideArenaInfo();
	/// <summary>
	/// Raised by HideArenaInfo. It takes no ExitType, unlike CloseArenaMenu.
	/// </summary>
	public static event _HideArenaInfo CloseArenaInfo;
	public static void HideArenaInfo()
	{
		if (null != CloseArenaInfo)
			CloseArenaInfo();
	}


	/// <summary>
	/// OpenArenaShop
	/// </summary>
	public delegate void _OpenArenaShop();
	/// <summary>
	/// Raised by ShowArenaShop. It pairs with CloseArenaShop.
	/// </summary>
	public static event _OpenArenaShop OpenArenaShop;
	public static void ShowArenaShop()
	{
		if (null != OpenArenaShop)
			OpenArenaShop();
	}

	/// <summary>
	/// CloseArenaShop
	/// </summary>
	public delegate void _HideArenaShop();
	/// <summary>
	/// The delegate is _HideArenaShop and the method is HideArenaShop, but the event is
	/// CloseArenaShop.
	/// </summary>
	public static event _HideArenaShop CloseArenaShop;
	public static void HideArenaShop()
	{
		if (null != CloseArenaShop)
			CloseArenaShop();
	}


	/// <summary>
	/// CloseArenaShopInfo
	/// </summary>
	public delegate void _HideArenaShopInfo();
	/// <summary>
	/// Raised by HideArenaShopInfo. It is separate from CloseArenaShop.
	/// </summary>
	public static event _HideArenaShopInfo CloseArenaShopInfo;
	public static void HideArenaShopInfo()
	{
		if (null != CloseArenaShopInfo)
			CloseArenaShopInfo();
	}

	/// <summary>
	/// OpenClubBattleChoiceMenu
	/// </summary>
	public delegate void _OpenClubBattleChoiceMenu();
	/// <summary>
	/// Raised by ShowClubBattleChoiceMenu with no payload.
	/// </summary>
	public static event _OpenClubBattleChoiceMenu OpenClubBattleChoiceMenu;
	public static void ShowClubBattleChoiceMenu()
	{
		if (null != OpenClubBattleChoiceMenu)
			OpenClubBattleChoiceMenu();
	}

	/// <summary>
	/// OpenClubTournamentMenu
	/// </summary>
	public delegate void _OpenClubTournamentMenu();
	/// <summary>
	/// Raised by ShowClubTournamentMenu with no payload.
	/// </summary>
	public static event _OpenClubTournamentMenu OpenClubTournamentMenu;
	public static void ShowClubTournamentMenu()
	{
		if (null != OpenClubTournamentMenu)
			OpenClubTournamentMenu();
	}

	/// <summary>
	/// OpenObserverRoom
	/// </summary>
	public delegate void _OpenObserverRoom(bool isNomal, rs_clubmtr_unearned_result protocol);
	/// <summary>
	/// Forwards the bool, spelled isNomal, and an rs_clubmtr_unearned_result. Neither is checked.
	/// </summary>
	public static event _OpenObserverRoom OpenObserverRoom;
	public static void ShowObserverRoom(bool isNomal, rs_clubmtr_unearned_result protocol)
	{
		if (null != OpenObserverRoom)
			OpenObserverRoom(isNomal, protocol);
	}

	/// <summary>
	/// OpenClubCheerUpPopup
	/// </summary>
	public delegate void _OpenClubCheerUpPopup();
	/// <summary>
	/// Raised by ShowClubCheerUpPopup with no payload.
	/// </summary>
	public static event _OpenClubCheerUpPopup OpenClubCheerUpPopup;
	public static void ShowClubCheerUpPopup()
	{
		if (null != OpenClubCheerUpPopup)
			OpenClubCheerUpPopup();
	}

	/// <summary>
	/// OpenClubRepresent
	/// </summary>
	public delegate void _OpenClubRepresent();
	/// <summary>
	/// Raised by ShowClubRepresent with no payload.
	/// </summary>
	public static event _OpenClubRepresent OpenClubRepresent;
	public static void ShowClubRepresent()
	{
		if (null != OpenClubRepresent)
			OpenClubRepresent();
	}

	/// <summary>
	/// OpenClubTournamentReward
	/// </summary>
	public delegate void _OpenClubTournamentReward();
	/// <summary>
	/// Raised by ShowClubTournamentReward with no payload.
	/// </summary>
	public static event _OpenClubTournamentReward OpenClubTournamentReward;
	public static void ShowClubTournamentReward()
	{
		if (null != OpenClubTournamentReward)
			OpenClubTournamentReward();
	}

	/// <summary>
	/// OpenClubSeasonCampMenu
	/// </summary>
	public delegate void _OpenClubSeasonCampMenu();
	/// <summary>
	/// Raised by ShowClubSeasonCampMenu. Its info popup is a separate event further down.
	/// </summary>
	public static event _OpenClubSeasonCampMenu OpenClubSeasonCampMenu;
	public static void ShowClubSeasonCampMenu()
	{
		if (null != OpenClubSeasonCampMenu)
			OpenClubSeasonCampMenu();
	}

	//==============================================================================================
	//Popup Group
	//==============================================================================================

	/// <summary>
	/// OpenProfilePopup
	/// </summary>
	public delegate void _OpenProfilePopup();
	/// <summary>
	/// Raised by ShowProfilePopup, independently of OpenProfileMenu.
	/// </summary>
	public static event _OpenProfilePopup OpenProfilePopup;
	public static void ShowProfilePopup()
	{
		if (null != OpenProfilePopup)
			OpenProfilePopup();
	}

	/// <summary>
	/// OpenEarnMoneyPopup
	/// </summary>
	public delegate void _OpenEarnMoneyPopup();
	/// <summary>
	/// Raised by ShowEarnMoneyPopup with no payload.
	/// </summary>
	public static event _OpenEarnMoneyPopup OpenEarnMoneyPopup;
	public static void ShowEarnMoneyPopup()
	{
		if (null != OpenEarnMoneyPopup)
			OpenEarnMoneyPopup();
	}

	/// <summary>
	/// OpenEarnCuePopup
	/// </summary>
	public delegate void _OpenEarnCuePopup();
	/// <summary>
	/// Raised by ShowEarnCuePopup with no payload.
	/// </summary>
	public static event _OpenEarnCuePopup OpenEarnCuePopup;
	public static void ShowEarnCuePopup()
	{
		if (null != OpenEarnCuePopup)
			OpenEarnCuePopup();
	}

	/// <summary>
	/// OpenLastWeekRankPopup
	/// </summary>
	public delegate void _OpenLastWeekRankPopup();
	/// <summary>
	/// Raised by ShowLastWeekRankPopup, whose declaration has a space before the parentheses.
	/// </summary>
	public static event _OpenLastWeekRankPopup OpenLastWeekRankPopup;
	public static void ShowLastWeekRankPopup ()
	{
		if (null != OpenLastWeekRankPopup)
			OpenLastWeekRankPopup();
	}

	/// <summary>
	/// CloseLastWeekRankPopup
	/// </summary>
	public delegate void _CloseLastWeekRankPopup();
	/// <summary>
	/// Raised by HideLastWeekRankPopup. It pairs by name with the open event above.
	/// </summary>
	public static event _CloseLastWeekRankPopup CloseLastWeekRankPopup;
	public static void HideLastWeekRankPopup()
	{
		if (null != CloseLastWeekRankPopup)
			CloseLastWeekRankPopup();
	}

	/// <summary>
	/// OpenLeagueInformationPopup
	/// </summary>
	public delegate void _OpenLeagueInformationPopup();
	/// <summary>
	/// Raised by ShowLeagueInformationPopup. The other-league variant is a separate event.
	/// </summary>
	public static event _OpenLeagueInformationPopup OpenLeagueInformationPopup;
	public static void ShowLeagueInformationPopup()
	{
		if (null != OpenLeagueInformationPopup)
			OpenLeagueInformationPopup();
	}

	/// <summary>
	/// OpenOtherLeagueInformationPopup
	/// </summary>
	public delegate void _OpenOtherLeagueInformationPopup();
	/// <summary>
	/// Raised by ShowOtherLeagueInformationPopup with no payload.
	/// </summary>
	public static event _OpenOtherLeagueInformationPopup OpenOtherLeagueInformationPopup;
	public static void ShowOtherLeagueInformationPopup()
	{
		if (null != OpenOtherLeagueInformationPopup)
			OpenOtherLeagueInformationPopup();
	}

	/// <summary>
	/// OpenHiLoInformationPopup
	/// </summary>
	public delegate void _OpenHiLoInformationPopup();
	/// <summary>
	/// Raised by ShowHiLoInformationPopup with no payload.
	/// </summary>
	public static event _OpenHiLoInformationPopup OpenHiLoInformationPopup;
	public static void ShowHiLoInformationPopup()
	{
		if (null != OpenHiLoInformationPopup)
			OpenHiLoInformationPopup();
	}

	/// <summary>
	/// OpenEventPopup
	/// </summary>
	public delegate void _OpenEventPopup();
	/// <summary>
	/// Raised by ShowEventPopup. The several event-page popups below are separate events.
	/// </summary>
	public static event _OpenEventPopup OpenEventPopup;
	public static void ShowEventPopup()
	{
		if (null != OpenEventPopup)
			OpenEventPopup();
	}

	/// <summary>
	/// OpenCueInfoPopup
	/// </summary>
	public delegate void _OpenCueInfoPopup();
	/// <summary>
	/// Raised by ShowCueInfoPopup with no payload.
	/// </summary>
	public static event _OpenCueInfoPopup OpenCueInfoPopup;
	public static void ShowCueInfoPopup()
	{
		if (null != OpenCueInfoPopup)
			OpenCueInfoPopup();
	}

	/// <summary>
	/// OpenFriendAreaSelectPopup
	/// </summary>
	public delegate void _OpenFriendAreaSelectPopup();
	/// <summary>
	/// Raised by ShowFriendAreaSelectPopup with no payload.
	/// </summary>
	public static event _OpenFriendAreaSelectPopup OpenFriendAreaSelectPopup;
	public static void ShowFriendAreaSelectPopup()
	{
		if (null != OpenFriendAreaSelectPopup)
			OpenFriendAreaSelectPopup ();
	}

	/// <summary>
	/// OpenReceivePostPopup
	/// </summary>
	public delegate void _OpenReceivePostPopup(bool isMulti);
	/// <summary>
	/// Forwards the bool isMulti, and handlers decide between single and multiple receipt.
	/// </summary>
	public static event _OpenReceivePostPopup OpenReceivePostPopup;
	public static void ShowReceivePostPopup(bool isMulti)
	{
		if (null != OpenReceivePostPopup)
			OpenReceivePostPopup (isMulti);
	}

	/// <summary>
	/// OpenSeasonNewPopup
	/// </summary>
	public delegate void _OpenSeasonNewPopup();
	/// <summary>
	/// Raised by ShowSeasonNewPopup with no payload.
	/// </summary>
	public static event _OpenSeasonNewPopup OpenSeasonNewPopup;
	public static void ShowSeasonNewPopup()
	{
		if (null != OpenSeasonNewPopup)
			OpenSeasonNewPopup ();
	}

	/// <summary>
	/// OpenSeasonEndPopup
	/// </summary>
	public delegate void _OpenSeasonEndPopup();
	/// <summary>
	/// Raised by ShowSeasonEndPopup with no payload.
	/// </summary>
	public static event _OpenSeasonEndPopup OpenSeasonEndPopup;
	public static void ShowSeasonEndPopup()
	{
		if (null != OpenSeasonEndPopup)
			OpenSeasonEndPopup ();
	}

	/// <summary>
	/// OpenDailyRewardPopup
	/// </summary>
	public delegate void _OpenDailyRewardPopup();
	/// <summary>
	/// Raised by ShowDailyRewardPopup. It is separate from DailyRewardData, which carries the
	/// server result.
	/// </summary>
	public static event _OpenDailyRewardPopup OpenDailyRewardPopup;
	public static void ShowDailyRewardPopup()
	{
		if (null != OpenDailyRewardPopup)
			OpenDailyRewardPopup ();
	}

	/// <summary>
	/// OpenLevelUpPopup
	/// </summary>
	public delegate void _OpenLevelUpPopup();
	/// <summary>
	/// Raised by ShowLevelUpPopup. It is separate from NewLevelData, which carries the level
	/// number.
	/// </summary>
	public static event _OpenLevelUpPopup OpenLevelUpPopup;
	public static void ShowLevelUpPopup()
	{
		if (null != OpenLevelUpPopup)
			OpenLevelUpPopup ();
	}

	/// <summary>
	/// OpenFriendReversePopup
	/// </summary>
	public delegate void _OpenFriendReversePopup();
	/// <summary>
	/// Raised by ShowFriendReversePopup with no payload.
	/// </summary>
	public static event _OpenFriendReversePopup OpenFriendReversePopup;
	public static void ShowFriendReversePopup()
	{
		if (null != OpenFriendReversePopup)
			OpenFriendReversePopup ();
	}

	/// <summary>
	/// OpenChatPackOrderPopup
	/// </summary>
	public delegate void _OpenChatPackOrderPopup();
	/// <summary>
	/// Raised by ShowChatPackOrderPopup, a different event from OpenChattingPackOrderMenu.
	/// </summary>
	public static event _OpenChatPackOrderPopup OpenChatPackOrderPopup;
	public static void ShowChatPackOrderPopup()
	{
		if (null != OpenChatPackOrderPopup)
			OpenChatPackOrderPopup ();
	}

	/// <summary>
	/// OpenKakaotalkSharePopup
	/// </summary>
	public delegate void _OpenKakaotalkSharePopup(FacebookPlatform.PostType messageType);
	/// <summary>
	/// This share popup and the next one both take a FacebookPlatform.PostType, though they are
	/// separate events with their own handlers.
	/// </summary>
	public static event _OpenKakaotalkSharePopup OpenKakaotalkSharePopup;
	public static void ShowKakaotalkSharePopup(FacebookPlatform.PostType messageType)
	{
		if (null != OpenKakaotalkSharePopup)
			OpenKakaotalkSharePopup (messageType);
	}

	/// <summary>
	/// OpenKakaoStorySharePopup
	/// </summary>
	public delegate void _OpenKakaoStorySharePopup(FacebookPlatform.PostType messageType);
	/// <summary>
	/// Raised by ShowKakaoStorySharePopup, which forwards the PostType unchanged.
	/// </summary>
	public static event _OpenKakaoStorySharePopup OpenKakaoStorySharePopup;
	public static void ShowKakaoStorySharePopup(FacebookPlatform.PostType messageType)
	{
		if (null != OpenKakaoStorySharePopup)
			OpenKakaoStorySharePopup (messageType);
	}

	/// <summary>
	/// OpenCueDetailPopup
	/// </summary>
	public delegate void _OpenCueDetailPopup();
	/// <summary>
	/// Raised by ShowCueDetailPopup. The variants below are separate events.
	/// </summary>
	public static event _OpenCueDetailPopup OpenCueDetailPopup;
	public static void ShowCueDetailPopup()
	{
		if (null != OpenCueDetailPopup)
			OpenCueDetailPopup ();
	}

	/// <summary>
	/// OpenCueDetailPopupInside
	/// </summary>
	public delegate void _OpenCueDetailPopupInside();
	/// <summary>
	/// Raised by ShowCueDetailPopupInside with no payload.
	/// </summary>
	public static event _OpenCueDetailPopupInside OpenCueDetailPopupInside;
	public static void ShowCueDetailPopupInside()
	{
		if (null != OpenCueDetailPopupInside)
			OpenCueDetailPopupInside ();
	}

	/// <summary>
	/// OpenCueDetailFromUpgradeMenu
	/// </summary>
	public delegate void _OpenCueDetailFromUpgradeMenu();
	/// <summary>
	/// Raised by a method spelled ShowCueDetaiFromUpgradeMenu; search for that spelling when
	/// finding callers.
	/// </summary>
	public static event _OpenCueDetailFromUpgradeMenu OpenCueDetailFromUpgradeMenu;
	public static void ShowCueDetaiFromUpgradeMenu()
	{
		if (null != OpenCueDetailFromUpgradeMenu)
			OpenCueDetailFromUpgradeMenu ();
	}

	/// <summary>
	/// OpenCueDetailFromCueData
	/// </summary>
	public delegate void _OpenCueDetailFromCueData(LordeTec.CueData cueData);
	/// <summary>
	/// Unlike the other cue detail events, this one carries a LordeTec.CueData, and a null value is
	/// passed through.
	/// </summary>
	public static event _OpenCueDetailFromCueData OpenCueDetailFromCueData;
	public static void ShowCueDetaiFromCueData(LordeTec.CueData cueData)
	{
		if (null != OpenCueDetailFromCueData)
			OpenCueDetailFromCueData (cueData);
	}

	/// <summary>
	/// OpenCuePartUpgradePopup
	/// </summary>
	public delegate void _OpenCuePartUpgradePopup();
	/// <summary>
	/// Raised by ShowCuePartUpgradePopup with no payload.
	/// </summary>
	public static event _OpenCuePartUpgradePopup OpenCuePartUpgradePopup;
	public static void ShowCuePartUpgradePopup()
	{
		if (null != OpenCuePartUpgradePopup)
			OpenCuePartUpgradePopup ();
	}

	/// <summary>
	/// OpenCueUpgradeFXPopup
	/// </summary>
	public delegate void _OpenCueUpgradeFXPopup(UpgradeType type);
	/// <summary>
	/// Forwards the UpgradeType it was given, without checking it.
	/// </summary>
	public static event _OpenCueUpgradeFXPopup OpenCueUpgradeFXPopup;
	public static void ShowCueUpgradeFXPopup(UpgradeType type)
	{
		if (null != OpenCueUpgradeFXPopup)
			OpenCueUpgradeFXPopup (type);
	}

	/// <summary>
	/// OpenCueDisassemblePopup
	/// </summary>
	public delegate void _OpenCueDisassemblePopup();
	/// <summary>
	/// Raised by ShowCueDisassemblePopup. OpenCueDeconstructPopup further down is a different
	/// event.
	/// </summary>
	public static event _OpenCueDisassemblePopup OpenCueDisassemblePopup;
	public static void ShowCueDisassemblePopup()
	{
		if (null != OpenCueDisassemblePopup)
			OpenCueDisassemblePopup ();
	}

	/// <summary>
	/// OpenCuePieceInfoPopup
	/// </summary>
	public delegate void _OpenCuePieceInfoPopup();
	/// <summary>
	/// Raised by ShowCuePieceInfoPopup with no payload.
	/// </summary>
	public static event _OpenCuePieceInfoPopup OpenCuePieceInfoPopup;
	public static void ShowCuePieceInfoPopup()
	{
		if (null != OpenCuePieceInfoPopup)
			OpenCuePieceInfoPopup();
	}


	/// <summary>
	/// OpenCueNotEnoughPopup
	/// </summary>
	public delegate void _OpenCueNotEnoughPopup();
	/// <summary>
	/// Raised by ShowCueNotEnoughPopup with no payload.
	/// </summary>
	public static event _OpenCueNotEnoughPopup OpenCueNotEnoughPopup;
	public static void ShowCueNotEnoughPopup()
	{
		if (null != OpenCueNotEnoughPopup)
			OpenCueNotEnoughPopup ();
	}


	/// <summary>
	/// OpenObtainItemFXPopup
	/// </summary>
	public delegate void _OpenObtainItemFXPopup();
	/// <summary>
	/// Raised by ShowObtainItemFXPopup with no payload.
	/// </summary>
	public static event _OpenObtainItemFXPopup OpenObtainItemFXPopup;
	public static void ShowObtainItemFXPopup()
	{
		if (null != OpenObtainItemFXPopup)
			OpenObtainItemFXPopup ();
	}

	/// <summary>
	/// OpenObtainCashFXPopup
	/// </summary>
	public delegate void _OpenObtainCashFXPopup(string titleText);
	/// <summary>
	/// ShowObtainCashFXPopup is overloaded: with only a title it raises this event, and with a
	/// title and a callback it raises OpenObtainMultiCashFXPopup. Which handlers run depends on the
	/// argument list.
	/// </summary>
	public static event _OpenObtainCashFXPopup OpenObtainCashFXPopup;
	public static void ShowObtainCashFXPopup(string titleText)
	{
		if (null != OpenObtainCashFXPopup)
			OpenObtainCashFXPopup(titleText);
	}

	/// <summary>
	/// OpenObtainMultiCashFXPopup
	/// </summary>
	public delegate void _OpenObtainMultiCashFXPopup(string titleText, EventDelegate.Callback callback);
	public static event _OpenObtainMultiCashFXPopup OpenObtainMultiCashFXPopup;
	/// <summary>
	/// This overload raises OpenObtainMultiCashFXPopup, not OpenObtainCashFXPopup. The callback is
	/// only passed on, so with no handler it never runs.
	/// </summary>
	public static void ShowObtainCashFXPopup(string titleText, EventDelegate.Callback callback)
	{
		if (null != OpenObtainMultiCashFXPopup)
			OpenObtainMultiCashFXPopup(titleText, callback);
	}

	/// <summary>
	/// OpenObtainCrystalPopup
	/// </summary>
	public delegate void _OpenObtainCrystalPopup(string titleText, EventDelegate.Callback callback);
	/// <summary>
	/// Raised by ShowObtainCrystalFXPopup. Its callback follows the same pass-through rule.
	/// </summary>
	public static event _OpenObtainCrystalPopup OpenObtainCrystalPopup;
	public static void ShowObtainCrystalFXPopup(string titleText, EventDelegate.Callback callback)
	{
		if (null != OpenObtainCrystalPopup)
			OpenObtainCrystalPopup(titleText, callback);
	}

	/// <summary>
	/// OpenObtainTranscendItemPopup
	/// </summary>
	public delegate void _OpenObtainTranscendItemPopup(string titleText, EventDelegate.Callback callback);
	/// <summary>
	/// Raised by ShowObtainTranscendItemFXPopup, which forwards the title and callback.
	/// </summary>
	public static event _OpenObtainTranscendItemPopup OpenObtainTranscendItemPopup;
	public static void ShowObtainTranscendItemFXPopup(string titleText, EventDelegate.Callback callback)
	{
		if (null != OpenObtainTranscendItemPopup)
			OpenObtainTranscendItemPopup(titleText, callback);
	}

	/// <summary>
	/// OpenClubSeasonCampInfoPopup
	/// </summary>
	public delegate void _OpenClubSeasonCampInfoPopup();
	/// <summary>
	/// Raised by ShowClubSeasonCampInfoPopup with no payload.
	/// </summary>
	public static event _OpenClubSeasonCampInfoPopup OpenClubSeasonCampInfoPopup;
	public static void ShowClubSeasonCampInfoPopup()
	{
		if (null != OpenClubSeasonCampInfoPopup)
			OpenClubSeasonCampInfoPopup();
	}

	/// <summary>
	/// OpenShopEventPopup
	/// </summary>
	public delegate void _OpenShopEventPopup();
	/// <summary>
	/// Raised by ShowShopEventPopup with no payload.
	/// </summary>
	public static event _OpenShopEventPopup OpenShopEventPopup;
	public static void ShowShopEventPopup()
	{
		if (null != OpenShopEventPopup)
			OpenShopEventPopup();
	}

	/// <summary>
	/// OpenObtainArenaShop
	/// </summary>
	public delegate void _OpenObtainArenaShop(int type, int idx, string titleText, int obtainNum, EventDelegate.Callback callback);
	/// <summary>
	/// Forwards five arguments in order: type, idx, titleText, obtainNum, callback. None are
	/// checked, and the two leading ints are easy to swap at a call site.
	/// </summary>
	public static event _OpenObtainArenaShop OpenObtainArenaShop;
	public static void ShowObtainArenaShop(int type, int idx, string titleText, int obtainNum, EventDelegate.Callback callback)
	{
		if (null != OpenObtainArenaShop)
			OpenObtainArenaShop(type, idx, titleText, obtainNum, callback);
	}


	/// <summary>
	/// OpenObtainRunes
	/// </summary>
	public delegate void _OpenObtainRunes(string title, List<int> idx, List<int> obtainNum, EventDelegate.Callback callback);
	/// <summary>
	/// Raised by a second ShowObtainArenaShop overload taking two lists. Calls with this argument
	/// shape fire OpenObtainRunes, not OpenObtainArenaShop.
	/// </summary>
	public static event _OpenObtainRunes OpenObtainRunes;
	/// <summary>
	/// idx and obtainNum travel as separate lists that handlers can pair by position, for example
	/// idx[0] with obtainNum[0]. Nothing here checks that their lengths match, and both lists are
	/// shared with handlers, not copied.
	/// </summary>
	public static void ShowObtainArenaShop(string titleText, List<int> idx, List<int> obtainNum, EventDelegate.Callback callback)
	{
		if (null != OpenObtainRunes)
			OpenObtainRunes(titleText, idx, obtainNum, callback);
	}

	/// <summary>
	/// OpenObtainCueCoupon
	/// </summary>
	public delegate void _OpenObtainCueCoupon(int CouponMaterialIndex, string titleText, int obtainNum, EventDelegate.Callback callback);
	/// <summary>
	/// Forwards CouponMaterialIndex, titleText, obtainNum and callback in that order.
	/// </summary>
	public static event _OpenObtainCueCoupon OpenObtainCueCoupon;
	public static void ShowObtainCueCoupon(int CouponMaterialIndex, string titleText, int obtainNum, EventDelegate.Callback callback)
	{
		if (null != OpenObtainCueCoupon)
			OpenObtainCueCoupon(CouponMaterialIndex, titleText, obtainNum, callback);
	}

	/// <summary>
	/// OpenObtainCueFreeCouponOnce
	/// </summary>
	public delegate void _OpenObtainCueFreeCouponOnce(string titleText, int obtainNum, EventDelegate.Callback callback);
	/// <summary>
	/// This is a plain delegate field, not an event. Outside code can therefore invoke it directly
	/// or replace every handler with a single =, and that replacement would drop any handler added
	/// earlier with +=.
	/// </summary>
	public static _OpenObtainCueFreeCouponOnce OpenObtainCueFreeCouponOnce;
	public static void ShowObtainCueFreeCouponOnce(string titleText, int obtainNum, EventDelegate.Callback callback)
	{
		if (null != OpenObtainCueFreeCouponOnce)
			OpenObtainCueFreeCouponOnce(titleText, obtainNum, callback);
	}

	/// <summary>
	/// OpenObtainCash
	/// </summary>
	public delegate void _OpenObtainCash(int obtainNum, EventDelegate.Callback callback);
	/// <summary>
	/// Raised by ShowObtainCash, which forwards an int amount and a callback. This is separate from
	/// the cash FX popup events.
	/// </summary>
	public static event _OpenObtainCash OpenObtainCash;
	public static void ShowObtainCash(int obtainNum, EventDelegate.Callback callback)
	{
		if (null != OpenObtainCash)
			OpenObtainCash(obtainNum, callback);
	}

	/// <summary>
	/// OpenCueGradePopup
	/// </summary>
	public delegate void _OpenCueGradePopup();
	/// <summary>
	/// Raised by ShowCueGradePopup with no payload.
	/// </summary>
	public static event _OpenCueGradePopup OpenCueGradePopup;
	public static void ShowCueGradePopup()
	{
		if (null != OpenCueGradePopup)
			OpenCueGradePopup();
	}

	/// <summary>
	/// OpenUpgradeCardInfoPopup
	/// </summary>
	public delegate void _OpenUpgradeCardInfoPopup();
	/// <summary>
	/// Raised by ShowUpgradeCardInfoPopup with no payload.
	/// </summary>
	public static event _OpenUpgradeCardInfoPopup OpenUpgradeCardInfoPopup;
	public static void ShowUpgradeCardInfoPopup()
	{
		if (null != OpenUpgradeCardInfoPopup)
			OpenUpgradeCardInfoPopup();
	}

	/// <summary>
	/// OpenTutorialPopup
	/// </summary>
	public delegate void _OpenTutorialPopup();
	/// <summary>
	/// Raised by ShowTutorialPopup. It is separate from TutorialEnterSingleMission.
	/// </summary>
	public static event _OpenTutorialPopup OpenTutorialPopup;
	public static void ShowTutorialPopup()
	{
		if (null != OpenTutorialPopup)
			OpenTutorialPopup ();
	}

	/// <summary>
	/// OpenHintPopup
	/// </summary>
	public delegate void _OpenHintPopup();
	/// <summary>
	/// Raised by ShowHintPopup with no payload.
	/// </summary>
	public static event _OpenHintPopup OpenHintPopup;
	public static void ShowHintPopup()
	{
		if (null != OpenHintPopup)
			OpenHintPopup ();
	}

	/// <summary>
	/// OpenNicknameRegisterPopup
	/// </summary>
	public delegate void _OpenNicknameRegisterPopup();
	/// <summary>
	/// Raised by ShowNicknameRegisterPopup. The resulting server data arrives through NicknameData.
	/// </summary>
	public static event _OpenNicknameRegisterPopup OpenNicknameRegisterPopup;
	public static void ShowNicknameRegisterPopup()
	{
		if (null != OpenNicknameRegisterPopup)
			OpenNicknameRegisterPopup();
	}

	/// <summary>
	/// OpenClubNameRegisterPopup
	/// </summary>
	public delegate void _OpenClubNameRegisterPopup(bool isCreationMenu);
	/// <summary>
	/// Forwards isCreationMenu, so handlers can tell the creation screen apart from other callers.
	/// </summary>
	public static event _OpenClubNameRegisterPopup OpenClubNameRegisterPopup;
	public static void ShowClubNameRegisterPopup(bool isCreationMenu)
	{
		if (null != OpenClubNameRegisterPopup)
			OpenClubNameRegisterPopup(isCreationMenu);
	}

	/// <summary>
	/// OpenClubEmblemRegisterPopup
	/// </summary>
	public delegate void _OpenClubEmblemRegisterPopup();
	/// <summary>
	/// Raised by ShowClubEmblemRegisterPopup with no payload.
	/// </summary>
	public static event _OpenClubEmblemRegisterPopup OpenClubEmblemRegisterPopup;
	public static void ShowClubEmblemRegisterPopup()
	{
		if (null != OpenClubEmblemRegisterPopup)
			OpenClubEmblemRegisterPopup();
	}

	/// <summary>
	/// OpenFriendRegisterPopup
	/// </summary>
	public delegate void _OpenFriendRegisterPopup();
	/// <summary>
	/// Raised by ShowFriendRegisterPopup with no payload.
	/// </summary>
	public static event _OpenFriendRegisterPopup OpenFriendRegisterPopup;
	public static void ShowFriendRegisterPopup()
	{
		if (null != OpenFriendRegisterPopup)
			OpenFriendRegisterPopup();
	}

	/// <summary>
	/// OpenCouponRegisterPopup
	/// </summary>
	public delegate void _OpenCouponRegisterPopup();
	/// <summary>
	/// Raised by ShowCouponRegisterPopup. The result comes back separately through CouponResult.
	/// </summary>
	public static event _OpenCouponRegisterPopup OpenCouponRegisterPopup;
	public static void ShowCouponRegisterPopup()
	{
		if (null != OpenCouponRegisterPopup)
			OpenCouponRegisterPopup();
	}

	/// <summary>
	/// OpenMultiEventPagePopup
	/// </summary>
	public delegate void _OpenMultiEventPagePopup();
	/// <summary>
	/// Raised by ShowMultiEventPagePopup. It is separate from the single-page and plain event-page
	/// popups.
	/// </summary>
	public static event _OpenMultiEventPagePopup OpenMultiEventPagePopup;
	public static void ShowMultiEventPagePopup()
	{
		if (null != OpenMultiEventPagePopup)
			OpenMultiEventPagePopup();
	}

	/// <summary>
	/// OpenSingleEventPagePopup
	/// </summary>
	public delegate void _OpenSingleEventPagePopup();
	/// <summary>
	/// Raised by ShowSingleEventPagePopup with no payload.
	/// </summary>
	public static event _OpenSingleEventPagePopup OpenSingleEventPagePopup;
	public static void ShowSingleEventPagePopup()
	{
		if (null != OpenSingleEventPagePopup)
			OpenSingleEventPagePopup();
	}

	/// <summary>
	/// OpenLeagueRewardPopup
	/// </summary>
	public delegate void _OpenLeagueRewardPopup();
	/// <summary>
	/// Raised by ShowLeagueRewardPopup with no payload.
	/// </summary>
	public static event _OpenLeagueRewardPopup OpenLeagueRewardPopup;
	public static void ShowLeagueRewardPopup()
	{
		if (null != OpenLeagueRewardPopup)
			OpenLeagueRewardPopup();
	}

	/// <summary>
	/// OpenCashShopPopup
	/// </summary>
	public delegate void _OpenCashShopPopup();
	/// <summary>
	/// Raised by ShowCashShopPopup with no payload.
	/// </summary>
	public static event _OpenCashShopPopup OpenCashShopPopup;
	public static void ShowCashShopPopup()
	{
		if (null != OpenCashShopPopup)
			OpenCashShopPopup();
	}

	/// <summary>
	/// OpenCoinShopPopup
	/// </summary>
	public delegate void _OpenCoinShopPopup();
	/// <summary>
	/// Raised by ShowCoinShopPopup with no payload.
	/// </summary>
	public static event _OpenCoinShopPopup OpenCoinShopPopup;
	public static void ShowCoinShopPopup()
	{
		if (null != OpenCoinShopPopup)
			OpenCoinShopPopup();
	}

	/// <summary>
	/// OpenCrystalShopPopup
	/// </summary>
	public delegate void _OpenCrystalShopPopup();
	/// <summary>
	/// Raised by ShowCrystalShopPopup with no payload.
	/// </summary>
	public static event _OpenCrystalShopPopup OpenCrystalShopPopup;
	public static void ShowCrystalShopPopup()
	{
		if (null != OpenCrystalShopPopup)
			OpenCrystalShopPopup();
	}

	/// <summary>
	/// OpenEventPurchasePopup
	/// </summary>
	public delegate void _OpenEventPurchasePopup();
	/// <summary>
	/// Raised by ShowEventPurchasePopup with no payload.
	/// </summary>
	public static event _OpenEventPurchasePopup OpenEventPurchasePopup;
	public static void ShowEventPurchasePopup()
	{
		if (null != OpenEventPurchasePopup)
			OpenEventPurchasePopup();
	}

	/// <summary>
	/// OpenEventAllInPopup
	/// </summary>
	public delegate void _OpenEventAllInPopup();
	/// <summary>
	/// Raised by ShowEventAllInPopup. It pairs with CloseEventAllInPopup.
	/// </summary>
	public static event _OpenEventAllInPopup OpenEventAllInPopup;
	public static void ShowEventAllInPopup()
	{
		if (null != OpenEventAllInPopup)
			OpenEventAllInPopup();
	}

	/// <summary>
	/// CloseEventAllInPopup
	/// </summary>
	public delegate void _CloseEventAllInPopup();
	/// <summary>
	/// Raised by HideEventAllInPopup. It does not close the money variant below, which has no close
	/// event here.
	/// </summary>
	public static event _CloseEventAllInPopup CloseEventAllInPopup;
	public static void HideEventAllInPopup()
	{
		if (null != CloseEventAllInPopup)
			CloseEventAllInPopup();
	}

	/// <summary>
	/// OpenEventAllInMoneyPopup
	/// </summary>
	public delegate void _OpenEventAllInMoneyPopup();
	/// <summary>
	/// Raised by ShowEventAllInMoneyPopup with no payload.
	/// </summary>
	public static event _OpenEventAllInMoneyPopup OpenEventAllInMoneyPopup;
	public static void ShowEventAllInMoneyPopup()
	{
		if (null != OpenEventAllInMoneyPopup)
			OpenEventAllInMoneyPopup();
	}

	/// <summary>
	/// OpenEventBoostPopup
	/// </summary>
	public delegate void _OpenEventBoostPopup();
	/// <summary>
	/// Raised by ShowEventBoostPopup with no payload.
	/// </summary>
	public static event _OpenEventBoostPopup OpenEventBoostPopup;
	public static void ShowEventBoostPopup()
	{
		if (null != OpenEventBoostPopup)
			OpenEventBoostPopup();
	}

	/// <summary>
	/// OpenTermsPopup
	/// </summary>
	public delegate void _OpenTermsPopup();
	/// <summary>
	/// Raised by ShowTermsPopup with no payload.
	/// </summary>
	public static event _OpenTermsPopup OpenTermsPopup;
	public static void ShowTermsPopup()
	{
		if (null != OpenTermsPopup)
			OpenTermsPopup();
	}

	/// <summary>
	/// OpenContentsUnlockedPopup
	/// </summary>
	public delegate void _OpenContentsUnlockedPopup(ContentsUnlockedPopupModel.ContentUnlockedState contentUnlockedState);
	/// <summary>
	/// Forwards a ContentsUnlockedPopupModel.ContentUnlockedState unchanged.
	/// </summary>
	public static event _OpenContentsUnlockedPopup OpenContentsUnlockedPopup;
	public static void ShowContentsUnlockedPopup(ContentsUnlockedPopupModel.ContentUnlockedState contentUnlockedState)
	{
		if (null != OpenContentsUnlockedPopup)
			OpenContentsUnlockedPopup(contentUnlockedState);
	}

	/// <summary>
	/// OpenSendToSingleMissionPopup
	/// </summary>
	public delegate void _OpenSendToSingleMissionPopup();
	/// <summary>
	/// Raised by ShowSendToSingleMissionPopup with no payload.
	/// </summary>
	public static event _OpenSendToSingleMissionPopup OpenSendToSingleMissionPopup;
	public static void ShowSendToSingleMissionPopup()
	{
		if (null != OpenSendToSingleMissionPopup)
			OpenSendToSingleMissionPopup();
	}

	/// <summary>
	/// OpenShareLinkPopup
	/// </summary>
	public delegate void _OpenShareLinkPopup();
	/// <summary>
	/// Raised by ShowShareLinkPopup. It is separate from the two share popups that take a PostType.
	/// </summary>
	public static event _OpenShareLinkPopup OpenShareLinkPopup;
	public static void ShowShareLinkPopup()
	{
		if (null != OpenShareLinkPopup)
			OpenShareLinkPopup();
	}

	/// <summary>
	/// OpenSingleMissionRewardPopup
	/// </summary>
	public delegate void _OpenSingleMissionRewardPopup();
	/// <summary>
	/// Raised by ShowSingleMissionRewardPopup. SingleMissionRewardItemData carries the reward data
	/// on its own event.
	/// </summary>
	public static event _OpenSingleMissionRewardPopup OpenSingleMissionRewardPopup;
	public static void ShowSingleMissionRewardPopup()
	{
		if (null != OpenSingleMissionRewardPopup)
			OpenSingleMissionRewardPopup();
	}

	/// <summary>
	/// OpenFriendMenu
	/// </summary>
	public delegate void _OpenFriendMenu();
	/// <summary>
	/// Sits under the popup heading, but it is named a menu and is raised by ShowFriendMenu.
	/// </summary>
	public static event _OpenFriendMenu OpenFriendMenu;
	public static void ShowFriendMenu()
	{
		if (null != OpenFriendMenu)
			OpenFriendMenu ();
	}

	/// <summary>
	/// OpenCueDeconstructPopup
	/// </summary>
	public delegate void _OpenCueDeconstructPopup();
	/// <summary>
	/// Raised by ShowCueDeconstructPopup. Its server result arrives on CueDeconstructData.
	/// </summary>
	public static event _OpenCueDeconstructPopup OpenCueDeconstructPopup;
	public static void ShowCueDeconstructPopup()
	{
		if (null != OpenCueDeconstructPopup)
			OpenCueDeconstructPopup();
	}

	/// <summary>
	/// OpenAttendancePopup
	/// </summary>
	public delegate void _OpenAttendancePopup();
	/// <summary>
	/// Raised by ShowAttendancePopup. It is separate from StartCheckAttendance and
	/// OpenAccumulateAttendPopup.
	/// </summary>
	public static event _OpenAttendancePopup OpenAttendancePopup;
	public static void ShowAttendancePopup()
	{
		if (null != OpenAttendancePopup)
			OpenAttendancePopup();
	}

	/// <summary>
	/// OpenExitPopup
	/// </summary>
	public delegate void _OpenExitPopup();
	/// <summary>
	/// Raised by ShowExitPopup with no payload.
	/// </summary>
	public static event _OpenExitPopup OpenExitPopup;
	public static void ShowExitPopup()
	{
		if (null != OpenExitPopup)
			OpenExitPopup();
	}

	/// <summary>
	/// OpenClubLeagueInfoPopup
	/// </summary>
	public delegate void _OpenClubLeagueInfoPopup();
	/// <summary>
	/// Raised by ShowClubLeagueInfoPopup. The next event is its from-club-battle variant.
	/// </summary>
	public static event _OpenClubLeagueInfoPopup OpenClubLeagueInfoPopup;
	public static void ShowClubLeagueInfoPopup()
	{
		if (null != OpenClubLeagueInfoPopup)
			OpenClubLeagueInfoPopup();
	}

	/// <summary>
	/// OpenClubLeagueInfoPopupFromClubBattle
	/// </summary>
	public delegate void _OpenClubLeagueInfoPopupFromClubBattle();
	/// <summary>
	/// Raised by ShowClubLeagueInfoPopupFromClubBattle, so handlers can tell this source apart from
	/// the plain variant.
	/// </summary>
	public static event _OpenClubLeagueInfoPopupFromClubBattle OpenClubLeagueInfoPopupFromClubBattle;
	public static void ShowClubLeagueInfoPopupFromClubBattle()
	{
		if (null != OpenClubLeagueInfoPopupFromClubBattle)
			OpenClubLeagueInfoPopupFromClubBattle();
	}

	/// <summary>
	/// ShowShotClipMenuPopup
	/// </summary>
	public delegate void _OpenShotClipMenuPopup();
	/// <summary>
	/// Raised by ShowShotClipMenuPopup with no payload.
	/// </summary>
	public static event _OpenShotClipMenuPopup OpenShotClipMenuPopup;
	public static void ShowShotClipMenuPopup()
	{
		if (null != OpenShotClipMenuPopup)
			OpenShotClipMenuPopup();
	}

	/// <summary>
	/// OpenShotClipSavePopup
	/// </summary>
	public delegate void _OpenShotClipSavePopup(ShotMetaData data);
	/// <summary>
	/// Forwards a ShotMetaData unchanged, and a null value reaches handlers.
	/// </summary>
	public static event _OpenShotClipSavePopup OpenShotClipSavePopup;
	public static void ShowShotClipSavePopup(ShotMetaData data)
	{
		if (null != OpenShotClipSavePopup)
			OpenShotClipSavePopup(data);
	}

	/// <summary>
	/// OpenChampionRankPopup
	/// </summary>
	public delegate void _OpenChampionRankPopup();
	/// <summary>
	/// Raised by ShowChampionRankPopup with no payload.
	/// </summary>
	public static event _OpenChampionRankPopup OpenChampionRankPopup;
	public static void ShowChampionRankPopup()
	{
		if (null != OpenChampionRankPopup)
			OpenChampionRankPopup();
	}

	/// <summary>
	/// OpenChampionLastRankPopup
	/// </summary>
	public delegate void _OpenChampionLastRankPopup();
	/// <summary>
	/// Raised by ShowChampionLastRankPopup with no payload.
	/// </summary>
	public static event _OpenChampionLastRankPopup OpenChampionLastRankPopup;
	public static void ShowChampionLastRankPopup()
	{
		if (null != OpenChampionLastRankPopup)
			OpenChampionLastRankPopup();
	}

	/// <summary>
	/// OpenArenaInfoPopup
	/// </summary>
	public delegate void _OpenArenaInfoPopup();
	/// <summary>
	/// Raised by ShowArenaInfoPopup. It is separate from CloseArenaInfo.
	/// </summary>
	public static event _OpenArenaInfoPopup OpenArenaInfoPopup;
	public static void ShowArenaInfoPopup()
	{
		if (null != OpenArenaInfoPopup)
			OpenArenaInfoPopup();
	}

	/// <summary>
	/// OpenArenaTicketPopup
	/// </summary>
	public delegate void _OpenArenaTicketPopup(bool isTicketPurchase, LordeTec.ArenaRound round);
	/// <summary>
	/// Forwards isTicketPurchase and a LordeTec.ArenaRound in that order.
	/// </summary>
	public static event _OpenArenaTicketPopup OpenArenaTicketPopup;
	public static void ShowArenaTicketPopup(bool isTicketPurchase, LordeTec.ArenaRound round)
	{
		if (null != OpenArenaTicketPopup)
			OpenArenaTicketPopup(isTicketPurchase, round);
	}

	/// <summary>
	/// OpenArenaShopInfoPopup
	/// </summary>
	public delegate void _OpenArenaShopInfoPopup();
	/// <summary>
	/// Raised by ShowArenaShopInfoPopup. It pairs by name with CloseArenaShopInfo.
	/// </summary>
	public static event _OpenArenaShopInfoPopup OpenArenaShopInfoPopup;
	public static void ShowArenaShopInfoPopup()
	{
		if (null != OpenArenaShopInfoPopup)
			OpenArenaShopInfoPopup();
	}

	/// <summary>
	/// OpenEventPagePopup
	/// </summary>
	public delegate void _OpenEventPagePopup();
	/// <summary>
	/// Raised by ShowEventPagePopup with no payload.
	/// </summary>
	public static event _OpenEventPagePopup OpenEventPagePopup;
	public static void ShowEventPagePopup()
	{
		if (null != OpenEventPagePopup)
			OpenEventPagePopup();
	}

	/// <summary>
	/// OpenAccumulateAttendPopup
	/// </summary>
	public delegate void _OpenAccumulateAttendPopup();
	/// <summary>
	/// Raised by ShowAccumulateAttendPopup with no payload.
	/// </summary>
	public static event _OpenAccumulateAttendPopup OpenAccumulateAttendPopup;
	public static void ShowAccumulateAttendPopup()
	{
		if (null != OpenAccumulateAttendPopup)
			OpenAccumulateAttendPopup();
	}

	/// <summary>
	/// OpenEventObtainPopup
	/// </summary>
	public delegate void _OpenEventObtainPopup();
	/// <summary>
	/// Raised by ShowEventObtainPopup with no payload.
	/// </summary>
	public static event _OpenEventObtainPopup OpenEventObtainPopup;
	public static void ShowEventObtainPopup()
	{
		if (null != OpenEventObtainPopup)
			OpenEventObtainPopup();
	}

	/// <summary>
	/// OpenCueOptionItemPopup
	/// </summary>
	public delegate void _OpenCueOptionItemPopup(int serial, int socketNum);
	/// <summary>
	/// Forwards serial and socketNum as ints, without checks.
	/// </summary>
	public static event _OpenCueOptionItemPopup OpenCueOptionItemPopup;
	public static void ShowCueOptionItemPopup(int serial, int socketNum)
	{
		if (null != OpenCueOptionItemPopup)
			OpenCueOptionItemPopup(serial, socketNum);
	}

	/// <summary>
	/// OpenPrepareCardmodePopup
	/// </summary>
	public delegate void _OpenPrepareCardmodePopup();
	public static event _OpenPrepareCardmodePopup OpenPrepareCardmodePopup;
	public static void ShowPrepareCardmodePopup()
	{
		if (null != OpenPrepareCardmodePopup)
			OpenPrepareCardmodePopup();
	}

	/// <summary>
	/// OpenCardmodeInfoPopup
	/// </summary>
	public delegate void _OpenCardmodeInfoPopup();
	public static event _OpenCardmodeInfoPopup OpenCardmodeInfoPopup;
	public static void ShowCardmodeInfoPopup()
	{
		if (null != OpenCardmodeInfoPopup)
			OpenCardmodeInfoPopup();
	}

	/// <summary>
	/// OpenCharacterEquipPopup
	/// </summary>
	public delegate void _OpenCharacterEquipPopup(long serial);
	/// <summary>
	/// Takes a long serial, while the cue option popup above uses an int.
	/// </summary>
	public static event _OpenCharacterEquipPopup OpenCharacterEquipPopup;
	public static void ShowCharacterEquipPopup(long serial)
	{
		if (null != OpenCharacterEquipPopup)
			OpenCharacterEquipPopup(serial);
	}

	/// <summary>
	/// OpenCharacterSalesPopup
	/// </summary>
	public delegate void _OpenCharacterSalesPopup();
	/// <summary>
	/// Raised by ShowCharacterSalesPopup with no payload.
	/// </summary>
	public static event _OpenCharacterSalesPopup OpenCharacterSalesPopup;
	public static void ShowCharacterSalesPopup()
	{
		if (null != OpenCharacterSalesPopup)
			OpenCharacterSalesPopup();
	}

	/// <summary>
	/// OpenMyProfileMenu
	/// </summary>
	public delegate void _OpenMyProfileMenu();
	/// <summary>
	/// Raised by ShowMyProfileMenu. It is separate from OpenProfileMenu and OpenProfilePopup.
	/// </summary>
	public static event _OpenMyProfileMenu OpenMyProfileMenu;
	public static void ShowMyProfileMenu()
	{
		if (null != OpenMyProfileMenu)
			OpenMyProfileMenu();
	}

	/// <summary>
	/// OpenMyCharacterMenu
	/// </summary>
	public delegate void _OpenMyCharacterMenu();
	/// <summary>
	/// Raised by ShowMyCharacterMenu with no payload.
	/// </summary>
	public static event _OpenMyCharacterMenu OpenMyCharacterMenu;
	public static void ShowMyCharacterMenu()
	{
		if (null != OpenMyCharacterMenu)
			OpenMyCharacterMenu();
	}


	/// <summary>
	/// GameFriendDataReady
	/// </summary>
	public delegate void _GameFriendDataReady();
	/// <summary>
	/// Raised by ReceivedGameFriendDataReady. The signal is not remembered, so a listener attached
	/// later does not learn the data is already ready.
	/// </summary>
	public static event _GameFriendDataReady GameFriendDataReady; // event
	public static void ReceivedGameFriendDataReady()
	{
		if(null != GameFriendDataReady)
			GameFriendDataReady ();
	}

	/// <summary>
	/// MenusAllClosed
	/// </summary>
	public delegate void _MenusAllClosed();
	/// <summary>
	/// Raised by MenusAllClosedReady. This class tracks no menus itself and only relays the signal.
	/// </summary>
	public static event _MenusAllClosed MenusAllClosed; // event
	public static void MenusAllClosedReady()
	{
		if(null != MenusAllClosed)
			MenusAllClosed ();
	}

	/// <summary>
	/// KakaoFriendDataReady
	/// </summary>
	public delegate void _KakaoFriendDataReady();
	/// <summary>
	/// Raised by ReceivedKakaoFriendDataReady. Like the game-friend event above, it is not latched
	/// for late subscribers.
	/// </summary>
	public static event _KakaoFriendDataReady KakaoFriendDataReady; // event
	public static void ReceivedKakaoFriendDataReady()
	{
		if(null != KakaoFriendDataReady)
			KakaoFriendDataReady ();
	}
}
