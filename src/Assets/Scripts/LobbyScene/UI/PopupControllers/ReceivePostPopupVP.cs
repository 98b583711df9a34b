/*
 * Holds the receive-post popup's cue panel, image and label, its currency panel, amount label and
 * money image, and the toast template cloned per reward.
 */
using UnityEngine;

public class ReceivePostPopupVP : PopupVP
{
    [Header("Popup")]
    public GameObject Cue;
    public UITexture CueImage;
    public UILabel CueLabel;
    
    public GameObject Currency;
    public UILabel AmountLabel;
    public UISprite MoneyImage;

    [Header("Prefab")]
    public GameObject ToastTemplate;
}
