/*
 * Row for one chat message in a reorder list: Set binds the ChatMessage, shows its localized text,
 * icon and hidden state, and resets the move button. The hide button flips Hidden directly on the
 * bound ChatMessage, and MoveState repaints the move button from TempMoveState.
 */
using UnityEngine;
using LordeTec;

public class ChatMoveCardVP : MonoBehaviour
{
	public UILabel MessageLabel;
	public UITexture MessageIcon;
	public UIButtonX HideButton;
	public UIButtonX MoveButton;
	public UILabel MoveButtonLabel;

	public int ID;
	private ChatMessage chatMessageData;
	private bool firstLoad = true;
	
	public void Set(ChatMessage chatMessage)
	{
		chatMessageData = chatMessage;
		// Subscribing only on the first Set keeps a reused row from stacking OnClickHide handlers.
		if (firstLoad)
		{
			HideButton.Clicked += OnClickHide;
			firstLoad = false;
		}
		
		MessageLabel.text = Localization.Get(chatMessage.MessagePackIndex.ToString());
		MessageIcon.mainTexture = GeneralUtils.IconTexture(chatMessage.MessagePackIndex);
		HideButton.normalSprite = chatMessage.Hidden ? "btn_common_red" : "btn_common_green";
		DefaultMoveButtonState(); // 순서 변경 버튼은 default 상태로  변경된다.
	}

	// 순서가 변경될때 마다 순서 변경 버튼을 상태변경 해준다.
	public void MoveState()
	{
		// Reads TempMoveState without changing it: true shows the blue default state, false the
		// orange moving state.
		if (chatMessageData.TempMoveState)
			DefaultMoveButtonState();
		else 
			MovingMoveButtonState();
	}
	
	void DefaultMoveButtonState()
	{
		MoveButton.normalSprite = "btn_common_blue";  // sprite 변경
		MoveButtonLabel.text = Localization.Get("11900103"); 
	}
	
	void MovingMoveButtonState()
	{
		MoveButton.normalSprite = "btn_common_orange"; // sprite 변경
		MoveButtonLabel.text = Localization.Get("11900104"); 
	}

	void OnClickHide()
	{
		if(chatMessageData.Hidden)
		{
			chatMessageData.Hidden = false;
			HideButton.normalSprite = "btn_common_green";
		}
		else
		{
			chatMessageData.Hidden = true;
			HideButton.normalSprite = "btn_common_red";
		}
	}
}
