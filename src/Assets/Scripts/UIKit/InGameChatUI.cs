/*
 * Message picker shown during a game: Show fills a grid with one button per usable message, and a
 * click sends that message to the opponent through the network session and closes the panel. The
 * list comes from the player's saved chat order, skipping hidden entries and messages whose pack
 * has no serial on the account. When no order is saved, it instead takes every message of every
 * owned pack. Buttons are pooled and reused across openings, and each button's name carries its
 * message index, which the click handler parses back.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

// 게임 중 쪽지(메시지팩) 선택 창. 고르면 상대에게 보낸다
public class InGameChatUI : MonoBehaviour
{
	private static InGameChatUI _Instant = null;
	public static InGameChatUI Instant
	{
		get
		{
			return _Instant;
		}
	}

	public GameObject MessageTemplate;
	public UIGrid MessageGrid;

	public bool isShow = false;

	private List<GameObject> messageButtons = new List<GameObject>();
	private List<int> messageIndexes = new List<int>();

	void Awake()
	{
		_Instant = this;
	}

	void Start()
	{
		// Hides the panel at start unless isShow was set in the Inspector; Awake has already
		// registered the instance, so Show still works on the inactive object.
		if (!isShow)
			gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (_Instant == this)
			_Instant = null;
	}

	public void Show()
	{
		if (isShow)
			return;

		isShow = true;
		gameObject.SetActive(true);
		PopulateMessages();
	}

	public void Hide()
	{
		isShow = false;
		gameObject.SetActive(false);
	}

	public void OnClickClose()
	{
		Hide();
	}

	// 쪽지 순서 설정(숨김 제외) 또는 가진 메시지팩 전체
	private void PopulateMessages()
	{
		messageIndexes.Clear();
		ProfileAccount account = LordeTec.NetData.Instant.AccountProfile.account;

		UIModelManager.ChatPackOrder.LoadChatOrder();
		int[] order = UIModelManager.ChatPackOrder.MessageIndex;
		bool[] hidden = UIModelManager.ChatPackOrder.MessageHidden;

		if (order != null && order.Length > 0)
		{
			for (int i = 0; i < order.Length; i++)
			{
				// hidden may be null or shorter than order; entries it does not cover count as
				// visible.
				if (hidden != null && i < hidden.Length && hidden[i])
					continue;
				// A serial of 0 means the message is unknown or the account holds no serial for
				// its pack, so the message is left out.
				if (FindPackSerial(order[i]) != 0)
					messageIndexes.Add(order[i]);
			}
		}
		else
		{
			foreach (int packIndex in account.myMessagePacks)
			{
				BS_MESSAGETABLE pack = TableUtil.messageTable(packIndex);
				if (pack == null || !TableUtil.messageTableDics.ContainsKey(pack.ShopIndex))
					continue;
				foreach (BS_MESSAGETABLE message in TableUtil.messageTableDics[pack.ShopIndex])
				{
					// Keeps each message once, e.g. when two owned packs share a shop index.
					if (!messageIndexes.Contains(message.index))
						messageIndexes.Add(message.index);
				}
			}
		}

		MessageTemplate.SetActive(false);
		for (int i = 0; i < messageIndexes.Count; i++)
		{
			// New buttons are made only when the pool is short; surplus buttons are hidden further
			// down, not destroyed.
			if (messageButtons.Count <= i)
			{
				GameObject go = Instantiate(MessageTemplate) as GameObject;
				go.transform.parent = MessageGrid.transform;
				go.transform.localScale = Vector3.one;
				EventDelegate.Add(go.GetComponent<UIButton>().onClick, OnClickMessage);
				messageButtons.Add(go);
			}

			GameObject button = messageButtons[i];
			BS_MESSAGETABLE message = TableUtil.messageTable(messageIndexes[i]);
			button.SetActive(true);
			// The name stores the message index as text so OnClickMessage can parse it back.
			button.name = messageIndexes[i].ToString();
			button.GetComponentInChildren<UILabel>().text = Localization.Get(message.Dialogue.ToString());
			UITexture icon = button.GetComponentInChildren<UITexture>();
			if (icon != null)
				icon.mainTexture = GeneralUtils.IconTexture(message);
		}

		for (int i = messageIndexes.Count; i < messageButtons.Count; i++)
			messageButtons[i].SetActive(false);

		MessageGrid.Reposition();
	}

	private long FindPackSerial(int messageIndex)
	{
		BS_MESSAGETABLE message = TableUtil.messageTable(messageIndex);
		msgPackSet pack;
		if (message == null || !LordeTec.NetData.Instant.AccountProfile.account.dicMsgPackSerials.TryGetValue(message.ShopIndex, out pack))
			return 0;
		return pack.packSerail;
	}

	private void OnClickMessage()
	{
		int messageIndex = int.Parse(UIButton.current.name);
		LordeTec.NetworkSession.Instant.On_rq_pvp_send_message(FindPackSerial(messageIndex), messageIndex);
		Hide();
	}
}
