/*
 * View for the send-post list, adding the send-all button, the empty-list label and a cached array
 * of each row's send button.
 */
using UnityEngine;

public class SendPostMenuVP : WrapContentVP
{
	public UIButtonX SendAllButton;
    public GameObject NoSendFriendLabel;

    private UIButtonX[] sendButtons;

    public UIButtonX[] SendButtons ()
    {
        if (sendButtons != null)
            return sendButtons;

        // Built once from the wrap content's children in child order and then cached, so children
        // added later are not included.
        sendButtons = new UIButtonX[WrapContentTransform.childCount];
        for (int i = 0; i < WrapContentTransform.childCount; ++i)
        {
            sendButtons[i] = WrapContentTransform.GetChild(i).FindChild("GO/SendButton").GetComponent<UIButtonX>();
        }
        return sendButtons;
    }
}
