/*
 * Holds the club name register button, the name label and the name input.
 */
using UnityEngine;

public class ClubNameChangePopupVP : PopupVP {
    public UIButtonX ClubNameRegisterButton;
    public UILabel ClubNameLabel;
    public UIInput ClubNameInput;
}
