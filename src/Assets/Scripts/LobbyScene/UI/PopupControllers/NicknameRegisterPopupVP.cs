/*
 * Holds the nickname popup's register button, name label and text input.
 */
using UnityEngine;

public class NicknameRegisterPopupVP : PopupVP
{
    public UIButtonX NicknameRegisterButton;

    public UILabel NicknameLabel;
    public UIInput NicknameInput;
}
