/*
 * View for the reorder list. It exposes the ChatMoveCardVP on each child of the wrap content and
 * shows or hides its game object, keeping IsEnabled in step.
 */
using UnityEngine;

public class ChatPackOrderVP : WrapContentVP
{
    [HideInInspector]
    public bool IsEnabled;

    private ChatMoveCardVP[] chatMoveCardVP;

    /// <summary>
    /// The array is built on the first call and then cached, so children added or removed later are
    /// not picked up.
    /// </summary>
    public ChatMoveCardVP[] ChatMoveCardVP()
    {
        if (chatMoveCardVP != null) return chatMoveCardVP;

        chatMoveCardVP = new ChatMoveCardVP[WrapContentTransform.childCount];

        for (int i = 0; i < WrapContentTransform.childCount; i++)
        {
            chatMoveCardVP[i] = WrapContentTransform.GetChild(i).GetComponent<ChatMoveCardVP>();
        }

        return chatMoveCardVP;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        IsEnabled = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        IsEnabled = false;
    }
}
