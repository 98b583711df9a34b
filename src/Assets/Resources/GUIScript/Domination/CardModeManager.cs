/*
 * Drives the card-mode table UI of a match. It turns card records and history events queued on a
 * shared CardModeModel into animated card objects for the local player (Player1) and the opponent
 * (Player2), removes scored cards, and lays out the rune-item buttons. A server card-list event
 * reaches NET_RS_PVP_CARD_LIST, which calls Call_CardAction(PLAY_INIT). That step instantiates
 * cards at the dealer, then recurses into PLAY_SPREAD_CARD, which queues per-card animations,
 * moves the cards into Player1_Cards/Player2_Cards, replays events through Show_EventResult (which
 * may call Delete_FindTarget) and clears the model queues. On rejoin, Rejoin_DirectSetting places
 * cards without animation. Each card object is named "serial/index/CardOrder", and
 * CombineSort_FirstSetting reads the index back out of that name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LordeTec;

/// <summary>
/// Other code reaches the scene instance through Instant. Start deactivates the object when the
/// match is not in card mode.
/// </summary>
public class CardModeManager : MonoBehaviour {

#region UI Reference	
	[Header("Basic")]
	public Transform CardPrefab;
	/// <summary>
	/// Newly dealt cards are parented here at local origin with scale 2 before their GO_TO
	/// animations carry them to a player row.
	/// </summary>
	public Transform CardDealer;

	[Header("Player1")]
	public Transform Player1Parent;
	public UIGrid Player1CardGrid;
	public Transform P1_CardParent;
	/// <summary>
	/// Removed or merged cards are reparented here. That takes them out of P1_CardParent's child
	/// count, which Reset_CardBackground uses to size the background.
	/// </summary>
	public Transform P1_DeleteGroup;

	[Header("Player2")]
	public Transform Player2Parent;
	public UIGrid Player2CardGrid;
	public Transform P2_CardParent;
	public Transform P2_DeleteGroup;
	
	[Header("Card Info Mini Popup")]
	public Transform P1_Mini_Info;
	public Transform P2_Mini_Info;

	[Header("Card Background")]
	public TweenWidth P1_Background;
	public TweenWidth P2_Background;

	[Header("My Equip Item Popup")]
	public Transform MyEquipItem;

	[Header("CardMode Info & Use Buttons")]
	public GameObject CardModeInfoPopup;
	public Transform CardModeButtons;
	public Transform UseGlassItem;
	public Transform ShowEquipItemButton;
	public Transform CardModeInfoButton;
	public Transform ShowCardsButton;
#endregion

	#region protocol control
	[Header("Manager State Group")]
	public CardModeState ModeState = CardModeState.FIRST_INIT;
	public enum CardModeState {
		FIRST_INIT,
		FIRST_SPREAD_CARD,
		PLAY,
		PLAY_INIT,
		PLAY_SPREAD_CARD,
	}

	/// <summary>
	/// Cards already on the table. The New_ lists hold only the cards instantiated in the current
	/// deal and are emptied at the end of each spread.
	/// </summary>
	public List<CardModeCardHandler> Player1_Cards = new List<CardModeCardHandler>();
	private List<CardModeCardHandler> New_Player1_Cards = new List<CardModeCardHandler>();

	public List<CardModeCardHandler> Player2_Cards = new List<CardModeCardHandler>();
	private List<CardModeCardHandler> New_Player2_Cards = new List<CardModeCardHandler>();

	// Script Static Constant
	public const float SPREAD_TIME = 0.2f;
	/// <summary>
	/// New card i (0-based) moves after (i + 1) * SPREAD_TIME, so three new cards start at 0.2, 0.4
	/// and 0.6 seconds.
	/// </summary>
	public const float SPREAD_DELAY = 0.2f;
	public const float FOCUS_TIME = 1f;
	public const float FOCUS_DIS = 50f;
	public const float REVERSE_TIME = 0.2f;
	public const float ALPHA_TIME = 0.7f;
	public const float COMBINE_TIME = 0.3f;

	/// <summary>
	/// Opponent cell widths are negative, so the row grows leftward. A cell is -38 until count * 38
	/// would exceed 342; then cells shrink to -342 / childCount. For example, 10 cards give 380
	/// &gt; 342, so each cell is -34.2.
	/// </summary>
	public const float P2_GRID_BASICWIDTH = -38f;
	public const float P2_GRID_MAXWIDTH = -342f;

	private static CardModeManager instant = null;
	/// <summary>
	/// The first CardModeManager found is cached. In card mode, a deactivated instance is switched
	/// back on each time this is read.
	/// </summary>
	public static CardModeManager Instant {
		get {
			if (instant == null) {
				instant = GameObject.FindObjectOfType(typeof(CardModeManager)) as CardModeManager;
			}
			if (!instant.gameObject.activeSelf && MatchHelper.isCardMode() == true) {
				instant.gameObject.SetActive(true);
			}
			return instant;
		}
	}

	/// <summary>
	/// Checks only the cached field, which is filled only by the Instant getter, so this returns
	/// false until Instant has been read once.
	/// </summary>
	public static bool Verify() {
		return instant != null;
	}

	/// <summary>
	/// Set true only at the end of FIRST_SPREAD_CARD and never reset in this class.
	/// </summary>
	private bool endCardSpread; 
	public bool isEndCardProc() { return endCardSpread; }

	void OnEnable() {
		// reset game state;
		ModeState = CardModeState.FIRST_INIT;
	}

	// operation
	private CardModeModel model;

	/// <summary>
	/// The model is fetched before the rejoin check because Rejoin_DirectSetting reads its card
	/// queues. The card-list subscription is made only when the network session is active and the
	/// match is in card mode.
	/// </summary>
	void Start() {
		if (model == null) {
			model = UIModelManager.CardModeDataModel;
		}

		if (model.isRejoin == true) {
			Rejoin_DirectSetting();
		}

		if (MatchHelper.isCardMode() == false) {
			this.gameObject.SetActive(false);
		} else {
			this.gameObject.SetActive(true);

			// 얼음 찍힌 채로 재접속 하는 경우에 대한 차단 코드.
			enterCueSerial = CueModel.MyEquippedCueData().Serial;
		}

		if (NetworkSession.Instant.isActivated() && MatchHelper.isCardMode()) {
			NetworkSession.Instant.Event.rs_pvp_card_list_event += NET_RS_PVP_CARD_LIST;
		}
	}
	
	/// <summary>
	/// Unsubscribes under the same session-active condition used in Start, and only while the
	/// object is active.
	/// </summary>
	void OnDestroy() {
		if (NetworkSession.Verify()) {
			if (NetworkSession.Instant.isActivated() && gameObject.activeSelf) {
				NetworkSession.Instant.Event.rs_pvp_card_list_event -= NET_RS_PVP_CARD_LIST;
			}
		}
	}

	/// <summary>
	/// A small state machine. The FIRST_INIT and PLAY_INIT branches each end by calling the
	/// matching spread state, so one call both deals and spreads. Outside card mode the call does
	/// nothing.
	/// </summary>
	public void Call_CardAction(CardModeState state) {
		if (MatchHelper.isCardMode() == false) {
			return;
		}

		int serial = 0;
		int index = 0;

		switch (state) {
		case CardModeState.FIRST_INIT:
			// Clears both grids only on the first deal. Later deals in PLAY_INIT add to the
			// existing rows.
			NGUITools.DestroyChildren(Player1CardGrid.transform);
			NGUITools.DestroyChildren(Player2CardGrid.transform);
			
			// spawn the player 1 card prefabs.
			for (int i = 0; i < model.new_p1CardInfo.Count; i++) {
				// Each record becomes one card at the dealer. Its name ends with
				// serial/index/CardOrder, and CombineSort_FirstSetting parses the index from the
				// second segment.
				Transform card = (GameObject.Instantiate(CardPrefab.gameObject) as GameObject).transform;
				card.gameObject.SetActive(true);
				card.GetComponent<CardModeCardHandler>().Setting_CardModeCardhandler(model.new_p1CardInfo[i]);
				card.parent = CardDealer;
				card.localPosition = Vector3.zero;
				card.localEulerAngles = Vector3.zero;
				card.localScale = Vector3.one*2f;
				
				serial = model.new_p1CardInfo[i].serial;
				index = model.new_p1CardInfo[i].index;
				card.name = serial + "/" + index + "/" + TableUtil.CardTable(index).CardOrder;
				
				New_Player1_Cards.Add(card.GetComponent<CardModeCardHandler>());
			}
			// Emptying the model queue keeps the next call from dealing the same records again.
			model.new_p1CardInfo.Clear();
			// spawn the player 2 card prefabs.
			for (int i = 0; i < model.new_p2CardInfo.Count; i++) {
				Transform card = (GameObject.Instantiate(CardPrefab.gameObject) as GameObject).transform;
				card.gameObject.SetActive(true);
				card.GetComponent<CardModeCardHandler>().Setting_CardModeCardhandler(model.new_p2CardInfo[i]);
				card.parent = CardDealer;
				card.localPosition = Vector3.zero;
				card.localEulerAngles = Vector3.zero;
				card.localScale = Vector3.one*2f;

				serial = model.new_p2CardInfo[i].serial;
				index = model.new_p2CardInfo[i].index;
				card.name = serial + "/" + index + "/" + TableUtil.CardTable(index).CardOrder;
				
				New_Player2_Cards.Add(card.GetComponent<CardModeCardHandler>());
			}
			model.new_p2CardInfo.Clear();
			
			// spread card.
			Call_CardAction(CardModeState.FIRST_SPREAD_CARD);
			break;
			
		case CardModeState.FIRST_SPREAD_CARD:
			ModeState = CardModeState.FIRST_SPREAD_CARD;
			// give card to table with animation.
			for (int i = 0; i < New_Player1_Cards.Count; i++) {
				// Each new own card queues a move, then two REVERSE steps. The first REVERSE
				// carries the same delay as the move and the second has none.
				New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.GO_TO_P1, SPREAD_TIME, (i + 1) * SPREAD_TIME);
				New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.REVERSE, REVERSE_TIME, (i + 1) * SPREAD_TIME);
				New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.REVERSE, REVERSE_TIME, 0);
				// Only the last new card gets COMBINE_STARTER; every earlier one gets
				// COMBINE_READY. That leaves one starter per dealt batch.
				if (i == New_Player1_Cards.Count - 1) {
					New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_STARTER, COMBINE_TIME, 0);
				} else {
					New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, COMBINE_TIME, 0);
				}
				New_Player1_Cards[i].Start_AnimaitonQueue();
				Player1_Cards.Add(New_Player1_Cards[i]);
			}
			// Resizes the own-row background now that the new cards count as children.
			Reset_CardBackground(CardModeModel.OwnerType.Player1);
			
			Check_Sync_Card(model.LastProtocol);
			
			for (int i = 0; i < New_Player2_Cards.Count; i++) {
				// Opponent cards queue only the move, with no REVERSE steps.
				New_Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.GO_TO_P2, SPREAD_TIME, (i + 1) * SPREAD_TIME);
				New_Player2_Cards[i].Start_AnimaitonQueue();
				Player2_Cards.Add(New_Player2_Cards[i]);
			}
			New_Player1_Cards.Clear();
			New_Player2_Cards.Clear();
			
			// Both notifications open before the event replay and close after it, so the score and
			// gain calls made inside Show_EventResult fall between them.
			InGameCardModeDC.Instant.StartGainCardNotify(SPREAD_TIME);
			
			InGameCardModeDC.Instant.StartScoreCardNotify(SPREAD_TIME);
			// show event result.
			for (int i = 0; i < model.EventList.Count; i++) { 
				Show_EventResult(model.EventList[i]);
			}
			
			InGameCardModeDC.Instant.EndGainCardNotify();
			
			InGameCardModeDC.Instant.EndScoreCardNotify();
			
			// Events are cleared only after all have been replayed, so each event is shown once.
			model.EventList.Clear();
			
			Reset_CardBackground(CardModeModel.OwnerType.Player2);
			
			ModeState = CardModeState.PLAY;
			endCardSpread = true;
			break;
			
		// Works like FIRST_INIT but keeps the existing rows and marks already-dealt opponent cards
		// as detected.
		case CardModeState.PLAY_INIT:
			ModeState = CardModeState.PLAY_INIT;
			
			for (int i = 0; i < model.new_p1CardInfo.Count; i++) {
				Transform card = (GameObject.Instantiate(CardPrefab.gameObject) as GameObject).transform;
				card.gameObject.SetActive(true);
				card.GetComponent<CardModeCardHandler>().Setting_CardModeCardhandler(model.new_p1CardInfo[i]);
				card.parent = CardDealer;
				card.localPosition = Vector3.zero;
				card.localEulerAngles = Vector3.zero;
				card.localScale = Vector3.one*2f;

				serial = model.new_p1CardInfo[i].serial;
				index = model.new_p1CardInfo[i].index;
				card.name = serial + "/" + index + "/" + TableUtil.CardTable(index).CardOrder;
				
				New_Player1_Cards.Add(card.GetComponent<CardModeCardHandler>());
			}
			model.new_p1CardInfo.Clear();

			// player2.
			for (int i = 0; i < model.new_p2CardInfo.Count; i++) {
				Transform card = (GameObject.Instantiate(CardPrefab.gameObject) as GameObject).transform;
				card.gameObject.SetActive(true);
				card.GetComponent<CardModeCardHandler>().Setting_CardModeCardhandler(model.new_p2CardInfo[i]);
				card.parent = CardDealer;
				card.localPosition = Vector3.zero;
				card.localEulerAngles = Vector3.zero;
				card.localScale = Vector3.one*2f;

				serial = model.new_p2CardInfo[i].serial;
				index = model.new_p2CardInfo[i].index;
				card.name = serial + "/" + index + "/" + TableUtil.CardTable(index).CardOrder;
				
				New_Player2_Cards.Add(card.GetComponent<CardModeCardHandler>());
			}
			
			// For each opponent record of type FRONT, the table card with the same serial is
			// marked Detected. New cards still sit in New_Player2_Cards here, so only cards
			// already in Player2_Cards can match. PLAY_SPREAD_CARD then flips the matched cards
			// that still show their back.
			for (int i = 0; i < model.p2CardInfo.Count; i++) {
				if (model.p2CardInfo[i].cardType == CardModeModel.CardType.FRONT) {
					int iTemp = model.p2CardInfo[i].serial;
					int found = Player2_Cards.FindIndex(
						delegate (CardModeCardHandler x) {
							return x._Data.serial == iTemp;
						});
					if (found >= 0) {
						Player2_Cards[found].currDetected = CardModeCardHandler.CardDetected.Detected;
					}
				}
			}
			
			model.new_p2CardInfo.Clear();
			
			// spread card.
			Call_CardAction(CardModeState.PLAY_SPREAD_CARD);
			break;
			
		case CardModeState.PLAY_SPREAD_CARD:
			ModeState = CardModeState.PLAY_SPREAD_CARD;
			// new protocol card open.
			// move -> open -> wait(combine_sort) -> new open -> A card move //  B card destroy // 
			// my card new.
			if (New_Player1_Cards.Count > 0) {
				for (int i = 0; i < Player1_Cards.Count; i++) {
					Player1_Cards[i].ForceStart_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, 0, 0);
				}
			}
			for (int i = 0; i < New_Player1_Cards.Count; i++) {
				New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.GO_TO_P1, SPREAD_TIME, (i + 1) * SPREAD_TIME);
				New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.REVERSE, REVERSE_TIME, (i + 1) * SPREAD_TIME);
				New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.REVERSE, REVERSE_TIME, 0);
				//combine sort mode.
				if (i == New_Player1_Cards.Count - 1) {
					New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_STARTER, COMBINE_TIME, 0);
				} else {
					New_Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, COMBINE_TIME, 0);
				}
				New_Player1_Cards[i].Start_AnimaitonQueue();
				Player1_Cards.Add(New_Player1_Cards[i]);
			}
			Reset_CardBackground(CardModeModel.OwnerType.Player1);
			
			// opponent Back card open.
			// move -> open -> wait -> open -> wait -> new move/// (change left card)
			List<CardModeCardHandler> EnemyBackCards = new List<CardModeCardHandler>();
			for (int i = 0; i < Player2_Cards.Count; i++) {
				if (Player2_Cards[i].currDetected == CardModeCardHandler.CardDetected.Detected && Player2_Cards[i].currCardFace == CardModeCardHandler.CardFace.BACK) {
					Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.REVERSE, REVERSE_TIME, 0);
					Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.REVERSE, REVERSE_TIME, 0);	
					EnemyBackCards.Add(Player2_Cards[i]);
				}
			}
			
			// The last collected flip card, matched by serial, gets a zero-length COMBINE_STARTER.
			// Every other existing opponent card gets COMBINE_READY.
			for (int i = 0; i < Player2_Cards.Count; i++) {
				if (EnemyBackCards.Count > 0 && Player2_Cards[i]._Data.serial == EnemyBackCards[EnemyBackCards.Count - 1]._Data.serial) {
					Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_STARTER, 0, 0);
				} else {
					Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, 0, 0);
				}
			}
			for (int i = 0; i < New_Player2_Cards.Count; i++) {
				New_Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.GO_TO_P2, SPREAD_TIME, (i + 1) * SPREAD_TIME);
				// When flips exist, the starter is already assigned, so every new card gets READY.
				// Otherwise the last new card becomes the starter.
				if (EnemyBackCards.Count > 0) {
					New_Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, COMBINE_TIME, 0);
				} else {
					if (i == New_Player2_Cards.Count - 1) {
						New_Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_STARTER, COMBINE_TIME, 0);
					} else {
						New_Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, COMBINE_TIME, 0);
					}
				}
				// New opponent cards join Player2_Cards before the loop below starts every queue,
				// so they start there and not inside this loop.
				Player2_Cards.Add(New_Player2_Cards[i]);
			}
			
			Check_Sync_Card(model.LastProtocol);
			
			for (int i = 0; i < Player2_Cards.Count; i++) {
				Player2_Cards[i].Start_AnimaitonQueue();
			}
			
			Reset_CardBackground(CardModeModel.OwnerType.Player2);
			
			New_Player1_Cards.Clear();
			New_Player2_Cards.Clear();
			
			InGameCardModeDC.Instant.StartGainCardNotify(SPREAD_TIME);
			
			InGameCardModeDC.Instant.StartScoreCardNotify(SPREAD_TIME);
			// show event result.
			for (int i = 0; i < model.EventList.Count; i++) { 
				Show_EventResult(model.EventList[i]);
			}
			
			InGameCardModeDC.Instant.EndGainCardNotify();
			
			InGameCardModeDC.Instant.EndScoreCardNotify();
			
			model.EventList.Clear();
			
			ModeState = CardModeState.PLAY;
			break;
		}
	}
	
	/// <summary>
	/// Removes every card of the given owner whose table index matches. Matches move to the delete
	/// group; the last match gets DESTROY_SORT and any earlier ones FOCUS_DESTROY. Example: own
	/// cards with indexes 7, 7, 3 and index 7 give FOCUS_DESTROY and DESTROY_SORT for the two 7s
	/// and COMBINE_READY for the 3.
	/// </summary>
	public void Delete_FindTarget(CardModeModel.OwnerType ownerType, short index) {
		List<CardModeCardHandler> new_destory = new List<CardModeCardHandler>();
		switch (ownerType) {
		case CardModeModel.OwnerType.Player1:
			for (int i = 0; i < Player1_Cards.Count; i++) {
				if (Player1_Cards[i]._Data.index == index) {
					// this card is dead.
					Player1_Cards[i].transform.parent = P1_DeleteGroup;
					new_destory.Add(Player1_Cards[i]);
				} else {
					// Own survivors get COMBINE_READY even when nothing matches.
					Player1_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, COMBINE_TIME, 0);
				}
			}
			for (int i = 0; i < new_destory.Count; i++) {
				if (i == new_destory.Count-1) {
					new_destory[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.DESTROY_SORT, FOCUS_TIME, 0);
				} else {
					new_destory[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.FOCUS_DESTROY, FOCUS_TIME, 0);
				}
				// Removes each deleted card from the live list by serial, one entry per deleted
				// card.
				for (int j = 0; j < Player1_Cards.Count; j++) {
					if (Player1_Cards[j]._Data.serial == new_destory[i]._Data.serial) {
						Player1_Cards.RemoveAt(j); 
						break;
					}
				}
			}
			for (int i = 0; i < Player1_Cards.Count; i++) {
				Player1_Cards[i].Start_AnimaitonQueue();
			}
			for (int i = 0; i < new_destory.Count; i++) {
				new_destory[i].Start_AnimaitonQueue();
			}
			break;
			
		// Opponent survivors re-lay out only if something was removed, and only those still
		// parented under P2_CardParent.
		case CardModeModel.OwnerType.Player2:
			for (int i = 0; i < Player2_Cards.Count; i++) {
				if (Player2_Cards[i]._Data.index == index) {
					Player2_Cards[i].transform.parent = P2_DeleteGroup;
					new_destory.Add(Player2_Cards[i]);
				}
			}
			for (int i = 0; i < new_destory.Count; i++) {
				if (i == new_destory.Count-1) {
					new_destory[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.DESTROY_SORT, FOCUS_TIME, 0);
				} else {
					new_destory[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.FOCUS_DESTROY, FOCUS_TIME, 0);
				}
				for (int j = 0; j < Player2_Cards.Count; j++) {
					if (Player2_Cards[j]._Data.serial == new_destory[i]._Data.serial) {
						Player2_Cards.RemoveAt(j); 
						break;
					}
				}
			}
			if (new_destory.Count > 0) {
				for (int i = 0; i < Player2_Cards.Count; i++) {
					if (Player2_Cards[i].transform.parent == P2_CardParent) {
						Player2_Cards[i].Add_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_READY, COMBINE_TIME, 0);
					}
				}
			}
			
			for (int i = 0; i < Player2_Cards.Count; i++) {
				Player2_Cards[i].Start_AnimaitonQueue();
			}
			for (int i = 0; i < new_destory.Count; i++) {
				new_destory[i].Start_AnimaitonQueue();
			}
			break;
		}
	}
	#endregion
	// end cardState.

	#region rejoin

	public void Rejoin_DirectSetting() {
		// card instantiate.
		int serial, index;

		// Column counters advance only when a card object is created, so merged duplicates leave
		// no gap in the row.
		int player1_xPos = 0;
		int player2_xPos = 0;

		// setting player1.
		for (int i = 0; i < model.new_p1CardInfo.Count; i++) {
			// instantiate card
			serial = model.new_p1CardInfo[i].serial;
			index = model.new_p1CardInfo[i].index;
			bool exist = false;
			// A record whose index matches an existing own card adds one to that card's
			// cardMultiple and shows its CardSum count instead of creating an object. For example,
			// three records with index 4 yield one object whose count is raised twice.
			for (int j = 0; j < Player1_Cards.Count; j++) {
				if (Player1_Cards[j]._Data.index == index) {
					// already same card.
					Player1_Cards[j]._Data.cardMultiple += 1;
					if (!Player1_Cards[j].CardSum.gameObject.activeSelf) {
						Player1_Cards[j].CardSum.gameObject.SetActive(true);
					}
					Player1_Cards[j].CardSumNum.text = Player1_Cards[j]._Data.cardMultiple.ToString();
					exist = true;
				}
			}
			if (exist) {
				continue;
			}

			Transform card = (GameObject.Instantiate(CardPrefab.gameObject) as GameObject).transform;
			card.gameObject.SetActive(true);
			card.GetComponent<CardModeCardHandler>().Setting_CardModeCardhandler(model.new_p1CardInfo[i]);
			// Rejoined own cards go straight under P1_CardParent at cellWidth * column, scale 1,
			// face up, with both back faces hidden.
			card.parent = P1_CardParent;
			card.localPosition = new Vector3(Player1CardGrid.cellWidth * player1_xPos, 0, 0);
			card.localEulerAngles = Vector3.zero;
			card.localScale = Vector3.one;

			card.name = serial + "/" + index + "/" + TableUtil.CardTable(index).CardOrder;
			card.GetComponent<CardModeCardHandler>().currCardFace = CardModeCardHandler.CardFace.FRONT;
			card.GetComponent<CardModeCardHandler>().CardFront.gameObject.SetActive(true);
			card.GetComponent<CardModeCardHandler>().CardBack_Detected.gameObject.SetActive(false);
			card.GetComponent<CardModeCardHandler>().CardBack_NotDetected.gameObject.SetActive(false);

			Player1_Cards.Add(card.GetComponent<CardModeCardHandler>());
			player1_xPos++;
		}
		
		Reset_CardBackground(CardModeModel.OwnerType.Player1);

		// The width is computed from Player2_Cards.Count before this loop adds cards, but it
		// divides by the grid's current child count.
		float tempWidth = 0.0f;
		if (Player2_Cards.Count * P2_GRID_BASICWIDTH * -1 > -P2_GRID_MAXWIDTH) {
			tempWidth = -P2_GRID_MAXWIDTH / Player2CardGrid.transform.childCount * -1;
		} else {
			tempWidth = P2_GRID_BASICWIDTH;
		}
		Player2CardGrid.cellWidth = tempWidth;
		
		for (int i = 0; i < model.new_p2CardInfo.Count; i++) {
			// instantiate card
			serial = model.new_p2CardInfo[i].serial;
			index = model.new_p2CardInfo[i].index;
			bool exist = false;
			for (int j = 0; j < Player2_Cards.Count; j++) {
				if (Player2_Cards[j]._Data.index == index) {
					// Only a Detected opponent card absorbs a duplicate record, and only the first
					// such match. Undetected cards with the same index each stay a separate
					// object.
					if(Player2_Cards[j].currDetected != CardModeCardHandler.CardDetected.Detected) { continue; }
					// already same card.
					Player2_Cards[j]._Data.cardMultiple += 1;
					if (!Player2_Cards[j].CardSum.gameObject.activeSelf) {
						Player2_Cards[j].CardSum.gameObject.SetActive(true);
					}
					Player2_Cards[j].CardSumNum.text = Player2_Cards[j]._Data.cardMultiple.ToString();
					exist = true;
					break;
				}
			}
			if (exist) {
				continue;
			}
			Transform card = (GameObject.Instantiate(CardPrefab.gameObject) as GameObject).transform;
			card.name = serial + "/" + index + "/" + TableUtil.CardTable(index).CardOrder;
			card.gameObject.SetActive(true);
			card.GetComponent<CardModeCardHandler>().Setting_CardModeCardhandler(model.new_p2CardInfo[i]);
			card.parent = P2_CardParent;
			card.localPosition = new Vector3(tempWidth * player2_xPos, 0, 0);
			card.localEulerAngles = Vector3.zero;
			// Opponent cards sit at 0.8 scale. FRONT records become Detected and show
			// CardBack_Detected, not CardFront.
			card.localScale = Vector3.one*.8f;
			if (model.new_p2CardInfo[i].cardType == CardModeModel.CardType.FRONT) {
				card.GetComponent<CardModeCardHandler>().currCardFace = CardModeCardHandler.CardFace.FRONT;
				card.GetComponent<CardModeCardHandler>().currDetected = CardModeCardHandler.CardDetected.Detected;
				card.GetComponent<CardModeCardHandler>().CardFront.gameObject.SetActive(false);
				card.GetComponent<CardModeCardHandler>().CardBack_NotDetected.gameObject.SetActive(false);
				card.GetComponent<CardModeCardHandler>().CardBack_Detected.gameObject.SetActive(true);
			}
			Player2_Cards.Add(card.GetComponent<CardModeCardHandler>());
			player2_xPos++;
		}

		Reset_CardBackground(CardModeModel.OwnerType.Player2);
		// Only the opponent row is sorted and merged here. The model queues are cleared after
		// placement so a later deal does not repeat these records.
		CombineSort_FirstSetting(CardModeModel.OwnerType.Player2);
		model.new_p1CardInfo.Clear();
		model.new_p2CardInfo.Clear();
	}
	
	/// <summary>
	/// Orders a row by table CardOrder and merges cards that share an index. Each later duplicate
	/// gets a combine_target and leaves the row. Cards currently in a COMBINE_READY or
	/// COMBINE_STARTER animation are then forced into COMBINE_SORT.
	/// </summary>
	public void CombineSort_FirstSetting(CardModeModel.OwnerType ownerType) {
		int t1 = 0;
		int t2 = 0;
		
		switch (ownerType) {
		case CardModeModel.OwnerType.Player1:
			// Bubble passes over P1_CardParent's children. Setting child j's sibling index to
			// j+1's index swaps the two, so CardOrders [5, 2] become [2, 5].
			for (int i = 0; i < P1_CardParent.childCount; i++) {
				for (int j = 0; j < P1_CardParent.childCount-1; j++) {
					t1 = TableUtil.CardTable(int.Parse(P1_CardParent.GetChild(j).name.Split('/')[1])).CardOrder;
					t2 = TableUtil.CardTable(int.Parse(P1_CardParent.GetChild(j+1).name.Split('/')[1])).CardOrder;
					if (t1 > t2) {
						P1_CardParent.GetChild(j).SetSiblingIndex(P1_CardParent.GetChild(j+1).GetSiblingIndex());
					}
				}
			}
			
			for (int i = 0; i < Player1_Cards.Count; i++) {
				CardModeCardHandler prev = Player1_Cards[i];
				for (int j = 0; j < Player1_Cards.Count; j++) {
					CardModeCardHandler next = Player1_Cards[j];
					if (prev._Data.serial == next._Data.serial) {continue;}
					
					// A card takes its first found same-index card with a lower sibling index as
					// its target and keeps it. The earliest sibling of a group has no target and
					// stays in the row.
					if (prev.combine_target == null) {
						if (prev._Data.index == next._Data.index) {
							if (prev.transform.GetSiblingIndex() > next.transform.GetSiblingIndex()) {
								prev.combine_target = next;
							}
						}
					}
				}
			}

			// Own duplicates are reparented only after every target is chosen, so the sibling
			// indices compared above stay stable.
			for (int i = 0; i < Player1_Cards.Count; i++) {
				if (Player1_Cards[i].combine_target != null) {
					Player1_Cards[i].transform.parent = P1_DeleteGroup;
				}
			}

			for (int i = 0; i < Player1_Cards.Count; i++) {
				if (Player1_Cards[i].currAniType == CardModeCardHandler.AnimationType.COMBINE_READY ||
				    Player1_Cards[i].currAniType == CardModeCardHandler.AnimationType.COMBINE_STARTER) {
					Player1_Cards[i].ForceStart_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_SORT, 0, 0);
				}
			}

			Reset_CardBackground(CardModeModel.OwnerType.Player1);

			break;
		case CardModeModel.OwnerType.Player2:
			
			// Same width rule as in Rejoin_DirectSetting.
			float tempWidth = 0.0f;
			if (Player2_Cards.Count * P2_GRID_BASICWIDTH * -1 > -P2_GRID_MAXWIDTH) {
				tempWidth = -P2_GRID_MAXWIDTH / Player2CardGrid.transform.childCount * -1;
			} else {
				tempWidth = P2_GRID_BASICWIDTH;
			}
			Player2CardGrid.cellWidth = tempWidth;
			List<CardModeCardHandler> P2_Flip_card = new List<CardModeCardHandler>();
			// Each Detected opponent card is moved to sibling 0 in turn, which gathers all flipped
			// cards at the start of the row before they are sorted.
			for (int i = 0; i < Player2_Cards.Count; i++) {
				if (Player2_Cards[i].currDetected == CardModeCardHandler.CardDetected.Detected) {
					Player2_Cards[i].transform.SetSiblingIndex(0);
					P2_Flip_card.Add(Player2_Cards[i]);
				}
			}
			
			// 뒤집힌 카드들 우선 sorting.
			for (int i = 0; i < P2_Flip_card.Count; i++) {
				for (int j = 0; j < P2_Flip_card.Count-1; j++) {
					// Opponent cards are ordered by _Data.index directly rather than by parsing
					// the object name.
					t1 = TableUtil.CardTable(P2_Flip_card[j]._Data.index).CardOrder;
					t2 = TableUtil.CardTable(P2_Flip_card[j+1]._Data.index).CardOrder;
					if (t1 > t2) {
						P2_Flip_card[j].transform.SetSiblingIndex(P2_Flip_card[j+1].transform.GetSiblingIndex());
					}
				}
			}
			
			for (int i = 0; i < P2_Flip_card.Count; i++) {
				for (int j = 0; j < P2_Flip_card.Count; j++) {
					if (P2_Flip_card[i]._Data.serial == P2_Flip_card[j]._Data.serial) {continue;}
					
					if (P2_Flip_card[i].combine_target == null) {
						if (P2_Flip_card[i]._Data.index == P2_Flip_card[j]._Data.index) {
							if (P2_Flip_card[i].transform.GetSiblingIndex() > P2_Flip_card[j].transform.GetSiblingIndex()) {
								P2_Flip_card[i].combine_target = P2_Flip_card[j];
								// Unlike the own-row branch, a duplicate opponent card is
								// reparented as soon as its target is found.
								P2_Flip_card[i].transform.parent = P2_DeleteGroup;
							}
						}
					}
				}
			}
			
			for (int i = 0; i < Player2_Cards.Count; i++) {
				if (Player2_Cards[i].currAniType == CardModeCardHandler.AnimationType.COMBINE_READY ||
				    Player2_Cards[i].currAniType == CardModeCardHandler.AnimationType.COMBINE_STARTER) {
					Player2_Cards[i].ForceStart_CardAnimationQueue(CardModeCardHandler.AnimationType.COMBINE_SORT, 0, 0);
				}
			}
			
			Reset_CardBackground(CardModeModel.OwnerType.Player2);
			break;
		}
	}
	
	/// <summary>
	/// Maps one history event to DataCenter notifications; isMine means Player1 owns it. Both score
	/// types ignore events with param1 &lt;= 0. Otherwise they notify with param1 and param2 and
	/// delete the owner's cards whose index equals param2, cast to short.
	/// </summary>
	private void Show_EventResult(CardModeModel.EventQueue Data) {
		bool isMine = (Data.ownerType == CardModeModel.OwnerType.Player1) ? true : false;
		switch(Data.eventType) {
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_SCORE_ATK_CARD:
			if (Data.param1 <= 0) {
				return;
			}
			if (isMine) {
				InGameCardModeDC.Instant.SetMyScoreCardNotify((int)Data.param1, (int)Data.param2);
			} else {
				InGameCardModeDC.Instant.SetOtherScoreCardNotify((int)Data.param1, (int)Data.param2);
			}
			if (isMine) {
				Delete_FindTarget(CardModeModel.OwnerType.Player1 , (short)Data.param2);
			} else {
				Delete_FindTarget(CardModeModel.OwnerType.Player2 , (short)Data.param2);
			}
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_SCORE_DEF_CARD:
			if (Data.param1 <= 0) {
				return;
			}
			if (isMine) {
				InGameCardModeDC.Instant.SetMyScoreCardNotify((int)Data.param1, (int)Data.param2);
			} else {
				InGameCardModeDC.Instant.SetOtherScoreCardNotify((int)Data.param1, (int)Data.param2);
			}
			if (isMine) {
				Delete_FindTarget(CardModeModel.OwnerType.Player1 , (short)Data.param2);
			} else {
				Delete_FindTarget(CardModeModel.OwnerType.Player2 , (short)Data.param2);
			}
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_GET_CARD:
			// param1 is passed as the count of basic cards gained this turn.
			InGameCardModeDC.Instant.AddTurnBasicCard(isMine, (int)Data.param1);
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_FOUL_CARD:
			InGameCardModeDC.Instant.AddFoulPenaltyCard(isMine, (int)Data.param1);
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_RUNE_START_CARD:
			InGameCardModeDC.Instant.AddCardItem(isMine, (int)Data.param2, (int)Data.param1);
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_RUNE_SCORE_CARD:
			// The extra flag is true for any nonzero param3.
			InGameCardModeDC.Instant.AddCardItem(isMine, (int)Data.param2, (int)Data.param1, Data.param3==0?false:true);
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_RUNE_FOUL_CARD:
			InGameCardModeDC.Instant.AddCardItem(isMine, (int)Data.param2, (int)Data.param1);
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_RUNE_EASY_CARD:
			InGameCardModeDC.Instant.AddCardItem(isMine, (int)Data.param2, (int)Data.param1);
			// For the local player's cards only, every card whose index equals param2 is marked to
			// show the clover.
			if (isMine) {
				for (int i = 0; i < Player1_Cards.Count; i++) {
					if (Player1_Cards[i]._Data.index == (int)Data.param2) {
						Player1_Cards[i].isShowClover = true;
					}
				}
			}
			break;
		// This event type has no visible effect here.
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_RUNE_OPEN_CARD:
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_RUNE_GUARD_CARD:
			// Notifies with a score of 0 and param3 as the card value.
			if (isMine) {
				InGameCardModeDC.Instant.SetMyScoreCardNotify(0, (int)Data.param3);
			} else {
				InGameCardModeDC.Instant.SetOtherScoreCardNotify(0, (int)Data.param3);
			}
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_FOUL_OPEN_CARD:
			// Ignored when param1 is 0, and added only for the local player.
			if (Data.param1 == 0) {
				return;
			}
			if (isMine) { InGameCardModeDC.Instant.AddFoulOpenCard(); }
			break;
		case CardModeModel.PVP_CARD_HISTORY_TYPE.PCHT_CARD_FULL:
			InGameCardModeDC.Instant.AddCardFullNotice(isMine);
			break;
		}
	}
	#endregion

	#region card delete sync & card card background change.
	
	private void Check_Sync_Card(rs_pvp_card_list Protocol) {
	}

	/// <summary>
	/// The first call for a row activates its background and fades it in. Every call tweens the
	/// width from the sprite's current width to a size based on child count. Own row: 60 per card
	/// plus 10, so 4 cards give 250. Opponent row: count times the positive cell width plus 20, so
	/// 5 cards at -38 give 210.
	/// </summary>
	private void Reset_CardBackground(CardModeModel.OwnerType ownerType) {
		switch (ownerType) {
		case CardModeModel.OwnerType.Player1:
			if (!P1_Background.gameObject.activeSelf) {
				P1_Background.gameObject.SetActive(true);
				P1_Background.GetComponent<TweenAlpha>().PlayForward();
			}
			P1_Background.from = P1_Background.GetComponent<UISprite>().width;
			P1_Background.to = P1_CardParent.childCount * 60 + 10;
			P1_Background.ResetToBeginning();
			P1_Background.PlayForward();
			break;
		case CardModeModel.OwnerType.Player2:
			if (!P2_Background.gameObject.activeSelf) {
				P2_Background.gameObject.SetActive(true);
				P2_Background.GetComponent<TweenAlpha>().PlayForward();
			}
			P2_Background.from = P2_Background.GetComponent<UISprite>().width;
			P2_Background.to = (int)(P2_CardParent.childCount * (Player2CardGrid.cellWidth * -1) + 20);
			P2_Background.ResetToBeginning();
			P2_Background.PlayForward();
			break;
		}
	}
#endregion

	/// <summary>
	/// Filled in Start with the serial of the cue equipped when the match enters card mode.
	/// </summary>
	long enterCueSerial = 0;
#region network
	/// <summary>
	/// In the game scene in card mode, any queued cards or events trigger a deal. Rune slots
	/// holding a value above 2 are then counted. For the first such slot whose material has Param1
	/// 5 and is in the inventory, the glass button is shown, the other buttons move to the lower
	/// layout, and the scan stops. Any other counted slot hides the glass button and uses the upper
	/// layout.
	/// </summary>
	void NET_RS_PVP_CARD_LIST(rs_pvp_card_list Protocol) {
		int count = 0;

		if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene && MatchHelper.isCardMode() == true) {
			if (model.new_p1CardInfo.Count > 0 || model.new_p2CardInfo.Count > 0 || model.EventList.Count > 0) {
				Call_CardAction(CardModeState.PLAY_INIT);
			}
		}

		for (int i = 0; i < model.RuneSlot.Length; i++) {
			if (model.RuneSlot[i] > 2) {
				count += 1;
				if (TableUtil.materialTable(model.RuneSlot[i]).Param1 == 5 && InventoryModel.MyMaterialsIndex.ContainsKey(model.RuneSlot[i])) {
					UseGlassItem.gameObject.SetActive(true);
					MyEquipItem.localPosition = new Vector3(540, -115);
					ShowEquipItemButton.localPosition = new Vector3(590, -115);
					CardModeInfoButton.localPosition = new Vector3(590, -175);
					break;
				} else {
					UseGlassItem.gameObject.SetActive(false);
					MyEquipItem.localPosition = new Vector3(540, -27);
					ShowEquipItemButton.localPosition = new Vector3(590, -27);
					CardModeInfoButton.localPosition = new Vector3(590, -87);
				}
			}
		}

		// With no counted slot, the equip and glass buttons are hidden and the info and show-cards
		// buttons move up to fill their places.
		if (count == 0) {
			UseGlassItem.gameObject.SetActive(false);
			ShowEquipItemButton.gameObject.SetActive(false);
			CardModeInfoButton.gameObject.SetActive(true);
			
			CardModeInfoButton.localPosition = new Vector3(590, -27);
			ShowCardsButton.localPosition = new Vector3(590, -87);
		}

		// Slides the button group in only while it is off its origin and its tween is not already
		// running.
		if (CardModeButtons.localPosition != Vector3.zero) {
			if (!CardModeButtons.GetComponent<TweenPosition>().enabled) {
				CardModeButtons.GetComponent<TweenPosition>().PlayForward();
			}
		}
	}
#endregion
	
#region OnClick Buttons	
	/// <summary>
	/// Child i of the Grid mirrors rune slot i. A Count label appears only for Param1 6, and Param1
	/// 5 also refreshes the glass button with its remaining uses. The popup width is 15 + 85 per
	/// filled slot, so 3 slots give 270; with no filled slot the popup is not shown.
	/// </summary>
	public void OnClick_ShowMyEquipOptionItem() {
		int count = 0;
		for (int i = 0; i < model.RuneSlot.Length; i++) {
			if (model.RuneSlot[i] != 0 && TableUtil.materialTable(model.RuneSlot[i]) != null) {
				BS_MATERIAL material = TableUtil.materialTable(model.RuneSlot[i]);
				MyEquipItem.Find("Grid").GetChild(i).gameObject.SetActive(true);
				MyEquipItem.Find("Grid").GetChild(i).GetComponent<UISprite>().spriteName = material.Icon_Name;
				MyEquipItem.Find("Grid").GetChild(i).Find("Grade").GetComponent<UISprite>().spriteName = GeneralUtils.OptionItemBorderSetting(material.Grade);
				MyEquipItem.Find("Grid").GetChild(i).Find("Name").GetComponent<UILabel>().text = Localization.Get(material.Material_Name.ToString());

				MyEquipItem.Find("Grid").GetChild(i).Find("Count").gameObject.SetActive(material.Param1 == 6);
				MyEquipItem.Find("Grid").GetChild(i).Find("Count").GetComponent<UILabel>().text = model.RuneValue[i].ToString();

				if (material.Param1 == 5) {
					if (model.RuneValue[i] > 0) {
						UseGlassItem.Find("Count").gameObject.SetActive(true);
						UseGlassItem.Find("Count").GetComponent<UILabel>().text = model.RuneValue[i].ToString();
						UseGlassItem.GetComponent<UISprite>().spriteName = "btn_magnifying_glass_idle";
					} else {
						UseGlassItem.Find("Count").gameObject.SetActive(false);
						UseGlassItem.GetComponent<UISprite>().spriteName = "btn_magnifying_glass_press";
					}
				}
				count += 1;
			} else {
				MyEquipItem.Find("Grid").GetChild(i).gameObject.SetActive(false);
			}
		}
		
		if (count == 0) {
			return;
		}
		MyEquipItem.gameObject.SetActive(true);
		MyEquipItem.GetComponent<UISprite>().width = 15 + (85 * (count));
		MyEquipItem.GetComponent<TweenAlpha>().ResetToBeginning();
		MyEquipItem.GetComponent<TweenAlpha>().PlayForward();
	}

	enum CardModeInfoPopupState {
		NONE,
		SHOW,
		HIDE,
	}
	CardModeInfoPopupState infoState = CardModeInfoPopupState.NONE;

	/// <summary>
	/// The popup is instantiated once and found by the name "CardInfoPopup" afterwards. Its exit
	/// button is wired to the hide handler only at creation, so the callback is not added twice.
	/// </summary>
	public void OnClick_ShowCardModeInfoPopup() {
		Transform popup = this.transform.FindChild("CardInfoPopup");
		if (popup == null) {
			popup = (GameObject.Instantiate(CardModeInfoPopup) as GameObject).transform;
			popup.parent = this.transform;
			popup.localScale = Vector3.one;
			popup.name = "CardInfoPopup";
			popup.GetComponent<UIPanel>().depth = 9300;

			EventDelegate.Callback cb = new EventDelegate.Callback(OnClick_HideCardModeInfoPopup);
			EventDelegate.Add(popup.Find("Popup/Background/ExitButton").GetComponent<UIButtonX>().onClick, cb, false);
		}
		
		popup.gameObject.SetActive(true);
		popup.GetComponent<IngameCardInfoPopup>().BlackBG.PlayForward();
		popup.GetComponent<IngameCardInfoPopup>().TwPos.PlayForward();
	}
	/// <summary>
	/// Hiding only reverses the two tweens; the popup object stays active.
	/// </summary>
	private void OnClick_HideCardModeInfoPopup() {
		Transform popup = this.transform.FindChild("CardInfoPopup");
		popup.GetComponent<IngameCardInfoPopup>().BlackBG.PlayReverse();
		popup.GetComponent<IngameCardInfoPopup>().TwPos.PlayReverse();
	}

	enum CardShowState {
		SHOW,
		HIDE,
	}

	CardShowState cardShowState = CardShowState.SHOW;
	/// <summary>
	/// Works only while the match waits for a shot. Both rows are hidden by scaling their parents
	/// to zero, so their layout and animation state are kept.
	/// </summary>
	public void OnClick_SwitchShowCards() {
		if (MatchHelper.GetMatchState() != MatchState.ShotWait) {
			return;
		}
		switch (cardShowState) {
		case CardShowState.SHOW:
			cardShowState = CardShowState.HIDE;
			Player1Parent.localScale = Vector3.zero;
			Player2Parent.localScale = Vector3.zero;
			ShowCardsButton.Find("ShowCards").gameObject.SetActive(false);
			break;
		case CardShowState.HIDE:
			cardShowState = CardShowState.SHOW;
			Player1Parent.localScale = Vector3.one;
			Player2Parent.localScale = Vector3.one;
			ShowCardsButton.Find("ShowCards").gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Any slot whose material has Param1 5 and a remaining RuneValue above 0 opens the opponent
	/// card list; otherwise a toast message is shown.
	/// </summary>
	public void OnClick_Use_Glass() {
		bool isHave = false;
		for (int i = 0; i < model.RuneSlot.Length; i++) {
			if (TableUtil.materialTable(model.RuneSlot[i]) != null) {
				if (TableUtil.materialTable(model.RuneSlot[i]).Param1 == 5 && model.RuneValue[i] > 0) {
					isHave = true;
					break;
				}
			}
		}

		if (isHave) {
			Open_Opponent_CardList();
		} else {
			PopupManager.Instant.AddToastMsg(null, "투시 돋보기가 장착되지 않았거나 모두 사용하였습니다");
		}
	}

	private void Open_Opponent_CardList() {
	}
#endregion	
}
