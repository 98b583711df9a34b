/*
 * Holds card-mode state: both players' card records, a second list per player, a list of card
 * history events, a rejoin flag, the last card list protocol, and three rune slots and values.
 * Clear_All_Data empties the four card lists. When CardModeManager is available, it also clears
 * the manager's card lists and destroys the card objects under both parents and delete groups.
 */
using System.Collections.Generic;

public class CardModeModel {
	#region =================================== // Get Store Data
	public enum OwnerType{ Player1, Player2 }

	public class CardInfo {
		public short serial;
		public short index;
		public short turn;
		public OwnerType ownerType;
		public CardType cardType;

		public int cardMultiple;	// comboUP - 부수 카드 갯수
	}

	/// <summary>
	/// BACK = 0 and FRONT = 1 line up with CardModeCardHandler.CardDetected, whose setup code casts
	/// this value directly.
	/// </summary>
	public enum CardType{ NONE = -1, BACK = 0, FRONT = 1 }

	public List<CardInfo> p1CardInfo	= new List<CardInfo>();
	public List<CardInfo> new_p1CardInfo= new List<CardInfo>();
	public List<CardInfo> p2CardInfo	= new List<CardInfo>();
	public List<CardInfo> new_p2CardInfo= new List<CardInfo>();
	#endregion

	#region =================================== // EVENT Queue
	public enum PVP_CARD_HISTORY_TYPE {
		NONE = 0,
		PCHT_SCORE_ATK_CARD = 1,
		PCHT_SCORE_DEF_CARD = 2,
		PCHT_GET_CARD = 3,
		PCHT_FOUL_CARD = 4,
		PCHT_RUNE_START_CARD = 5,
		PCHT_RUNE_SCORE_CARD = 6,
		PCHT_RUNE_FOUL_CARD = 7,
		PCHT_RUNE_EASY_CARD = 8,
		PCHT_RUNE_OPEN_CARD = 9,
		PCHT_RUNE_GUARD_CARD = 10,
		PCHT_FOUL_OPEN_CARD = 11,
		PCHT_CARD_FULL = 12,
	}

	public class EventQueue {
		public PVP_CARD_HISTORY_TYPE eventType;
		public OwnerType ownerType;

		public short param1;
		public sbyte param2;
		public sbyte param3;
	}

	public List<EventQueue> EventList = new List<EventQueue>();
	#endregion

	#region =================================== // 
	public bool isRejoin = false;
	public rs_pvp_card_list LastProtocol = new rs_pvp_card_list();
	public int[] RuneSlot = new int[3];
	public int[] RuneValue = new int[3];
	#endregion

	// 전부 클리어.
	public void Clear_All_Data() {
		p1CardInfo.Clear();
		p2CardInfo.Clear();
		new_p1CardInfo.Clear();
		new_p2CardInfo.Clear();

		// When Verify returns false, only the model lists are cleared and the scene objects are
		// left alone.
		if( CardModeManager.Verify() ){
			CardModeManager.Instant.Player1_Cards.Clear();
			NGUITools.DestroyChildren(CardModeManager.Instant.P1_CardParent);
			NGUITools.DestroyChildren(CardModeManager.Instant.P1_DeleteGroup);

			CardModeManager.Instant.Player2_Cards.Clear();
			NGUITools.DestroyChildren(CardModeManager.Instant.P2_CardParent);
			NGUITools.DestroyChildren(CardModeManager.Instant.P2_DeleteGroup);
		}
	}
} // CardModeModel
