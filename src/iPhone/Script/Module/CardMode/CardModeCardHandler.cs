/*
 * Drives one card's visuals in card mode: which face object shows, its draw depth, and a queue of
 * tweens that run one after another. Callers append with Add_CardAnimationQueue or push to the
 * head with ForceStart_CardAnimationQueue, and Start_AnimaitonQueue dispatches the head entry and
 * then removes it. Each animation starts a position, rotation or alpha tween. The public
 * TweenPositionEndEvent, TweenRotationEndEvent and TweenAlphaEndEvent methods clear busy flags and
 * call Start_AnimaitonQueue again, so the queue only advances when one of them is invoked.
 * Combining and destroying also edit card lists held by CardModeManager and
 * UIModelManager.CardModeDataModel, and may destroy this GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardModeCardHandler : MonoBehaviour {
	[Header("Front")]
	public Transform	CardFront;
	public UISprite		FrontImg;

	[Header("Back Not Detected")]
	public Transform	CardBack_NotDetected;
	public UISprite		BackImg;

	[Header("Back Detected")]
	public Transform	CardBack_Detected;
	public UISprite		Back_Detected;
	public UISprite		Back_FrontImg;

	[Header("Card Sum")]
	public Transform	CardSum;
	public UISprite		CardSumImg;
	public UILabel		CardSumNum;

	[Header("Tweens")]
	public TweenPosition TwPos;
	public TweenRotation TwRot;
	public TweenScale TwScale;
	public TweenAlpha TwAlpha_Parent;
	public TweenAlpha TwAlpha_CardSum;

	/// <summary>
	/// FRONT_TO_BACK and BACK_TO_FRONT mark a flip that is half done, with the card turned edge-on
	/// at -90 degrees on Y.
	/// </summary>
	public enum CardFace{ FRONT, FRONT_TO_BACK, BACK, BACK_TO_FRONT }
	public enum CardDetected{ NotDetected, Detected }
	public enum AnimationType{ NONE, GO_TO_P1, GO_TO_P2, REVERSE, FOCUS_DESTROY, DESTROY_SORT, COMBINE_READY, COMBINE_STARTER, COMBINE_SORT }

	public CardFace			currCardFace = CardFace.BACK;
	public CardDetected		currDetected = CardDetected.NotDetected;
	/// <summary>
	/// NONE means idle; OnClick_Call_CardInfoMiniPopup ignores clicks unless the card is idle, and
	/// the end-event methods branch on this value.
	/// </summary>
	public AnimationType	currAniType = AnimationType.NONE;

	/// <summary>
	/// When set before a COMBINE_SORT entry runs, this card slides onto the target, raises the
	/// target's count and is then removed.
	/// </summary>
	public CardModeCardHandler combine_target = null;	// card SUM PLayGroup

	private enum Tw_Pos_State{ DONE, PLAY }
	private enum Tw_Rot_State{ DONE, PLAY }
	/// <summary>
	/// Only tw_pos_state gates Start_AnimaitonQueue; tw_rot_state is set and cleared but never
	/// checked.
	/// </summary>
	private Tw_Pos_State		tw_pos_state = Tw_Pos_State.DONE;
	private Tw_Rot_State		tw_rot_state = Tw_Rot_State.DONE;

	private CardModeModel.CardInfo Data = new CardModeModel.CardInfo();
	public CardModeModel.CardInfo _Data {
		get { return Data; }
		set { Data = value; }
	}

	/// <summary>
	/// Binds card data, sets both face sprites from the card table row for Data.index, and chooses
	/// which face object is active by owner and detection. Player1 cards always start on the
	/// undetected back.
	/// </summary>
	public void Setting_CardModeCardhandler(CardModeModel.CardInfo info) {
		Data = info;

		var tbl = LordeTec.TableUtil.CardTable(Data.index);

		if( tbl == null ){
			LogFile.Write("CARD TABLE INDEX ERROR = " + Data.index);
		}

		FrontImg.spriteName = tbl.CardFile;
		Back_FrontImg.spriteName = tbl.CardFile;

		// combo upgrade 17.02.23
		Data.cardMultiple = 1;

		// The cast relies on matching values: CardType BACK = 0 becomes NotDetected and FRONT = 1
		// becomes Detected. NONE = -1 gives a value that matches no case below.
		currDetected = (CardDetected)Data.cardType;

		switch( Data.ownerType ){
			case CardModeModel.OwnerType.Player1:
				CardFront.gameObject.SetActive(false);
				CardBack_NotDetected.gameObject.SetActive(true);
				CardBack_Detected.gameObject.SetActive(false);
				break;
			case CardModeModel.OwnerType.Player2:
				switch( currDetected ){
					case CardDetected.NotDetected:
						CardFront.gameObject.SetActive(false);
						CardBack_NotDetected.gameObject.SetActive(true);
						CardBack_Detected.gameObject.SetActive(false);
						break;
					case CardDetected.Detected:
						// The face is marked FRONT even though the detected-back object is shown,
						// so a later REVERSE on this card starts from the FRONT branch of
						// Ani_Reverse.
						currCardFace = CardFace.FRONT;
						CardFront.gameObject.SetActive(false);
						CardBack_NotDetected.gameObject.SetActive(false);
						CardBack_Detected.gameObject.SetActive(true);
						break;
				}
				break;
		}

	   	// The sum badge stays hidden until a merge raises cardMultiple above 1.
	   	CardSum.gameObject.SetActive(false);
	}

	private struct AnimationQueueStruct {
		public AnimationType AniType;
		public float duration, Delay;
	}

	/// <summary>
	/// Index 0 is the running entry. The Ani_ methods read its duration and delay, so they must run
	/// before the RemoveAt in Start_AnimaitonQueue.
	/// </summary>
	private List<AnimationQueueStruct> AnimationQueue = new List<AnimationQueueStruct>();

	/// <summary>
	/// Puts the entry at the head and tries to start it at once. If a position tween is still
	/// playing, the start returns early and the entry waits at the head.
	/// </summary>
	public void ForceStart_CardAnimationQueue(AnimationType aniType, float duration, float delay) {
		AnimationQueueStruct _queue = new AnimationQueueStruct();
		_queue.AniType = aniType;
		_queue.duration = duration;
		_queue.Delay = delay;
		AnimationQueue.Insert(0, _queue);
		Start_AnimaitonQueue();
	}

	/// <summary>
	/// Appends without starting; the caller must call Start_AnimaitonQueue, or an end event must do
	/// it.
	/// </summary>
	public void Add_CardAnimationQueue(AnimationType aniType, float duration, float delay) {
		AnimationQueueStruct _queue = new AnimationQueueStruct();
		_queue.AniType = aniType;
		_queue.duration = duration;
		_queue.Delay = delay;
		AnimationQueue.Add(_queue);
	}

	/// <summary>
	/// Cleared after the first clover effect, so a card shows the effect at most once.
	/// </summary>
	public bool isShowClover = true;

	// ********************************************************************** Animator Queue.
	public void Start_AnimaitonQueue() {
		// An empty queue resets currAniType to NONE so clicks work again. Destroy types are
		// excluded because TweenAlphaEndEvent still needs that value when the fade ends.
		if( AnimationQueue.Count == 0 && currAniType != AnimationType.FOCUS_DESTROY && currAniType != AnimationType.DESTROY_SORT) {
			currAniType = AnimationType.NONE;
			return;
		}
		// A playing move blocks the next entry, but a rotation does not.
		if( tw_pos_state != Tw_Pos_State.DONE ) return;

		// Set before dispatch, so the end-event methods know which animation just finished.
		currAniType = AnimationQueue[0].AniType;

		switch( AnimationQueue[0].AniType ){
			case AnimationType.NONE:							break;
			case AnimationType.GO_TO_P1:						Ani_Go_To_P1();						break;
			case AnimationType.GO_TO_P2:						Ani_Go_To_P2();						break;
			case AnimationType.REVERSE:							Ani_Reverse();						break;
			// NONE and COMBINE_READY start no tween; the queue only moves on when a later
			// end-event call restarts it.
			case AnimationType.COMBINE_READY:													break;
			case AnimationType.COMBINE_STARTER:					CardModeManager.Instant.CombineSort_FirstSetting(Data.ownerType);break;
			case AnimationType.COMBINE_SORT:					Ani_Combine_Sort();					break;
			// Both destroy types share one animation and differ only in what TweenAlphaEndEvent
			// does afterwards.
			case AnimationType.FOCUS_DESTROY:					
			case AnimationType.DESTROY_SORT:					Ani_Focus_Destroy();				break;
		}

		AnimationQueue.RemoveAt(0);
	}

	// 이동 애니메이터 이벤트 엔드 트리거.
	public void TweenPositionEndEvent() {
		// Marks the move finished and continues the queue after moves and combine sorts. Other
		// animation types stop here.
		tw_pos_state = Tw_Pos_State.DONE;

		switch( currAniType ){
			case AnimationType.GO_TO_P1:			Start_AnimaitonQueue();						break;
			case AnimationType.GO_TO_P2:			Start_AnimaitonQueue();						break;
			case AnimationType.COMBINE_SORT:
				// A card merged into another removes its own entry from its owner's manager list
				// by serial, then destroys itself.
				if( needDelete ){
					switch( Data.ownerType ){
						case CardModeModel.OwnerType.Player1:
							for( int i = 0; i < CardModeManager.Instant.Player1_Cards.Count; i++ ){
								if( CardModeManager.Instant.Player1_Cards[i]._Data.serial == Data.serial ){
									CardModeManager.Instant.Player1_Cards.RemoveAt(i);
									break;
								}
							}
							break;
						case CardModeModel.OwnerType.Player2:
							for( int i = 0; i < CardModeManager.Instant.Player2_Cards.Count; i++ ){
								if( CardModeManager.Instant.Player2_Cards[i]._Data.serial == Data.serial ){
									CardModeManager.Instant.Player2_Cards.RemoveAt(i);
									break;
								}
							}
							break;
					}

					// Unity defers Destroy to the end of the frame, so the code below still runs
					// for this card.
					Destroy(gameObject);
				}

				// Clover Effect
				if( !needDelete && isShowClover ){
					isShowClover = false;
					Transform copyCard = Instantiate(InGameCardModeDC.Instant.FX_Clover).transform;
					copyCard.parent = transform;
					copyCard.localScale = Vector3.one;
					copyCard.localPosition = Vector3.zero;
					Destroy(copyCard.gameObject, 3);
				}

				Start_AnimaitonQueue();
			break;
		}
	}

	// 회전 애니메이터 이벤트 엔드 트리거.
	public void TweenRotationEndEvent() {
		tw_rot_state = Tw_Rot_State.DONE;

		switch( currAniType ){
			// For destroy animations the face is marked FRONT and the rotation is set to hold at
			// -90. The queue is not restarted; TweenAlphaEndEvent ends the card.
			case AnimationType.FOCUS_DESTROY:
			case AnimationType.DESTROY_SORT:
				currCardFace = CardFace.FRONT;
				TweenUtils.Set(TwRot, new Vector3(0, -90), new Vector3(0, -90), 0.2f, UITweener.Method.Linear);
				break;

			case AnimationType.REVERSE:
				switch( currCardFace ){
					// A full flip of a back card takes two REVERSE entries. The first turns it to
					// -90 and marks BACK_TO_FRONT. This branch then swaps the visible object while
					// the card is edge-on. The second entry turns it from -90 back to 0 and sets
					// FRONT.
					case CardFace.BACK_TO_FRONT:	// CHANGE BACK TO FRONT.
						switch( Data.ownerType ){
							case CardModeModel.OwnerType.Player1:	// Player1: Show CardFront
								CardFront.gameObject.SetActive(true);
								CardBack_NotDetected.gameObject.SetActive(false);
								CardBack_Detected.gameObject.SetActive(false);
								break;
							case CardModeModel.OwnerType.Player2:	// Player2: Show CardBack_Detected
								CardFront.gameObject.SetActive(false);
								CardBack_NotDetected.gameObject.SetActive(false);
								CardBack_Detected.gameObject.SetActive(true);
								break;
						}
						Start_AnimaitonQueue();
						break;

					case CardFace.FRONT_TO_BACK:	// CHANGE FRONT TO BACK.
						CardFront.gameObject.SetActive(false);
						switch( Data.ownerType ){
							case CardModeModel.OwnerType.Player1:	// Player1: 플레이어 1은 뒷면으로 다시 트윈시킬 일 없음 >> 혹시 들어온다면 오류임
LogFile.Write("플레이어 1은 뒷면으로 다시 트윈시킬 일 없음 >> 혹시 들어온다면 오류임");
								break;
							case CardModeModel.OwnerType.Player2:	// Player2: Show CardBack_NotDetected || CardBack_Detected
								// Restores whichever back matches the detection state, so exactly
								// one of the two backs is active.
								CardBack_NotDetected.gameObject.SetActive(currDetected == CardDetected.NotDetected);
								CardBack_Detected.gameObject.SetActive(currDetected == CardDetected.Detected);
								break;
						}
						Start_AnimaitonQueue();
						break;

					// A completed half-turn needs no object swap, only the next entry.
					case CardFace.FRONT:
					case CardFace.BACK:
						Start_AnimaitonQueue();
						break;
				}
				break;

			case AnimationType.COMBINE_READY:		Start_AnimaitonQueue();						break;
			case AnimationType.COMBINE_STARTER:		Start_AnimaitonQueue();						break;
		}
	}

	// 알파 애니메이터 이벤트 엔드 트리거.
	public void TweenAlphaEndEvent() {
		// Only destroy animations end on the alpha tween; any other fade is ignored.
		if( currAniType != AnimationType.FOCUS_DESTROY && currAniType != AnimationType.DESTROY_SORT) return;

		switch( currAniType ){
			case AnimationType.FOCUS_DESTROY:
				switch( Data.ownerType ){
					case CardModeModel.OwnerType.Player1:
						Destroy(gameObject);
						break;

					case CardModeModel.OwnerType.Player2:
						Destroy(gameObject);
						break;
				}
				break;

			// DESTROY_SORT asks the manager to re-lay out the owner's remaining cards before this
			// card is destroyed.
			case AnimationType.DESTROY_SORT:
				switch( Data.ownerType ){
					case CardModeModel.OwnerType.Player1:
						CardModeManager.Instant.CombineSort_FirstSetting(CardModeModel.OwnerType.Player1);
						Destroy(gameObject);
						break;

					case CardModeModel.OwnerType.Player2:
						CardModeManager.Instant.CombineSort_FirstSetting(CardModeModel.OwnerType.Player2);
						Destroy(gameObject);
						break;
				}
				break;
		}
	}

	// UISprite or Label Depth 세팅.
	public void Setting_Depth(int fixNum) {
		Setting_Depth(fixNum, 0);
	}

	/// <summary>
	/// Each card gets its own band of 100 depths. For example, fixNum 2 with weight 0 gives 301 to
	/// 306. A merging card uses weight -50, giving 251 to 256: under its target at 301 and over the
	/// card at index 1, which uses 201.
	/// </summary>
	public void Setting_Depth(int fixNum, int weight) {
		FrontImg.depth		= (fixNum + 1) * 100 + 1 + weight;
		BackImg.depth		= (fixNum + 1) * 100 + 2 + weight;
		Back_Detected.depth	= (fixNum + 1) * 100 + 3 + weight;
		Back_FrontImg.depth	= (fixNum + 1) * 100 + 4 + weight;
		CardSumImg.depth	= (fixNum + 1) * 100 + 5 + weight;
		CardSumNum.depth	= (fixNum + 1) * 100 + 6 + weight;
	}

	/// <summary>
	/// Reparents into Player1's grid and moves to x = sibling index × cellWidth. Unity appends a
	/// reparented child last, so with cellWidth 80 and three existing cards, the target is x = 240
	/// at scale 1.
	/// </summary>
	private void Ani_Go_To_P1() {
		UIGrid grid = CardModeManager.Instant.Player1CardGrid;
		float distance = grid.cellWidth;

		transform.parent = grid.transform;
		Setting_Depth(transform.GetSiblingIndex());
		TweenUtils.Set(TwPos, transform.localPosition, new Vector3(transform.GetSiblingIndex() * distance, 0), AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
		TweenUtils.Set(TwScale, transform.localScale, Vector3.one, AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
		tw_pos_state = Tw_Pos_State.PLAY;
	}

	private void Ani_Go_To_P2() {
		UIGrid grid = CardModeManager.Instant.Player2CardGrid;
		float distance = grid.cellWidth;

		transform.parent = grid.transform;
		Setting_Depth(transform.GetSiblingIndex());
		TweenUtils.Set(TwPos, transform.localPosition, new Vector3(transform.GetSiblingIndex() * distance, 0), AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
		// Player2 cards end at 0.8 scale, while Player1 cards end at 1.
		TweenUtils.Set(TwScale, transform.localScale, Vector3.one * 0.8f, AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
		tw_pos_state = Tw_Pos_State.PLAY;
	}

	// 카드 뒤집기..
	private void Ani_Reverse() {
		// Each call turns only a quarter turn. Starting states rotate from the current angle to
		// edge-on, and half-done states rotate from -90 back to 0 and record the finished face.
		switch( currCardFace ){
			case CardFace.BACK:
				TweenUtils.Set(TwRot, transform.localEulerAngles, new Vector3(0, -90), AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
				currCardFace = CardFace.BACK_TO_FRONT;
				break;

			case CardFace.BACK_TO_FRONT:	// 보이는 앞면을 백으로 다시 뒤집기
				TweenUtils.Set(TwRot, new Vector3(0, -90), Vector3.zero, AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
				currCardFace = CardFace.FRONT;
				break;

			case CardFace.FRONT:
				TweenUtils.Set(TwRot, transform.localEulerAngles, new Vector3(0, -90), AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
				currCardFace = CardFace.FRONT_TO_BACK;
				break;

			case CardFace.FRONT_TO_BACK:	// 보이는 뒷면을 앞면으로 다시 뒤집기 (P1)
				TweenUtils.Set(TwRot, new Vector3(0, -90), Vector3.zero, AnimationQueue[0].duration, AnimationQueue[0].Delay, UITweener.Method.Linear);
				currCardFace = CardFace.BACK;
				break;				
		}
		tw_rot_state = Tw_Rot_State.PLAY;
	}

	private bool needDelete = false;

	// Player 1 or Player 2 COMBINE SORTING
	private void Ani_Combine_Sort() {
		switch( Data.ownerType ){
			case CardModeModel.OwnerType.Player1:	// 플레이어 1 기준으로 카드 합하기
				if( combine_target != null ){
					needDelete = true;

					// Raises the target's stack count. The badge fades in over 0.7 seconds only
					// the first time it becomes visible; after that only the number label changes.
					combine_target._Data.cardMultiple++;

					if( combine_target._Data.cardMultiple > 1 ){
						if( !combine_target.TwAlpha_CardSum.gameObject.activeSelf ){
							combine_target.TwAlpha_CardSum.gameObject.SetActive(true);
							TweenUtils.Set(combine_target.TwAlpha_CardSum, 0, 1, 0.7f, UITweener.Method.Linear);
						}
						combine_target.CardSumNum.text = "" + combine_target._Data.cardMultiple;
					}
										
					// Slides onto the target's slot over 0.3 seconds with no queued delay. The
					// depth set just below puts it under the target.
					Vector3 targetPos = new Vector3(combine_target.transform.GetSiblingIndex() * CardModeManager.Instant.Player1CardGrid.cellWidth, 0, 0);
					TweenUtils.Set(TwPos, transform.localPosition, targetPos, 0.3f, UITweener.Method.EaseInOut);
					Setting_Depth(combine_target.transform.GetSiblingIndex(), -50);
				}else{
					// With no target, the card only slides to its own slot, using the queued
					// delay.
					Vector3 targetPos = new Vector3(transform.GetSiblingIndex() * CardModeManager.Instant.Player1CardGrid.cellWidth, 0, 0);
					TweenUtils.Set(TwPos, transform.localPosition, targetPos, 0.3f, AnimationQueue[0].Delay, UITweener.Method.Linear);
					Setting_Depth(transform.GetSiblingIndex());
				}
				combine_target = null;	// clear
				break;

			case CardModeModel.OwnerType.Player2:	// 플레이어 2 기준으로 카드 합하기
				UIGrid P2grid = CardModeManager.Instant.Player2CardGrid;
				float gridDistance = P2grid.cellWidth;

				if( combine_target != null ){
					needDelete = true;

					combine_target._Data.cardMultiple++;
					if( combine_target._Data.cardMultiple > 1 ){
						if( !combine_target.TwAlpha_CardSum.gameObject.activeSelf ){
							combine_target.TwAlpha_CardSum.gameObject.SetActive(true);
							TweenUtils.Set(combine_target.TwAlpha_CardSum, 0, 1, 0.7f, UITweener.Method.Linear);
						}
						combine_target.CardSumNum.text = "" + combine_target._Data.cardMultiple;
					}

					Vector3 targetPos = new Vector3 (gridDistance * combine_target.transform.GetSiblingIndex(), 0);
					TweenUtils.Set(TwPos, transform.localPosition, targetPos, 0.3f, UITweener.Method.Linear);

					// Player2 removes its manager-list entry here, before the move ends, rather
					// than in TweenPositionEndEvent.
					int index = CardModeManager.Instant.Player2_Cards.FindIndex(x => x._Data.serial == this._Data.serial);
					CardModeManager.Instant.Player2_Cards.RemoveAt(index);

					Setting_Depth(combine_target.transform.GetSiblingIndex(), -50);
				}else{
					Vector3 targetPos = new Vector3 (gridDistance * transform.GetSiblingIndex(), 0);
					TweenUtils.Set(TwPos, transform.localPosition, targetPos, 0.3f, UITweener.Method.Linear);

					Setting_Depth(transform.GetSiblingIndex());
				}
				break;
		}
	}

	// 카드 폭파~~~~~~~~!!!!!
	private void Ani_Focus_Destroy() {
		Vector3 front;
		Vector3 end = Vector3.one;

		CardModeModel CMM = UIModelManager.CardModeDataModel;

		switch( Data.ownerType ){
			//　삭제 카드 플레이어 1의 컬렉션 목록에서 삭제해줌.
			case CardModeModel.OwnerType.Player1:
				// CardInfo does not override Equals, so Remove matches the same instance by
				// reference; a copy with equal fields is not removed.
				CMM.p1CardInfo.Remove(Data);	
				front = transform.localPosition;
				end = new Vector3(front.x, front.y + 50, 0);
				TweenUtils.Set(TwPos, front, end, AnimationQueue[0].duration, UITweener.Method.Linear);
				// The queued duration goes in the argument slot that other TweenUtils.Set calls
				// use for the delay.
				TweenUtils.Set(TwAlpha_Parent, 1, 0, 0.7f, AnimationQueue[0].duration, UITweener.Method.Linear);
				break;

			//　삭제 카드 플레이어 2의 컬렉션 목록에서 삭제해줌.
			case CardModeModel.OwnerType.Player2:
				CMM.p2CardInfo.Remove(Data);	
				front = transform.localPosition;
				end = new Vector3(front.x, front.y - 50, 0);
				TweenUtils.Set(TwPos, front, end, AnimationQueue[0].duration, UITweener.Method.Linear);
				TweenUtils.Set(TwAlpha_Parent, 1, 0, 0.7f, AnimationQueue[0].duration, UITweener.Method.Linear);

				// A Player2 card still showing its back turns edge-on, so TweenRotationEndEvent's
				// destroy branch marks it FRONT while it fades.
				if( currCardFace == CardFace.BACK ){	// 뒷면 모습 보여주고 있으면 리버스시키기.
					currCardFace = CardFace.BACK_TO_FRONT;
					TweenUtils.Set(TwRot, transform.localEulerAngles, new Vector3(0, -90), 0.2f, UITweener.Method.Linear);
				}
				break;
		}
	}

	// 앞면 mini card info call.
	public void OnClick_Call_CardInfoMiniPopup() {
		// Clicks are ignored while any animation type is set.
		if( currAniType != AnimationType.NONE ) return;

		switch( Data.ownerType ){
			case CardModeModel.OwnerType.Player1:
				Transform miniInfo = CardModeManager.Instant.P1_Mini_Info;
				var card = LordeTec.TableUtil.CardTable(Data.index);
				miniInfo.gameObject.SetActive(true);
				miniInfo.localPosition = transform.localPosition;
				// Resetting before playing restarts the fade even if the popup is already showing.
				miniInfo.Find("tween").GetComponent<TweenAlpha>().ResetToBeginning();
				miniInfo.Find("tween").GetComponent<TweenAlpha>().PlayForward();
				miniInfo.Find("tween/ItemImage").GetComponent<UISprite>().spriteName = card.CardFile;
				miniInfo.Find("tween/ItemName").GetComponent<UILabel>().text = Localization.Get(card.CardDesc.ToString());
				miniInfo.Find("tween/ItemCombo").GetComponent<UILabel>().text	= string.Format(Localization.Get("22092007"), card.BonusCombo);
				miniInfo.Find("tween/ItemCount").GetComponent<UILabel>().text = string.Format(Localization.Get("22092008"), Data.cardMultiple);
				break;

			case CardModeModel.OwnerType.Player2:
				// An undetected Player2 card shows no info. The Player2 popup also leaves the
				// count label unchanged.
				if( currDetected == CardDetected.NotDetected ) break;
				Transform miniInfo2 = CardModeManager.Instant.P2_Mini_Info;
				var card2 = LordeTec.TableUtil.CardTable(Data.index);
				miniInfo2.gameObject.SetActive(true);
				miniInfo2.localPosition = transform.localPosition;
				miniInfo2.Find("tween").GetComponent<TweenAlpha>().ResetToBeginning();
				miniInfo2.Find("tween").GetComponent<TweenAlpha>().PlayForward();
				miniInfo2.Find("tween/ItemImage").GetComponent<UISprite>().spriteName = card2.CardFile;
				miniInfo2.Find("tween/ItemName").GetComponent<UILabel>().text = Localization.Get(card2.CardDesc.ToString());
				miniInfo2.Find("tween/ItemCombo").GetComponent<UILabel>().text	= string.Format(Localization.Get("22092007"), card2.BonusCombo);
				break;
		}
	}
} // CardModeCardHandler
