/*
 * Holds the scene references that the not-enough-cue popup controller fills and listens to.
 */
using UnityEngine;
using LordeTec;

public class CueNotEnoughPopupVP : PopupVP
{
    public UITexture CueImage;
    public UILabel CueGradeNumberLabel;
    public UILabel RequiredCueLabel;
    public Transform GradeTransform;
    public UIButtonX ShopButton;
}
