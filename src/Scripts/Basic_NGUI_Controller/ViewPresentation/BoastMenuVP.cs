/*
 * Exposes the boast menu's widgets and collects its buttons on demand. SendButtons caches one
 * UIButtonX per wrap-content child, found at GO/SendButton, on its first call; later changes to
 * the child count are not picked up.
 */
using UnityEngine;

public class BoastMenuVP : WrapContentVP
{
    public UIButtonX MainBottomButton;
    public UIButton BackButton;
    public GameObject NoSendFriendLabel;  
    public GameObject BoastWinnerPopup;
    private UIButtonX[] sendButtons;
    private UIButtonX[] sendBoastButtons;

    public UIButtonX[] SendButtons() {
        if(sendButtons != null) {
            return sendButtons;
        }

        sendButtons = new UIButtonX[WrapContentTransform.childCount];

        for (int i = 0; i < WrapContentTransform.childCount; i++) {
            sendButtons[i] = WrapContentTransform.GetChild(i).FindChild("GO/SendButton").GetComponent<UIButtonX>();
        }
                
        return sendButtons;
    }

    public UIButtonX[] SendBoastButtons() {
        // Returns null while BoastWinnerPopup is unset and nothing is cached; the search includes
        // inactive children.
        if (BoastWinnerPopup == null || sendBoastButtons != null) {
            return sendBoastButtons;
        }

        sendBoastButtons = BoastWinnerPopup.GetComponentsInChildren<UIButtonX>(true);
        return sendBoastButtons;
    }  
}
