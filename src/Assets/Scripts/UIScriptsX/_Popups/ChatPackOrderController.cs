/*
 * Lets the player reorder chat message packs in a recycling scroll list and saves the new order.
 * ShowView resets the scroll, reloads the saved index and hidden arrays through the model, and
 * builds one ChatMessage per entry in chatMessages, whose order is the display order. SetData
 * binds each recycled cell to chatMessages[realIndex] and renames the cell to realIndex, which is
 * how clicks find their message again. Moving takes two clicks: the first marks the message to
 * move and the second picks where it goes. HideView writes the list back to PlayerPrefs under the
 * same keys the model reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatPackOrderController : WrapContentController
{
    private ChatPackOrderModel chatPackOrder;
    private ChatPackOrderVP chatPackOrderVP;

    public bool isActive;
    private bool firstInit;
    private bool moveState;
    private ChatMessage movingChat;
    private ChatMessage destinationChat;
    private Transform movingChatItem;
    private Transform destinationChatItem;

    //== Local Variable ==//
    private Vector3 temp;
    /// <summary>
    /// Working copy of the order; MoveDownChatData edits it in place and SaveOrder writes it out as
    /// is.
    /// </summary>
    private List<ChatMessage> chatMessages = new List<ChatMessage>();

    public ChatPackOrderController(WrapContentVP wrapContentVP) : base(wrapContentVP)
    {
        chatPackOrderVP = (ChatPackOrderVP)wrapContentVP;
        foreach (var cell in chatPackOrderVP.ChatMoveCardVP())
        {
            cell.MoveButton.Clicked += OnClickMove;
        }
        chatPackOrder = UIModelManager.ChatPackOrder;
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();
    }

    public void ShowView()
    {
        chatPackOrderVP.Show();
        isActive = true;

        ResetToTop(chatPackOrderVP.ScrollView);
        // The loading animation is shown and the list faded to alpha 0 while the data is rebuilt.
        chatPackOrderVP.LoadingAnimation.SetActive(true);
        chatPackOrderVP.ScrollParent.alpha = 0f;
        chatPackOrder.LoadChatOrder();
        chatMessages.Clear();

        var ary1 = chatPackOrder.MessageIndex;
        var ary2 = chatPackOrder.MessageHidden;

        // MessageHidden is read at the same index, so it must be at least as long as MessageIndex.
        for (int i = 0; i < ary1.Length; i++)
        {
            ChatMessage temp = new ChatMessage();
            temp.MessagePackIndex = ary1[i];
            temp.Hidden = ary2[i];
            temp.TempMoveState = false;
            chatMessages.Add(temp);
        }

        PopulateData();
    }

    protected override void PopulateData()
    {
        dataCount = chatMessages.Count;

        base.PopulateData();
    }

    protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
    {
        base.SetItemData(go, wrapIndex, realIndex);
    }

    protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
    {
        base.SetData(scrollItemTransform, wrapIndex, realIndex);

        // The realIndex name is parsed back by OnClickMove and MoveDownChatData to find the list
        // entry, so cells must keep this name.
        scrollItemTransform.name = realIndex.ToString();
        chatPackOrderVP.ChatMoveCardVP()[wrapIndex].Set(chatMessages[realIndex]);
        
        //커스텀 세팅
        if (moveState)
        {
            chatPackOrderVP.ChatMoveCardVP()[wrapIndex].MoveState();
        }
    }

    /// <summary>
    /// The clicked button's parent is the card whose name holds the list index. Clicking the same
    /// card twice only clears move mode and moves nothing.
    /// </summary>
    void OnClickMove()
    {
        if (moveState == false)
        {
            moveState = true;
            movingChatItem = UIButton.current.transform.parent;
            movingChat = chatMessages[int.Parse(movingChatItem.name)];
            movingChat.TempMoveState = true;
            ChatButtonUpdateMoveState();
        }
        else
        {
            destinationChatItem = UIButton.current.transform.parent;
            destinationChat = chatMessages[int.Parse(destinationChatItem.name)];
            movingChat.TempMoveState = false;
            moveState = false;
            if (movingChat != destinationChat)
            {
                MoveDownChatData();
            }
        }
    }

    /// <summary>
    /// Removes the moving message, then inserts it at the destination's new index, so it always
    /// lands just above the destination. Example: [A,B,C,D] moving A onto C gives [B,A,C,D]; moving
    /// D onto B gives [A,D,B,C]. IndexOf compares by reference because ChatMessage is a class with
    /// no equality override.
    /// </summary>
    void MoveDownChatData()
    {
        int currentIndex = chatMessages.IndexOf(movingChat);
        chatMessages.RemoveAt(currentIndex);
        int destinationIndex = chatMessages.IndexOf(destinationChat);
        chatMessages.Insert(destinationIndex, movingChat);

        // Only up to nine cells are re-bound: 5 messages gives 5 and 20 messages gives 9. Each
        // child is re-bound by the index in its name, so this needs that many children under
        // WrapContentTransform.
        int max = chatMessages.Count;
        if (max < 9)
            max = chatMessages.Count;
        else
            max = 9;
        
        for (int i = 0; i < max; i++)
        {
            Transform Parent = chatPackOrderVP.WrapContentTransform.GetChild(i);
            ChatMessage chatNum = chatMessages[int.Parse(Parent.name)];
            chatPackOrderVP.ChatMoveCardVP()[i].Set(chatNum);
        }
    }

    void ChatButtonUpdateMoveState()
    {
        foreach (var messageCell in chatPackOrderVP.ChatMoveCardVP())
        {
            messageCell.MoveState();
        }
    }

    /// <summary>
    /// The order is saved before the view hides, and then the shop menu is shown.
    /// </summary>
    public virtual void HideView()
    {
        SaveOrder();
        isActive = false;
        chatPackOrderVP.Hide();
        ReferenceManager.ShowChattingPackShopMenu();
    }

    /// <summary>
    /// Writes the two arrays in parallel under the keys that ChatPackOrderModel.LoadChatOrder
    /// reads.
    /// </summary>
    protected void SaveOrder()
    {
        var ary1 = new int[chatMessages.Count];
        var ary2 = new bool[chatMessages.Count];

        for (int i = 0; i < chatMessages.Count; i++)
        {
            ary1[i] = chatMessages[i].MessagePackIndex;
            ary2[i] = chatMessages[i].Hidden;
        }
        PlayerPrefsX.SetIntArray("MessageOrderIndexs", ary1);
        PlayerPrefsX.SetBoolArray("MessageOrderHidden", ary2);
    }

    /// <summary>
    /// Scroll state and momentum are always cleared. If a SpringPanel is still animating, the
    /// method returns before touching position or clip offset, so the view is then left wherever
    /// the spring takes it.
    /// </summary>
    private void ResetToTop(UIScrollView scroll)
    {
        scroll.mScroll = 0.0f;
        scroll.mMomentum = Vector3.zero;
        var springPanel = scroll.GetComponent<SpringPanel>();
        if (springPanel != null && springPanel.enabled == true)
            return;

        scroll.mShouldMove = false;
        temp = scroll.transform.localPosition;
        temp.y = -83.397f;
        scroll.transform.localPosition = temp;
        scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0.0f, 0.397f);
    }
}
