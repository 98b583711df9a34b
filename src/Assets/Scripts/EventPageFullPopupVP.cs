/*
 * Scene references for the event page popup: picture, buttons, checkmark and loading indicator.
 */
using UnityEngine;

public class EventPageFullPopupVP : FSPopupVP
{
    public UITexture EventPageTexture;
    public UIButtonX TextureEventButton;
    public UIButtonX CheckmarkButton;
    public GameObject Checkmark;
    public GameObject LoadingAnimation;
}
